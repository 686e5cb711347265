/// <summary>
/// BGM番号
/// </summary>
public enum BgmNo
{
	TITLE,
	HOME
}
