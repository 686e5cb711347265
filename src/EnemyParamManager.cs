/// <summary>
/// 敵パラメータの管理
/// </summary>
public class EnemyParamManager : LoadingManager<EnemyParamManager>
{
}
