/// <summary>
/// 魔神マスタの管理
/// </summary>
public class GenieMasterManager : LoadingManager<GenieMasterManager>
{
}
