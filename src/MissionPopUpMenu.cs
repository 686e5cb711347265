/*
 * Fills three mission rows with text and a clear marker. For a treasure map, only the middle row
 * is shown, labeled as first clear. For an event dungeon, each row takes its type and parameter
 * from the dungeon master and its flag from the event data.
 */
using UnityEngine;

/// <summary>
/// ミッション一覧のポップアップ (難易度リストのミッションボタンから開く)
/// </summary>
public class MissionPopUpMenu : MonoBehaviour
{
	[SerializeField] private UILabel[] missionLabels;
	[SerializeField] private GameObject[] clearLabels;

	//宝の地図は初回クリアだけを真ん中に出す
	public void GetMissionDataForMap(UserMapParam mapParam)
	{
		missionLabels[0].gameObject.SetActive(false);
		missionLabels[2].gameObject.SetActive(false);
		SetMission(1, "初回クリア", mapParam.clear_flag);
	}

	public void GetMissionDataForEvent(MstDungeon mstDungeon, EventQuestDataParam eventQuestDataParam)
	{
		SetMission(0, MissionText(mstDungeon.mission_type1, mstDungeon.mission_parameter1), eventQuestDataParam.mission1);
		SetMission(1, MissionText(mstDungeon.mission_type2, mstDungeon.mission_parameter2), eventQuestDataParam.mission2);
		SetMission(2, MissionText(mstDungeon.mission_type3, mstDungeon.mission_parameter3), eventQuestDataParam.mission3);
	}

	// ミッション種別 n はリザルトの n - 1 番目の文言、{0} にパラメータ
	private static string MissionText(int type, int parameter)
	{
		// Type 0 means there is no mission and gives empty text. Type 2 with parameter 30 formats
		// the second entry of SecondResult.missionBoardTexts with 30 in place of {0}.
		return type != 0 ? string.Format(SecondResult.missionBoardTexts[type - 1], parameter) : string.Empty;
	}

	private void SetMission(int index, string text, bool isClear)
	{
		missionLabels[index].text = text;
		clearLabels[index].SetActive(isClear);
	}

	//閉じる
	public void OnClickClose()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Cancel);
		Destroy(gameObject);
	}
}
