/// <summary>
/// 募集中のルーム一覧
/// </summary>
public class GetRoomsResponseParam
{
	public UserRoomParam[] rooms;
}
