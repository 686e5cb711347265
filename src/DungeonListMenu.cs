/// <summary>
/// ストーリーのダンジョン一覧画面
/// </summary>
public class DungeonListMenu : UIBase
{
	// クリア演出を出すか
	public static bool isCleard;

	/// <summary>
	/// 次に開くセクションとチャプターを決める
	/// </summary>
	public static void NewInitializeMenu(int section, int chapter)
	{
	}
}
