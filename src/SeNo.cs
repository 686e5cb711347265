/// <summary>
/// 効果音番号 (攻撃データから名前で引くものもある)
/// </summary>
public enum SeNo
{
	Decide,
	Cancel,
	Select,
	UseItem,
	QuestMap,
	GenieLvUp,
	Swing,
	Hit,
	Shot
}
