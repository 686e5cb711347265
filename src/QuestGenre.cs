/// <summary>
/// クエストのジャンル (宝の地図のアイコンを決める)
/// </summary>
public enum QuestGenre
{
	NONE = 0,
	FOREST = 2,
	DESERT = 3,
	VOLCANO = 4
}
