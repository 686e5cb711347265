using UnityEngine;

/// <summary>
/// 宝の地図一覧の 1 行 (地図またはルーム)
/// </summary>
public class TreasuremapListContent : MonoBehaviour
{
	public void GetMapData(MapGenreParam mapGenreParam)
	{
	}

	public void GetRoomData(UserRoomParam roomParam)
	{
	}
}
