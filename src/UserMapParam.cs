/// <summary>
/// 所持している宝の地図 (map_id はダンジョンID)
/// </summary>
public class UserMapParam
{
	public string user_id;
	public int map_id;
	public int count;
	public bool clear_flag;
}
