/// <summary>
/// 他のユーザー: ルームにいれば room とクエストIDを持つ
/// </summary>
public class OtherUserParam
{
	public string name;
	public FriendStatus status;
	public string room;
	public int quest_id;
}
