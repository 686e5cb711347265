/// <summary>
/// 所持アイテム
/// </summary>
public class UserItemParam
{
	public int id;
	public UserItemType type;
	public int number;
}
