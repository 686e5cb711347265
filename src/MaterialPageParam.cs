/// <summary>
/// 所持素材一覧
/// </summary>
public class MaterialPageParam
{
	public UserMaterialParam[] materials;
}
