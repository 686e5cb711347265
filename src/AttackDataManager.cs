/// <summary>
/// 攻撃データの管理
/// 起動時は一覧 (AttackDataList) だけ読む
/// </summary>
public class AttackDataManager : LoadingManager<AttackDataManager>
{
	public bool FinishLoadingList { get; private set; }

	public void StartLoadingList()
	{
		Load("AttackDataList", () => FinishLoadingList = true);
	}
}
