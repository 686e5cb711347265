/// <summary>
/// 所持している宝の地図(ジャンルごと)
/// </summary>
public class GetMapsResponseParam
{
	public MapGenreParam[] map_info;
}
