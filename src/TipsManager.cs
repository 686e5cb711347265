/// <summary>
/// Tips の管理
/// </summary>
public class TipsManager : LoadingManager<TipsManager>
{
}
