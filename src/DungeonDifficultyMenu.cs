/*
 * Screen listing the difficulties of one event quest or one treasure-map genre. Callers pick the
 * source through static setters before opening: GetEventData or GetMapGenreData, each clearing the
 * other, or SetEventDataFromHome, which stores an event id to resolve later. OnOpenUI first
 * refreshes the user's characters, then builds one row per quest or map with staggered slide-in
 * tweens. Update refreshes the event countdown every frame. A chosen row comes back through
 * OnClickDifficultMenu, which opens the challenge screen.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public class DungeonDifficultyMenu : UIBase
{
	[SerializeField] private GameObject difficultyListBase;
	[SerializeField] private UILabel titleLabel;
	[SerializeField] private UILabel timerLabel;
	[SerializeField] private UISprite iconSprite;
	[SerializeField] private GameObject timerObject;
	[SerializeField] private GameObject tweenBarrier;
	/// <summary>
	/// -1 means no home request is pending. OnOpenUI resets it to -1 after handling one.
	/// </summary>
	[System.NonSerialized] public static int homeEventID = -1;
	/// <summary>
	/// These are static so data set before the screen is opened is still there when OnOpenUI runs.
	/// </summary>
	private static EventQuestParam eventQuestParam;
	private static MapGenreParam mapGenreParam;
	private static MstDungeon mst_DungeonData;

	EventQuestParam[] eventQuests = new EventQuestParam[0];
	private static bool isFromHome;


	//初期化
	public override IEnumerator OnOpenUI()
	{
		base.OnOpenUI ();

		Debug.Log("DungeonDifficult ****** " + eventQuestParam + " *** " + mapGenreParam);
		Initialized = true;
		// Characters are fetched before any row is built, so each row's character icons read the
		// refreshed list.
		yield return ModelManager.SetCoroutine(
			ModelManager.MenuDataModel.GetCharacters(ModelManager.UserDataModel.uParam.id,
				ModelManager.UserDataModel.uParam.token,
				(GetCharactersResponseParam res) =>
				{
					ModelManager.UserDataModel.uParam.characters = res.characters;
				}));
		if(isFromHome)
		{
			yield return ModelManager.SetCoroutine(
				ModelManager.MenuDataModel.GetEventQuests(
					(GetEventQuestsResponseParam res) => 
					{
						eventQuests = res.events;
					}));
			// When opened from home, any earlier event or map data is dropped, and the event is
			// found by id in the list just fetched.
			eventQuestParam = null;
			mapGenreParam = null;
		}
		Debug.Log(string.Format("Value ******* {0} **** {1} ****** {2}", eventQuestParam, mapGenreParam, isFromHome));


		if(eventQuestParam != null && !isFromHome)
		{
			timerObject.SetActive(true);
			SetLeftTime();
			CreateEventDifficultyList();
			titleLabel.text = eventQuestParam.name;
			titleLabel.transform.localPosition = new Vector3(0f,-8f,0f);
			SetMapIcon(eventQuestParam.quest_genre);		
		}

		if(mapGenreParam != null && !isFromHome)
		{
			timerObject.SetActive(false);
			CreateMapDifficultyList();
			titleLabel.text = ModelManager.MasterDataModel.GetMstMapGenre(mapGenreParam.map_genre).name;
			SetMapIcon((int)ModelManager.MasterDataModel.GetMstMapGenre(mapGenreParam.map_genre).quest_genre);
			titleLabel.transform.localPosition = new Vector3(0f,0f,0f);
		}

		// If no fetched event matches homeEventID, eventQuestParam stays null, no rows are built
		// and Update shows no countdown. The flags are still reset, so the next open takes the
		// normal path.
		if(eventQuestParam == null && mapGenreParam == null && isFromHome)
		{
			for(int i=0; i<eventQuests.Length; ++i)
			{
				if(eventQuests[i].id == homeEventID)
				{
					eventQuestParam = eventQuests[i];
					break;
				}
			}
			Debug.Log ("HomeEventID ******** " + homeEventID);
			if(eventQuestParam != null)
			{
				timerObject.SetActive(true);
				CreateEventDifficultyList();
				SetLeftTime();
				titleLabel.text = eventQuestParam.name;
				titleLabel.transform.localPosition = new Vector3(0f,-8f,0f);
				SetMapIcon(eventQuestParam.quest_genre);
			}
			homeEventID = -1;
			isFromHome = false;
		}
	}

	public override IEnumerator OnCloseUI ()
	{
		base.OnCloseUI ();
		Initialized = false;
		UIManager.FooterController(false, FooterBase.FooterState.BackDelete);
		yield break;
	}

	protected override void Update ()
	{
		if(eventQuestParam != null)
		{
			SetLeftTime();
		}
	}

	//前画面からクエストデータを受け取る
	public static void GetEventData(EventQuestParam param)
	{
		eventQuestParam = param;
		mapGenreParam = null;
	}

	public static void GetMapGenreData(MapGenreParam param)
	{
		mapGenreParam = param;
		eventQuestParam = null;
	}

	#region 宝の地図用
	private void CreateMapDifficultyList()
	{
		tweenBarrier.SetActive(true);
		int row = 0;		
		float delayTime = 0f;
		float addDelayTime = 0.1f;
		int heightInterval = 290;

		// Rows are built from the last entry to the first, so the last map lands on top. With 3
		// maps, index 2 sits at y 0, index 1 at -290 and index 0 at -580. Each row starts 1000
		// below its target and slides for 0.3 s, with delays of 0.1, 0.2 and 0.3 s.
		for (int i = mapGenreParam.maps.Length - 1; i >= 0; i--)
		{
			//リストオブジェクト
			var listObj = Instantiate(difficultyListBase);	
			listObj.GetComponent<DifficultyListContent>().GetDifficultyDataForMap(mapGenreParam.maps[i]);
			Debug.Log("MapId ******** " + mapGenreParam.maps[i].user_id);
			TweenPosition pos = listObj.GetComponent<TweenPosition>();

			Transform trans = listObj.transform; //list
			trans.parent = difficultyListBase.transform.parent;
			trans.localScale = new Vector3(1, 1, 1);
			pos.from = new Vector3(0 , row * -heightInterval - 1000, 0);
			pos.to = new Vector3(0 ,row * -heightInterval ,0);
			delayTime += addDelayTime;
			pos.delay = delayTime;
			pos.duration = 0.3f;
			pos.PlayForward();
			pos.ResetToBeginning();

			// The barrier is switched off right after the first row is set up, before any slide
			// has finished.
			if(i == mapGenreParam.maps.Length -1)
			{
				BarrierRelease();
			}

			row++;
		}
	}
	#endregion

	#region イベントクエスト用

	//タイムリミットの表示
	public void SetLeftTime()
	{
		if(eventQuestParam.end_time_second > 0)
		{
			// Remaining seconds are end_time_second minus the seconds since get_time, or minus 0
			// if get_time is absent. For example, 90000 minus 3600 elapsed leaves 86400 s. Type 8
			// shows that as "01日00:00:00". Other types show only hours, minutes and seconds and
			// drop the day, giving "00:00:00".
			int elapsed = eventQuestParam.get_time.HasValue? (int)(System.DateTime.Now - eventQuestParam.get_time.Value).TotalSeconds:0;
			System.TimeSpan ts = new System.TimeSpan(0, 0, eventQuestParam.end_time_second - elapsed);
			if(eventQuestParam.type == 8)
			{
				if(ts.TotalSeconds > 0)
				{
					timerLabel.text = string.Format("{0:D2}日{1:D2}:{2:D2}:{3:D2}",ts.Days, ts.Hours, ts.Minutes, ts.Seconds);
				}
				else
					timerLabel.text = "00日00:00:00";
			}
			else
			{
				if(ts.TotalSeconds > 0)
				{
					timerLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
				}
				else
					timerLabel.text = "00:00:00";
			}
		}
		else
		{
			if(eventQuestParam.type == 8)
			{
				timerLabel.text = "00日00:00:00";
			}
			else
			{
				timerLabel.text = "00:00:00";
			}
		}
	}

	private void CreateEventDifficultyList()
	{		
		tweenBarrier.SetActive(true);
		int row = 0;
		float delayTime = 0f;
		float addDelayTime = 0.1f;
		int heightInterval = 290;

		for (int i = eventQuestParam.quests.Length - 1; i >= 0; i--)
		{
			//リストオブジェクト
			var listObj = Instantiate(difficultyListBase);	
			listObj.GetComponent<DifficultyListContent>().GetDifficultyDataForEvent(eventQuestParam.quests[i]);
			TweenPosition pos = listObj.GetComponent<TweenPosition>();

			Transform trans = listObj.transform; //list
			trans.parent = difficultyListBase.transform.parent;
			trans.localScale = new Vector3(1, 1, 1);
			pos.from = new Vector3(0 , row * -heightInterval - 1000, 0);
			pos.to = new Vector3(0 ,row * -heightInterval ,0);
			delayTime += addDelayTime;
			pos.delay = delayTime;
			pos.duration = 0.3f;
			pos.PlayForward();
			pos.ResetToBeginning();

			if(i == eventQuestParam.quests.Length - 1)
			{
				BarrierRelease();
			}

			row++;
		}
	}
	#endregion

	private void SetMapIcon(int id)
	{		
		// Genres 2–7 get their own icon number. Genres 0, 1 and 8–15 all use "01". Any other value
		// leaves the bare "quest_icon_map".
		string mapID = "quest_icon_map";

		switch(id)
		{
		case 0:
			mapID += "01";
			break;
		case 1:
			mapID += "01";
			break;
		case 2:
			mapID += "02";
			break;
		case 3:
			mapID += "03";
			break;
		case 4:
			mapID += "04";
			break;
		case 5:
			mapID += "05";
			break;
		case 6:
			mapID += "06";
			break;
		case 7:
			mapID += "07";
			break;
		case 8:
			mapID += "01";
			break;
		case 9:
			mapID += "01";
			break;
		case 10:
			mapID += "01";
			break;
		case 11:
			mapID += "01";
			break;
		case 12:
			mapID += "01";
			break;
		case 13:
			mapID += "01";
			break;
		case 14:
			mapID += "01";
			break;
		case 15:
			mapID += "01";
			break;
		}

		iconSprite.spriteName = mapID;
	}

	private void BarrierRelease()
	{
		tweenBarrier.SetActive(false);
	}

	public void OnClickDifficultMenu(MstDungeon dungeon)
	{
		DungeonChallengeMenu.InitMenu(dungeon.id, dungeon.id,  string.Empty);
		UIManager.NextScene("DungeonChallengeMenu", true);
	}

	public static void SetEventDataFromHome(int eventID)
	{
		homeEventID = eventID;
		isFromHome = true;
	}
}
