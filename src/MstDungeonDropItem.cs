/// <summary>
/// ドロップ品: 素材ならマテリアルID、地図なら地図ID
/// </summary>
public class MstDungeonDropItem
{
	public int id;
	public PresentType type;
}
