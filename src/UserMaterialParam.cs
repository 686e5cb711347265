/// <summary>
/// 所持素材
/// </summary>
public class UserMaterialParam
{
	public int material_id;
	public int number;
}
