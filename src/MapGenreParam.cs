/// <summary>
/// 宝の地図のジャンルと、そのジャンルの所持地図
/// </summary>
public class MapGenreParam
{
	public int map_genre;
	public UserMapParam[] maps;
}
