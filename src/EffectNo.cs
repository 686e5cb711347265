/// <summary>
/// エフェクト番号 (攻撃データから名前で引く)
/// </summary>
public enum EffectNo
{
	Slash,
	Impact,
	Muzzle,
	Arrow,
	Spark
}
