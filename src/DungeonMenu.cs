/*
 * Story chapter and section picker. OnOpenUI fetches the quests; CreateSection groups the non-zero
 * chapters, lays them out in a row, then enlarges and centers the remembered chapter and lists its
 * sections. A chapter is open if it is the first one or if every quest of the previous chapter is
 * cleared. The statics prevChapterNum and isCleared carry the selection and the after-clear unlock
 * effect across openings, and a barrier object blocks taps while the effects play.
 * CreateStoryOpenData rebuilds the saved open-story records on its own.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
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

	// チャプターとセクション行のひな形 (非表示の子)
	[SerializeField] private GameObject chapterBase;
	[SerializeField] private GameObject sectionBase;
	[SerializeField] private TweenAlpha sectionList;
	[SerializeField] private float chapterSpace = 400f;
	[SerializeField] private float sectionSpace = 100f;

	private UserQuestParam[] quests;

	public override IEnumerator OnOpenUI()
	{
		Initialized = true;
		// CreateSection reads quests, so it runs only after the request coroutine has finished.
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetQuests(res => quests = res.quests));
		CreateSection();
	}

	// ストーリーのクエストを章ごとに (chapter 0 はサイドストーリー)
	private static List<IGrouping<int, UserQuestParam>> Chapters(UserQuestParam[] quests)
	{
		// GroupBy keeps the order in which chapters first appear, so the layout and the
		// index-based open check follow the server's order, not the chapter numbers.
		return quests.Where(q => q.chapter != 0).GroupBy(q => q.chapter).ToList();
	}

	// 最初の章か、前の章のクエストを全てクリアしていれば開放
	private static bool IsOpen(List<IGrouping<int, UserQuestParam>> chapters, int index)
	{
		// Example: for chapters [1, 2, 3], index 2 is open only if every quest of chapter 2 has
		// clear_flag set.
		return index == 0 || chapters[index - 1].All(q => q.clear_flag);
	}

	/// <summary>
	/// 開放済みストーリーのデータを作って保存する
	/// 前回保存したものに無いクエストは新しく開放されたものとして new・演出フラグを立てる
	/// </summary>
	public static IEnumerator CreateStoryOpenData()
	{
		MenuDataModel model = ModelManager.MenuDataModel;
		UserQuestParam[] quests = null;
		yield return ModelManager.SetCoroutine(model.GetQuests(res => quests = res.quests));

		// All saved chapters are flattened into one list, so a saved quest is found by id whatever
		// chapter it was saved under. A missing file gives an empty list.
		var saved = (model.LoadData<List<StoryOpenData>>("StoryOpenData") ?? new List<StoryOpenData>()).SelectMany(s => s.storyInfo).ToList();
		var sideSaved = model.LoadData<List<SubStoryOpenData>>("SideStoryOpenData") ?? new List<SubStoryOpenData>();
		var chapters = Chapters(quests);
		// Only open chapters are kept. A saved entry is reused as it is; otherwise a new entry
		// with the effect and new flags set marks a newly opened quest. Chapters that are closed
		// now are dropped when the file is overwritten.
		var storyList = chapters.Where((c, i) => IsOpen(chapters, i)).Select(c => new StoryOpenData {
			chapter = c.Key,
			storyInfo = c.Select(q => saved.Find(s => s.quest_id == q.quest_id) ?? new StoryInfo { quest_id = q.quest_id, effect_flag = true, new_flag = true }).ToList()
		}).ToList();
		// Side stories (chapter 0) are always all listed, with no open check.
		var sideList = quests.Where(q => q.chapter == 0)
			.Select(q => sideSaved.Find(s => s.quest_id == q.quest_id) ?? new SubStoryOpenData { quest_id = q.quest_id, effect_flag = true, new_flag = true }).ToList();
		model.SaveData("StoryOpenData", ref storyList);
		model.SaveData("SideStoryOpenData", ref sideList);
	}

	/// <summary>
	/// チャプターを並べ、選択中のチャプターを大きくして中央に置き、そのセクションを出す
	/// OnOpenUI で作るので、開いた側のコールバックから呼ばれたときは作り直さない
	/// </summary>
	public void CreateSection()
	{
		if (prevCenterObject != null)
		{
			return;
		}
		var chapters = Chapters(quests);
		// 初めてなら最後に開放されたチャプターを選ぶ
		if (prevChapterNum == 0)
		{
			// Picks the last open chapter in group order: for example, with chapters 1 and 2 open
			// and 3 locked, it picks 2. A value of 0 means nothing has been chosen yet.
			prevChapterNum = chapters.Where((c, i) => IsOpen(chapters, i)).Last().Key;
		}
		for (int i = 0; i < chapters.Count; i++)
		{
			int chapterNum = chapters[i].Key;
			GameObject obj = Instantiate(chapterBase);
			obj.name = "Chapter" + chapterNum;
			obj.transform.parent = chapterBase.transform.parent;
			obj.transform.localPosition = new Vector3(i * chapterSpace, 0, 0);
			obj.transform.localScale = Vector3.one;
			obj.SetActive(true);

			// リザルトで開放されたチャプターは閉じた姿から開放演出を始める
			ChapterListContent content = obj.GetComponent<ChapterListContent>();
			// The chapter that a clear has just unlocked (isCleared and the remembered chapter) is
			// drawn closed, so its unlock effect can open it.
			content.SetChapterData(chapterNum, IsOpen(chapters, i) && !(isCleared && chapterNum == prevChapterNum));
			if (chapterNum == prevChapterNum)
			{
				// Setting prevCenterObject also makes later CreateSection calls return early.
				prevCenterObject = obj;
				content.StartNewEffect();
			}
		}
		// At first open the barrier is up only for the after-clear effect; ChapterBarrierRelease
		// will not lower it while isCleared stays true.
		chapterTweenBarrier.SetActive(isCleared);
		prevCenterObject.GetComponent<TweenScale>().PlayForward();
		chapterBase.transform.parent.GetComponent<UICenterOnChild>().CenterOn(prevCenterObject.transform);
		CreateSectionList(prevChapterNum);
	}

	/// <summary>
	/// チャプターのセクションを一覧に出し直す。出し終わったらタップよけを外す
	/// </summary>
	public void CreateSectionList(int chapterNum)
	{
		// Removes every earlier row but keeps the template. Destroy takes effect at the end of the
		// frame, so the child list does not change during this loop.
		foreach (Transform row in sectionBase.transform.parent)
		{
			if (row != sectionBase.transform)
			{
				Destroy(row.gameObject);
			}
		}
		int i = 0;
		foreach (UserQuestParam quest in quests.Where(q => q.chapter == chapterNum))
		{
			GameObject row = Instantiate(sectionBase);
			row.name = "Section" + quest.section;
			row.transform.parent = sectionBase.transform.parent;
			// Rows stack downward: with sectionSpace 100, the first three rows sit at y = 0, -100
			// and -200.
			row.transform.localPosition = new Vector3(0, -sectionSpace * i++, 0);
			row.SetActive(true);
			row.GetComponent<UILabel>().text = quest.chapter + "-" + quest.section + " " + quest.title;
		}
		// The fade restarts from the beginning, so switching chapters replays it; when it
		// finishes, ChapterBarrierRelease runs.
		sectionList.ResetToBeginning();
		sectionList.PlayForward();
		sectionList.SetOnFinished(ChapterBarrierRelease);
	}

	// 開放演出中 (isCleared のまま) は演出が終わるまで外さない
	public void ChapterBarrierRelease()
	{
		if (!isCleared)
		{
			chapterTweenBarrier.SetActive(false);
		}
	}
}
