/// <summary>
/// フレンド画面
/// </summary>
public class FriendTopMenu : UIBase
{
	// 今のフレンド数
	public static int NowFriendNum;
}
