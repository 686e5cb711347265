/// <summary>
/// 素材マスタ
/// </summary>
public class MstMaterial
{
	public int id;
	public int rarity;
	public int type;
}
