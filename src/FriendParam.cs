/// <summary>
/// Plain field bag pairing two user id strings with a FriendStatus.
/// </summary>
public class FriendParam
{
	public string user_id;
	public string friend_user_id;
	public FriendStatus status;
	public string updated_at;
}
