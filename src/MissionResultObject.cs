/*
 * Sets a result row's label for one numbered mission, all missions, a first clear or a map's first
 * clear.
 */
using UnityEngine;

/// <summary>
/// リザルトのミッション 1 行
/// </summary>
public class MissionResultObject : MonoBehaviour
{
	[SerializeField] private UILabel missionLabel;

	// achievement はミッション番号 (1-3)、4 は全ミッション達成
	public void SetData(EndGameResponseParam endParam, int achievement)
	{
		// For example, 2 shows ミッション2 達成, and 4 shows ミッションコンプリート.
		missionLabel.text = achievement == 4 ? "ミッションコンプリート" : "ミッション" + achievement + " 達成";
	}

	public void SetDataForFirstClear()
	{
		missionLabel.text = "初回クリア";
	}

	public void SetDataFirstClearForMap()
	{
		missionLabel.text = "地図 初回クリア";
	}
}
