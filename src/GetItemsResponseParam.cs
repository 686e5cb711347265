/// <summary>
/// 所持アイテム一覧
/// </summary>
public class GetItemsResponseParam
{
	public UserItemParam[] items;
}
