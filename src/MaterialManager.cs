/// <summary>
/// 素材の管理
/// </summary>
public class MaterialManager : LoadingManager<MaterialManager>
{
}
