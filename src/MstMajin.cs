/// <summary>
/// 魔神マスタ
/// </summary>
public class MstMajin
{
	public int id;
	public int rarity;
	public string skill_motion;
}
