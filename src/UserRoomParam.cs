/// <summary>
/// 宝の地図のルーム: 部屋名、クエスト(ダンジョン)ID、部屋主
/// </summary>
public class UserRoomParam
{
	public string room;
	public int quest_id;
	public OtherUserParam user;
}
