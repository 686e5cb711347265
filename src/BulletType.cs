/// <summary>
/// 弾の種類: 近接はアクターに付く、遠距離はワールドに置く
/// </summary>
public enum BulletType
{
	MELEE,
	RANGED
}
