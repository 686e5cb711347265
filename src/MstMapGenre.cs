/// <summary>
/// 宝の地図のジャンルマスタ
/// </summary>
public class MstMapGenre
{
	public int id;
	public string name;
	public QuestGenre quest_genre;
}
