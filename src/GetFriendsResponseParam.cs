/// <summary>
/// フレンド一覧
/// </summary>
public class GetFriendsResponseParam
{
	public OtherUserParam[] friends;
}
