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

	public static void InitData()
	{
	}

	public static void GetSectionRewardData(int reward, int section)
	{
	}

	public static void GetChapterRewardData(int reward, int chapter)
	{
	}

	public static void GetOpenCharacters(int[] characters)
	{
	}

	public static void GetSubScenarioData(List<UserQuestParam> questParams, List<UserScenarioParam> scenarioParams)
	{
	}
}
