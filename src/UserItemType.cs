/// <summary>
/// ブーストアイテムの種類
/// </summary>
public enum UserItemType
{
	RARE_DROP_TURBO = 1,
	GENIE_POINT_TURBO = 2,
	COIN_TURBO = 3,
	EXP_TURBO = 4
}
