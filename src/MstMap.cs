/// <summary>
/// 宝の地図マスタ
/// </summary>
public class MstMap
{
	public int id;
	public string name;
	public int map_genre;
}
