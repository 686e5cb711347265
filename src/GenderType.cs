/// <summary>
/// 性別
/// </summary>
public enum GenderType
{
	MALE,
	FEMALE
}
