using System.Collections;
using UnityEngine;

/// <summary>
/// ストーリーのチャプター・セクション選択画面
/// </summary>
public class DungeonMenu : UIBase
{
	// 前に選んだチャプター
	public static int prevChapterNum;

	// クリア演出を出すか
	public static bool isCleared;

	// 中央にあるチャプター
	public GameObject prevCenterObject;

	// チャプター切り替え中のタップよけ
	public GameObject chapterTweenBarrier;

	/// <summary>
	/// 開放済みストーリーのデータを作る
	/// </summary>
	public static IEnumerator CreateStoryOpenData()
	{
		yield break;
	}

	public void CreateSection()
	{
	}

	public void CreateSectionList(int chapterNum)
	{
	}

	public void ChapterBarrierRelease()
	{
	}
}
