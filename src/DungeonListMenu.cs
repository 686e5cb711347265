/// <summary>
/// ストーリーのダンジョン一覧画面
/// </summary>
public class DungeonListMenu : UIBase
{
	// クリア演出を出すか
	public static bool isCleard;

	// 開いたとき出すチャプターとセクション
	public static int chapterNum;
	public static int sectionNum;

	/// <summary>
	/// 次に開くセクションとチャプターを決める
	/// </summary>
	public static void NewInitializeMenu(int section, int chapter)
	{
		sectionNum = section;
		chapterNum = chapter;
	}
}
