/// <summary>
/// フレンド関係
/// </summary>
public enum FriendStatus
{
	NONE,
	REQUEST,
	FRIEND
}
