/// <summary>
/// ゲーム本編のデータ
/// </summary>
public class GameDataModel
{
	/// <summary>
	/// Always the instance held by ModelManager, which creates the manager on first access.
	/// </summary>
	public static GameDataModel Instance { get { return ModelManager.Instance.gameDataModel; } }

	public void LoadGameDataModel()
	{
		// 本編のデータはこのパートには無いので読むものはない
	}
}
