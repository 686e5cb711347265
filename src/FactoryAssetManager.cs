/// <summary>
/// 工房アセットの管理
/// </summary>
public class FactoryAssetManager : LoadingManager<FactoryAssetManager>
{
}
