using UnityEngine;

/// <summary>
/// ミッション一覧のポップアップ
/// </summary>
public class MissionPopUpMenu : MonoBehaviour
{
	public void GetMissionDataForMap(UserMapParam mapParam)
	{
	}

	public void GetMissionDataForEvent(MstDungeon mstDungeon, EventQuestDataParam eventQuestDataParam)
	{
	}
}
