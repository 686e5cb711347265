/// <summary>
/// 武器の種類
/// </summary>
public enum WEAPON_TYPE
{
	HAMMER = 0,
	SWORD = 1,
	AXE = 2,
	KNUCKLE = 3,
	BOW = 4,
	GUN = 5
}
