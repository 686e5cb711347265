/*
 * One row of the difficulty list, filled either from an event quest (GetDifficultyDataForEvent) or
 * from a treasure map entry (GetDifficultyDataForMap). Both paths look up the MstDungeon master
 * record and fill the title, stamina, mission marks, character icons and location background. If
 * no record exists, the row is hidden instead. Whichever source param was stored decides which
 * mission popup OnClickMissionButton opens. OnClick hands the dungeon record back to
 * DungeonDifficultyMenu.
 */
using UnityEngine;

public class DifficultyListContent : MonoBehaviour
{
	[SerializeField] private DungeonDifficultyMenu dungeonDifficultyMenu;
	[SerializeField] private UILabel questTitleLabel;
	[SerializeField] private UILabel needStaminaLabel;
	[SerializeField] private UILabel otherCondition;
	[SerializeField] private UILabel clearCondition;
	[SerializeField] private UISprite locationSprite;
	[SerializeField] private GameObject otherObject;
	[SerializeField] private UISprite[] missionSprits;
	[SerializeField] private GameObject[] missionClearStars;
	[SerializeField] private UISprite[] charaSprits;
	/// <summary>
	/// One fill method sets one of these two params. OnClickMissionButton opens a popup only when
	/// exactly one of them is set.
	/// </summary>
	[System.NonSerialized] private EventQuestDataParam eventQuestDataParam;
	[System.NonSerialized] private UserMapParam userMapParam;
	private MstDungeon mst_DungeonData;

	private string missionClearSpriteName = "action_result_clear01";
	private string missionNotClearSpriteName = "action_result_clear02";

	private void Start()
	{

	}

	private void Update()
	{

	}

	public void GetDifficultyDataForEvent(EventQuestDataParam param)
	{
		eventQuestDataParam = param;		
		// Event rows look the record up by the quest's id, while map rows use map_id.
		mst_DungeonData = ModelManager.MasterDataModel.GetMstDungeon(eventQuestDataParam.id);
		Debug.Log("mst_Quest **** null *** " + mst_DungeonData + " *** " + eventQuestDataParam.id);

		if(mst_DungeonData != null)
		{
			LabelSet();
			SetMissionForEvent(eventQuestDataParam);
			SetUseCharacter();
			ChangeLocation(locationSprite, mst_DungeonData.map_theme);				
			otherObject.SetActive(false);
		}	
		else
		{
			Debug.Log("mst_Dungeonデータがないよ イベント");
			// With no master record, the whole row is deactivated rather than shown half-filled.
			gameObject.SetActive(false);
		}		
	}

	public void GetDifficultyDataForMap(UserMapParam param)
	{
		userMapParam = param;
		mst_DungeonData = ModelManager.MasterDataModel.GetMstDungeon(userMapParam.map_id);

		if(mst_DungeonData != null)
		{
			LabelSet();
			SetMissionForMap(userMapParam);
			SetUseCharacter();
			ChangeLocation(locationSprite, mst_DungeonData.map_theme);					
			otherObject.SetActive(true);

			// Only map rows show this extra label, filled with the number of that map the user
			// owns.
			otherCondition.text = "所持数 " + param.count;
		}	
		else
		{
			Debug.Log("mst_DungeonDataがないよ 宝の地図");
			gameObject.SetActive(false);
		}		
	}

	private void LabelSet()
	{
		questTitleLabel.text = mst_DungeonData.name;
		// The stamina cost is shown as a deduction, so a cost of 10 becomes "-10".
		needStaminaLabel.text = "-" + mst_DungeonData.need_stamina.ToString();

		// Only clear_condition 1 writes text. Any other value leaves the label as it was.
		switch(mst_DungeonData.clear_condition)
		{
		case 0:
			break;
		case 1:
			clearCondition.text = "最深部の敵撃破";
			break;
		case 2:
			break;
		}
	}

	private void SetUseCharacter()
	{
		// Icons are filled in list order as "chara_icon" plus the character id, and the loop below
		// hides the unused slots. For example, 2 characters with 5 slots shows slots 0–1 and hides
		// 2–4. A null list hides every slot.
		var characterList  = ModelManager.UserDataModel.uParam.characters;
		int slot = 0;

		if(characterList != null)
		{
			foreach(var c in characterList) 
			{
				charaSprits[slot].gameObject.SetActive(true);
				charaSprits[slot].spriteName = "chara_icon" + c.character_id;
				slot++;
			}	
		}	

		for(; slot < charaSprits.Length; slot++) 
		{
			charaSprits[slot].gameObject.SetActive(false);
		}
	}

	private void SetMissionForMap(UserMapParam mapParam)
	{
		// Map rows use only the middle mission slot, driven by clear_flag, and hide slots 0 and 2.
		missionSprits[0].gameObject.SetActive(false);
		missionSprits[2].gameObject.SetActive(false);

		if(mapParam.clear_flag)
		{
			missionSprits[1].spriteName = missionClearSpriteName;
			missionClearStars[1].SetActive(true);
			missionClearStars[1].GetComponent<TweenAlpha>().PlayForward();
			missionClearStars[1].GetComponent<TweenScale>().PlayForward();
		}		
		else
		{
			missionSprits[1].spriteName = missionNotClearSpriteName;
		}
	}

	private void SetMissionForEvent(EventQuestDataParam eventParam)
	{
		// Each mission flag drives the slot with the same index. A met mission gets the clear
		// sprite plus its star, shown with alpha and scale tweens. An unmet mission gets the
		// not-clear sprite.
		if(eventParam.mission1)
		{
			missionSprits[0].spriteName = missionClearSpriteName;
			missionClearStars[0].SetActive(true);
			missionClearStars[0].GetComponent<TweenAlpha>().PlayForward();
			missionClearStars[0].GetComponent<TweenScale>().PlayForward();
		}		
		else
		{
			missionSprits[0].spriteName = missionNotClearSpriteName;
		}

		if(eventParam.mission2)
		{
			missionSprits[1].spriteName = missionClearSpriteName;
			missionClearStars[1].SetActive(true);
			missionClearStars[1].GetComponent<TweenAlpha>().PlayForward();
			missionClearStars[1].GetComponent<TweenScale>().PlayForward();
		}		
		else
		{
			missionSprits[1].spriteName = missionNotClearSpriteName;
		}

		if(eventParam.mission3)
		{
			missionSprits[2].spriteName = missionClearSpriteName;
			missionClearStars[2].SetActive(true);
			missionClearStars[2].GetComponent<TweenAlpha>().PlayForward();
			missionClearStars[2].GetComponent<TweenScale>().PlayForward();
		}		
		else
		{
			missionSprits[2].spriteName = missionNotClearSpriteName;
		}
	}

	//難易度を押したとき
	public void OnClick()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		// The menu opens the challenge screen for this dungeon, while the location picture plays
		// its fade and scale tweens.
		dungeonDifficultyMenu.OnClickDifficultMenu(mst_DungeonData);	
		locationSprite.GetComponent<TweenAlpha>().PlayForward();
		locationSprite.GetComponent<TweenScale>().PlayForward();
	}

	public void OnClickMissionButton()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		if(userMapParam != null && eventQuestDataParam == null) UIManager.LoadOverlay("MissionPopUpMenu", "Overlay", SetMissionDataForMap, false);	//宝の地図
		else if(userMapParam == null && eventQuestDataParam != null) UIManager.LoadOverlay("MissionPopUpMenu", "Overlay", SetMissionDataForEvent, false);	//イベント
	}

	private void SetMissionDataForMap(GameObject obj)
	{
		// Both popup callbacks receive the loaded popup object and pass this row's stored data
		// into it.
		obj.GetComponent<MissionPopUpMenu>().GetMissionDataForMap(userMapParam);
	}

	private void SetMissionDataForEvent(GameObject obj)
	{
		obj.GetComponent<MissionPopUpMenu>().GetMissionDataForEvent(mst_DungeonData, eventQuestDataParam);
	}

	/// <summary>
	/// Themes 1–12 map in groups of three to "quest_bg" plus group and position, so theme 5 gives
	/// "quest_bg2_2". Theme 13 gives "quest_bg3_4". Any other value leaves the bare "quest_bg".
	/// </summary>
	private void ChangeLocation(UISprite sprite, int id)
	{				
		string locationSpriteName = "quest_bg";

		switch(id)
		{
		case 1:
			locationSpriteName += "1_1";
			break;
		case 2:
			locationSpriteName += "1_2";
			break;
		case 3:
			locationSpriteName += "1_3";
			break;
		case 4:
			locationSpriteName += "2_1";
			break;
		case 5:
			locationSpriteName += "2_2";
			break;
		case 6:
			locationSpriteName += "2_3";
			break;
		case 7:
			locationSpriteName += "3_1";
			break;
		case 8:
			locationSpriteName += "3_2";
			break; 
		case 9:
			locationSpriteName += "3_3";
			break;
		case 10:
			locationSpriteName += "4_1";
			break;
		case 11:
			locationSpriteName += "4_2";
			break;
		case 12:
			locationSpriteName += "4_3";
			break; 
		case 13:
			locationSpriteName += "3_4";
			break;
		}
	
		sprite.spriteName = locationSpriteName;
	}
}
