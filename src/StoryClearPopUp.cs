/*
 * Holds in static fields what the story clear and unlock popups show: flags for chapter clear,
 * chapter open, story clear, sub-story open and character open, the section and chapter rewards
 * with the section or chapter that gave them, the opened characters and the opened sub-story
 * quests and scenarios. The Get... methods only store their arguments; InitData must run before a
 * new result is recorded, or values from the previous one remain.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ストーリークリア・開放のポップアップ
/// 出す内容はリザルトが static に入れておく
/// </summary>
public class StoryClearPopUp : MonoBehaviour
{
	public static bool isChapterClear;
	public static bool isChapterOpen;
	public static bool isStoryClear;
	public static bool isOpenSubStory;
	public static bool isOpenCharacter;

	// 報酬と、それをくれたセクション・チャプター
	public static int sectionReward, rewardSection;
	public static int chapterReward, rewardChapter;
	public static int[] openCharacters;
	public static List<UserQuestParam> subQuests;
	public static List<UserScenarioParam> subScenarios;

	public static void InitData()
	{
		isChapterClear = isChapterOpen = isStoryClear = isOpenSubStory = isOpenCharacter = false;
		sectionReward = rewardSection = chapterReward = rewardChapter = 0;
		// Null, not an empty array or list, marks nothing opened, so readers have to check for
		// null.
		openCharacters = null;
		subQuests = null;
		subScenarios = null;
	}

	public static void GetSectionRewardData(int reward, int section)
	{
		sectionReward = reward;
		rewardSection = section;
	}

	public static void GetChapterRewardData(int reward, int chapter)
	{
		chapterReward = reward;
		rewardChapter = chapter;
	}

	public static void GetOpenCharacters(int[] characters)
	{
		openCharacters = characters;
	}

	public static void GetSubScenarioData(List<UserQuestParam> questParams, List<UserScenarioParam> scenarioParams)
	{
		subQuests = questParams;
		subScenarios = scenarioParams;
	}
}
