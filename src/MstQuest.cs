/// <summary>
/// クエストマスタ (サブストーリーは chapter 0)
/// </summary>
public class MstQuest
{
	public int id;
	public int chapter;
	public int section;
	public bool single_only;
	public int[] character_limit;
}
