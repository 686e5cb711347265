/*
 * Runs the result screen shown after a quest ends. For a cleared quest, Update steps through a
 * mode machine: it binds the phase panels, sends the end-quest request, waits for EndQuestCallback
 * to merge the reply into the stored user data and set the phase flags, then fills the panels and
 * starts the first panel's animation. Each end-button handler then shows the earliest flagged
 * phase still pending (missions, maps, coop) and clears its flag; when no flag is left, it leaves
 * through SelectScene for a menu chosen by dungeon type. For a quest not cleared, OnOpenUI sends
 * the request itself and the callback goes straight to the first end button, which leaves because
 * every phase flag needs a cleared quest. SecondResult and ThiredResult build staggered, tweened
 * rows from the reply, and TreasureMapObject shows one map's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultMenu : UIBase
{

	/// <summary>
	/// Steps of the Update state machine. WaitStart idles for quests not cleared, Start through
	/// FinishEndQuest run the request, and First to Fourth record which phase panel is showing,
	/// although Update only acts in First.
	/// </summary>
	private enum Mode
	{
		WaitStart,
		Start,
		WaitEndQuest,
		FinishEndQuest,
		First,
		Second,
		Thired,
		Fourth
	}
	
	/// <summary>
	/// Start overwrites this from GameManager.IsCleared before the first Update.
	/// </summary>
	private Mode nowMode = Mode.Start;
	/// <summary>
	/// True from the moment the end-quest request is sent until its callback finishes;
	/// FinishEndQuest waits on it. It stays false when no request is sent because uParam is null.
	/// </summary>
	private bool isConnecting = false;
	
	//PhaseMenu.
	[SerializeField]
	private GameObject[] resultMenus;

	//ButtonLabel.
	[SerializeField]
	private UILabel[] buttonLabels;

	[SerializeField]
	private GameObject titleObject = null;
	/// <summary>
	/// The callback sets these: before is the stored character entry that gets replaced, and after
	/// is the reply's character, so the first panel gets both states.
	/// </summary>
	public UserCharacterParam beforeCharacterParam;
	public UserCharacterParam afterCharacterParam;
	//EndQuestAPI.
	public EndGameResponseParam LastResult;
	
	//List.
	private List<UserQuestParam>    userQuestParamList    = new List<UserQuestParam>();
	/// <summary>
	/// Opened quests and scenarios with chapter 0, collected by the callback and handed to
	/// StoryClearPopUp as side-story data.
	/// </summary>
	private List<UserScenarioParam> userScenarioParamList = new List<UserScenarioParam>();
	
	//PhaseMenu.
	private FirstResult firstResult = null;
	private SecondResult secondResult = null;
	private ThiredResult thiredResult = null;
	//Fourth.
	private FourthResult fourthResult = null;
	
	/// <summary>
	/// Set at the end of InitMenu; FinishEndQuest lifts the connecting mask only once this is true.
	/// </summary>
	private bool initFinish = false;
	
	//FlagCheck.
	private bool isChapterSelect = false;
	private bool isSectionSelect = false;
	/// <summary>
	/// The callback sets the phase flags and each button handler clears the flag of the phase it
	/// shows, so every phase appears at most once.
	/// </summary>
	private bool isPhase2Start = false;
	private bool isPhase3Start = false;
	private bool isPhase4Start = false;
	/// <summary>
	/// A value of 0 means unset; the callback fills these through NextSection, and leaving falls
	/// back to the quest's own chapter and section.
	/// </summary>
	private int nextChapter = 0;
	private int nextSection = 0;
	/// <summary>
	/// Update reaches Mode.First every frame, so this keeps the animation coroutine from being
	/// started more than once.
	/// </summary>
	private bool isAnimationStart = false;

	public override IEnumerator OnOpenUI ()
	{
		SoundManager.PlayBGM(BgmNo.HOME, 0, 0, 1, 1, 0, 1, 0);
		
		if (GameManager.IsCleared)
		{
			base.OnOpenUI();
			
			if ( ! Initialized )
			{
				Initialized = true;
			}

			yield return StartCoroutine(fadeTime());
		}
		else
		{
			yield return StartCoroutine(fadeTime());
			// For a quest not cleared, the request is sent here after sound loading, with zeroed
			// rewards; Update stays in WaitStart.
			EndQuestAPI(false);

			Debug.Log("FinishAPI ***** ");
		}
	}
	
	private IEnumerator fadeTime()
	{
		// Waits out any sound copy before asking for the load at 70, then waits until that load
		// ends.
		while (SoundManager.CopyNowLoading)
		{
			yield return null;
		}

		Debug.LogWarning("ResultMenu:");

		SoundManager.setStart(70);

		while (!SoundManager.LoadEnd())
		{
			yield return null;
		}
		
		if( GameManager.CoopPlayerParamDic.Count != 0 && GameManager.IsCleared )
		{
			// Yielding the API coroutine makes this wait for it to finish before GetFriendsResult
			// is read for the friend count.
			yield return FriendUtility.GetFriendsAPI( this, new FriendStatus[]{ FriendStatus.FRIEND } );
			
			FriendTopMenu.NowFriendNum = FriendUtility.GetFriendsResult.friends.Length;
		}
	}

	public override IEnumerator OnCloseUI ()
	{
		base.OnCloseUI();
		
		// Reset so the next open runs the UIBase initialisation again.
		Initialized = false;
		
		UIManager.FooterController( false, FooterBase.FooterState.BackDelete );
		
		yield break;
	}

	protected override void Start ()
	{
		base.Start();
		// Chooses whether Update drives the request (cleared) or stays idle while OnOpenUI sends
		// it (not cleared).
		if (GameManager.IsCleared)
		{
			nowMode = Mode.Start;
		}
		else
		{
			nowMode = Mode.WaitStart;
		}
	}

	protected override void Update ()
	{
		base.Update();

		switch (nowMode)
		{
		case Mode.WaitStart:
			break;

		case Mode.Start:
			if (GameManager.IsCleared)
			{
				UIManager.ConnectingMask(true);
				// Binds the panel components before the request, because InitMenu and the button
				// handlers use them later.
				InitMenuFirst();
				nowMode = Mode.WaitEndQuest;
			}
			break;
			
		case Mode.WaitEndQuest:
			UIManager.ConnectingMask(true);
			// This mode lasts one frame: it sends the request and moves on at once.
			EndQuestAPI(GameManager.IsCleared);
			nowMode = Mode.FinishEndQuest;
			break;
			
		case Mode.FinishEndQuest:	
			if( ! isConnecting )
			{
				// Runs only after the callback has cleared isConnecting, so the panels and labels
				// see the final phase flags. InitMenu always sets initFinish, so the mask lifts in
				// the same frame.
				InitMenu();
				if(initFinish)
				{
					UIManager.ConnectingMask(false);
					nowMode = Mode.First;
				}
			}
			break;

		case Mode.First:
			if( ! isAnimationStart )
			{	
				isAnimationStart = true;
				StartCoroutine(StartAnimation());
			}
			break;
			
		case Mode.Second:
			break;
			
		case Mode.Thired:
			break;
			
		case Mode.Fourth:
			break;
		}
	}
	
	private IEnumerator StartAnimation()
	{
		Debug.Log("Wait **** " + firstResult.CheckData()); 
		// Polls the first panel every frame until it reports its data ready, then starts its
		// animation.
		while( ! firstResult.CheckData() )
		{
			yield return null;
		}
		Debug.Log("StartAnim **** " + firstResult.CheckData()); 
		firstResult.StartAnim();
	}
	
	private void InitMenuFirst()
	{
		// Panels are expected in order 0 to 3: first, missions, maps, coop. The coop panel is only
		// toggled, so no component is fetched for it.
		firstResult  = resultMenus[0].GetComponent<FirstResult>();
		secondResult = resultMenus[1].GetComponent<SecondResult>();
		thiredResult = resultMenus[2].GetComponent<ThiredResult>();
	}
	
	private void InitMenu()
	{
		firstResult.InitMenu (beforeCharacterParam, afterCharacterParam, LastResult);
		secondResult.InitMenu(               LastResult);
		thiredResult.InitMenu(               LastResult);

		Debug.Log( "Phase2: " + isPhase2Start + " *** Phase3: " + isPhase3Start + " *** Phase4: " + isPhase4Start );

		// Label 0 gets the continue text when any phase follows. Labels 2, 1 and 3 depend on
		// phases 2, 3 and 4: each gets the closing text when no later phase is flagged and the
		// continue text otherwise. Example: phases 2 and 4 flagged gives label 0 continue, label 2
		// continue, label 1 untouched, label 3 closing.
		if( isPhase2Start || isPhase3Start || isPhase4Start )
		{
			buttonLabels[0].text = "次へ";
		}
		
		if( isPhase2Start )
		{
			if( ! isPhase3Start && ! isPhase4Start )
			{
				buttonLabels[2].text = "閉じる";
			}
			else
			{
				buttonLabels[2].text = "次へ";
			}
		}
		if( isPhase3Start )
		{
			if( ! isPhase4Start )
			{
				buttonLabels[1].text = "閉じる";
			}
			else
			{
				buttonLabels[1].text = "次へ";
			}
		}
		if( isPhase4Start )
		{
			buttonLabels[3].text = "閉じる";
		}

		initFinish = true;
	}

	public void OnClickFirstEndButton()
	{
		// The callback also calls this for a failed quest, and the decide sound is played only for
		// cleared ones.
		if (GameManager.IsCleared)
		{
			SoundManager.PlaySEWithSeNo(SeNo.Decide);
		}

		var nowView = resultMenus[0];

		Debug.Log( "暫定ホームフラグ *** " + isPhase2Start + " *** " + isPhase3Start + " *** " + isPhase4Start  );

		// Pending phases are tried in order 2, 3, 4; only the first flagged one is shown, and its
		// flag is cleared so the next press moves on.
		if( isPhase2Start || isPhase3Start || isPhase4Start )
		{
			resultMenus[0].SetActive(false);

			if( isPhase2Start )
			{
				nowView.SetActive(false);
				nowMode = Mode.Second;
				resultMenus[1].SetActive(true);
				nowView = resultMenus[1];
				secondResult.StartAnim();
				isPhase2Start = false;
			}
			else if( isPhase3Start )
			{
				// The title is hidden for the map phase and shown again for the coop phase.
				titleObject.SetActive(false);
				nowView.SetActive(false);
				nowMode = Mode.Thired;			
				resultMenus[2].SetActive(true);
				nowView = resultMenus[2];
				var mapPanel = resultMenus[2].GetComponent<ThiredResult>();
				mapPanel.StartAnim();
				isPhase3Start = false;
			}
			else if( isPhase4Start )
			{
				titleObject.SetActive(true);
				nowView.SetActive(false);
				nowMode = Mode.Fourth;			
				resultMenus[3].SetActive(true);		
				isPhase4Start = false;
			}
		}
		else
		{
			SelectScene();
		}
	}
	
	public void OnClickSecondEndButton()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		
		// Same stepping as the first button but from the mission panel, so only phases 3 and 4 are
		// checked.
		if( isPhase3Start || isPhase4Start )
		{
			resultMenus[1].SetActive(false);
			if( isPhase3Start )
			{
				titleObject.SetActive(false);
				nowMode = Mode.Thired;			
				
				var mapPanel = resultMenus[2].GetComponent<ThiredResult>();
				mapPanel.StartAnim();
				isPhase3Start = false;
				resultMenus[2].SetActive(true);
			}
			else if( isPhase4Start )
			{
				titleObject.SetActive(true);
				nowMode = Mode.Fourth;			
				resultMenus[3].SetActive(true);		
				isPhase4Start = false;
			}
		}
		else
		{
			SelectScene();
		}
	}
	
	public void OnClickTherdEndButton()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		
		// From the map panel only the coop phase can follow.
		if( isPhase4Start )
		{
			resultMenus[2].SetActive(false);
			if( isPhase4Start )
			{	
				titleObject.SetActive(true);
				nowMode = Mode.Fourth;			
				resultMenus[3].SetActive(true);
				isPhase4Start = false;
			}
		}
		else
		{
			SelectScene();
		}
	}
	
	public void OnclickFourthEndButton()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide);
		
		// The coop panel is always last, so this always leaves.
		SelectScene();
	}
	
	private void NextSceneInitialize(UIBase menu)
	{
		// Prepares the target menu by dungeon type. Type 1 passes chapter and section, falling
		// back to the quest's own pair when either is 0; types 2 and 3 rebuild the list on the
		// given menu; type 4 does nothing.
		var questData = ModelManager.MasterDataModel.GetMstQuest(GameManager.QuestID);

		var dungeonData = ModelManager.MasterDataModel.GetMstDungeon(GameManager.QuestID);

		if (dungeonData.type == 1)
		{
			if( nextChapter == 0 || nextSection == 0 )
			{
				nextChapter = questData.chapter;
				nextSection = questData.section;
			}
			DungeonListMenu.NewInitializeMenu(nextSection, nextChapter);
		}
		else if (dungeonData.type == 2)
		{
			menu.GetComponent<TreasuremapMenu>().CreateMyMapList();
		}
		else if (dungeonData.type == 3)
		{
			menu.GetComponent<EventListMenu>().CreateInsessionList();
		}
		else if (dungeonData.type == 4)
		{
		}
	}
	
	private void SelectScene()
	{
		// During the tutorial the tutorial manager picks the next scene instead.
		if (TutorialManager.IsTutorial)
		{
			TutorialManager.NextScene();
		}
		else
		{
			var dungeonData = ModelManager.MasterDataModel.GetMstDungeon(GameManager.QuestID);
			
			Debug.Log( "DungeonType ******** " + dungeonData.type );
			
			if (dungeonData.type == 1)
			{
				var questData = ModelManager.MasterDataModel.GetMstQuest(GameManager.QuestID);

				// With no story reward flag, the dungeon list opens on nextChapter and
				// nextSection. A story clear reward (isChapterSelect) also marks DungeonMenu as
				// cleared, and a chapter clear reward alone (isSectionSelect) only passes the
				// previous chapter and the cleared flag. Dungeon types outside 1 to 4 leave no
				// scene.
				if (!isChapterSelect && !isSectionSelect)
				{
					if (dungeonData.type == 1)
					{
						if( nextChapter == 0 || nextSection == 0 )
						{
							nextChapter = questData.chapter;
							nextSection = questData.section;
						}
						DungeonListMenu.NewInitializeMenu(nextSection, nextChapter);
					}
					
					UIManager.NextScene("DungeonListMenu", true, false);
				}
				else if (isChapterSelect)
				{
					DungeonMenu.prevChapterNum = nextChapter;
					DungeonMenu.isCleared = true;
					
					DungeonListMenu.isCleard = true;
					UIManager.NextScene("DungeonListMenu", true, false);
				}
				else if (isSectionSelect)
				{
					DungeonMenu.prevChapterNum = nextChapter;
					DungeonListMenu.isCleard = true;
					UIManager.NextScene("DungeonListMenu", true, false);
				}
			}
			else if (dungeonData.type == 2)
			{
				UIManager.NextScene("TreasuremapMenu", true, false);
			}
			else if (dungeonData.type == 3)
			{
				UIManager.NextScene("EventListMenu", true, false);
			}
			else if (dungeonData.type == 4)
			{
				UIManager.NextScene("SubStoryListMenu", true, false);
			}
		}
	}
	
	//API.
	private void EndQuestAPI(bool _isCleared)
	{
		// Nothing is sent while the user data is unloaded. For a quest not cleared, every reward
		// count is zero and the mission list is empty, but the game id is always sent.
		if( ModelManager.UserDataModel.uParam != null )
		{
			Debug.Log( "UserParam ******* " + ModelManager.UserDataModel.uParam );

			isConnecting = true;
			
			StartCoroutine( ModelManager.MenuDataModel.EndQuest(
				GameManager.CurrentGameData.game_id,
				_isCleared ? GameManager.CoinNum 	   : 0,
				_isCleared ? GameManager.GeniePoint    : 0,
				_isCleared ? GameManager.CommonDropNum : 0,
				_isCleared ? GameManager.RareDropNum   : 0,
				_isCleared,
				_isCleared ? GameManager.ClearedMisson : new int[]{},
				EndQuestCallback ) );
		}		
	}
	
	private void EndQuestCallback(EndGameResponseParam param)
	{		
		// With a null reply the screen keeps going: isConnecting is cleared so Update can
		// continue, and a failed quest still leaves through the first end button.
		if( param != null )
		{
			Debug.Log( "やったぜ。 **** " + param.quest_id  );

			LastResult = param;
			afterCharacterParam = LastResult.user.character;
		}
		else
		{
			// No reply: nothing to merge, so the screen goes on with LastResult unset.
			isConnecting = false;
			if( ! GameManager.IsCleared )
			{
				OnClickFirstEndButton();
			}
			return;
		}

		// Finds the stored character with the reply's id, keeps the old entry as the before state,
		// and puts the reply's character in its place while carrying over majin1 to majin3 from
		// the old entry.
		for( int i = 0; i < ModelManager.UserDataModel.uParam.characters.Length; i++ )
		{
			if(ModelManager.UserDataModel.uParam.characters[i].character_id == afterCharacterParam.character_id)
			{
				beforeCharacterParam = ModelManager.UserDataModel.uParam.characters[i];
				ModelManager.UserDataModel.uParam.characters[i] = afterCharacterParam;
				ModelManager.UserDataModel.uParam.characters[i].majin1 = beforeCharacterParam.majin1; 
				ModelManager.UserDataModel.uParam.characters[i].majin2 = beforeCharacterParam.majin2; 
				ModelManager.UserDataModel.uParam.characters[i].majin3 = beforeCharacterParam.majin3; 
			}
		}
		Debug.Log( "First ************ " ); 
		// The mission phase follows when the reply has achievements or marks a first clear. The
		// map phase follows when maps were gained, and the coop phase when coop players are
		// present; all three need a cleared quest.
		if( param.achievements != null && GameManager.IsCleared )
		{
			if (param.achievements.Length != 0 || param.init_cleared)
			{
				isPhase2Start = true;
			}
		}
		Debug.Log( "Second ************ " ); 
		if( param.maps.Length != 0          && GameManager.IsCleared && GameManager.IsCleared )
		{
			isPhase3Start = true;
		}
		Debug.Log( "Thired ************ " ); 
		if( GameManager.CoopPlayerParamDic.Count != 0 && GameManager.IsCleared )
		{
			isPhase4Start = true;
		}

		Debug.Log( "Map ******* " + param.maps.Length + " *** " + param.materials.Length); 

		Debug.Log( "Fourth ************ " ); 	
		// The story follow-up runs only when the quest id has master data; otherwise the next
		// chapter and section stay 0.
		var questData = ModelManager.MasterDataModel.GetMstQuest(param.quest_id);
		//Story.
		if (questData != null)
		{
			int questChapter = 0;
			int questSection = 0;

			ResultMenu.NextSection(questData.chapter, questData.section, param.open_quests, param.open_scenarios, out questChapter, out questSection);
			nextChapter = questChapter;
			nextSection = questSection;

			StoryClearPopUp.InitData();
			// A story clear reward sets isChapterSelect and the chapter flags of the popup. A
			// chapter clear reward sets isSectionSelect and the story flag. Both can be set at
			// once, and SelectScene then takes the isChapterSelect path.
			if (param.story_clear_reward != 0)
			{
				isChapterSelect = true;
				StoryClearPopUp.isChapterClear = true;
				StoryClearPopUp.isChapterOpen = true;
				StoryClearPopUp.GetSectionRewardData(param.story_clear_reward, questData.section);
			}

			if (param.chapter_clear_reward != 0)
			{
				isSectionSelect = true;
				StoryClearPopUp.isStoryClear = true;
				StoryClearPopUp.GetChapterRewardData(param.chapter_clear_reward, questData.chapter);
			}

			if (param.open_quests != null)
			{
				for (int i = 0; i < param.open_quests.Length; i++)
				{
					// Chapter 0 marks side stories; only those are collected for the popup.
					if (param.open_quests[i].chapter == 0)
					{
						userQuestParamList.Add(param.open_quests[i]);
						StoryClearPopUp.isOpenSubStory = true;
						Debug.Log("SideStoryCheckFirst ************* "+ StoryClearPopUp.isOpenSubStory);
					}
				}
			}

			if (param.open_scenarios != null)
			{
				for (int i = 0; i < param.open_scenarios.Length; i++)
				{
					if (param.open_scenarios[i].chapter == 0)
					{
						userScenarioParamList.Add(param.open_scenarios[i]);
						StoryClearPopUp.isOpenSubStory = true;
						Debug.Log("SideStoryCheckSecond ************* "+ StoryClearPopUp.isOpenSubStory);
					}
				}
			}

			if (param.open_characters != null && param.open_characters.Length != 0)
			{
				StoryClearPopUp.isOpenCharacter = true;
				StoryClearPopUp.GetOpenCharacters(param.open_characters);
			}
				StoryClearPopUp.GetSubScenarioData(userQuestParamList, userScenarioParamList);

		}
			// Cleared only after every flag is set, so InitMenu in FinishEndQuest reads the final
			// state.
			isConnecting = false;

			// The stored magic stone count is replaced with the reply's value.
			ModelManager.UserDataModel.uParam.magic_stone = param.user.magic_stone;
			Debug.Log( "Fifth ************ " ); 
		if( ! GameManager.IsCleared )
		{
			// A failed quest shows no panels and leaves through the first end button, since no
			// phase flag is set.
			OnClickFirstEndButton();
		}
	}
	
	/// <summary>
	/// 初期ストーリーを見終わって遷移できる次のストーリーを返す
	/// </summary>
	public static void NextSection(int chapter, int section, UserQuestParam[] open_quests, UserScenarioParam[] open_scenarios,
		out int next_chapter, out int next_section)
	{
		// Collects (chapter, section) of every opened quest and scenario with a nonzero chapter.
		// If the current pair is among them, the result is the current pair. Otherwise it is the
		// highest pair in chapter-then-section order, or the current pair when the list is empty.
		// Example: current (2,3), opened (2,4) and (3,1) gives (3,1); opened (3,1) and (2,3) gives
		// (2,3).
		next_chapter = 0;
		next_section = 0;

		List<KeyValuePair<int, int>> open_scenes = new List<KeyValuePair<int, int>>();
		if (open_quests != null)
		{
			foreach (var elem in open_quests)
			{
				var questMaster = ModelManager.MasterDataModel.GetMstQuest(elem.quest_id);
				if (questMaster != null && questMaster.chapter != 0)
				{
					open_scenes.Add(new KeyValuePair<int, int>(questMaster.chapter, questMaster.section));
				}
			}
		}

		if (open_scenarios != null)
		{
			foreach (var elem in open_scenarios)
			{
				var scenarioMaster = ModelManager.MasterDataModel.GetMstScenario(elem.scenario_id);
				if (scenarioMaster != null && scenarioMaster.chapter != 0)
				{
					open_scenes.Add(new KeyValuePair<int, int>(scenarioMaster.chapter, scenarioMaster.section));
				}
			}
		}

		bool continued = false;
		foreach (var elem in open_scenes)
		{
			int chap = elem.Key;
			int scnd = elem.Value;
			// Reaching the current pair breaks out with it. If an earlier entry set continued, the
			// result still stays on the current pair.
			if (chap == chapter && scnd == section)
			{
				next_chapter = chapter;
				next_section = section;
				break;
			}
			else if (next_chapter < chap || (next_chapter == chap && next_section < scnd))
			{
				next_chapter = chap;
				next_section = scnd;
				continued = true;
			}
			
		}

		if (!continued)
		{
			next_chapter = chapter;
			next_section = section;
		}
	}
}

/// <summary>
/// Mission phase panel. It marks the cleared mission slots, writes the mission texts from the
/// dungeon master data, and clones one list row per achievement plus a first-clear row, then slides
/// the rows in and plays a completion effect when all missions are done.
/// </summary>
public class SecondResult : MonoBehaviour
{
	/// <summary>
	/// Rows are stacked downward: row n sits at y = -110·n, so the third row (n = 2) is at -220.
	/// </summary>
	private const int heightInterval = 110;
	
	[SerializeField]
	private GameObject scrollObject;
	
	private EndGameResponseParam endParam;
	
	[SerializeField]
	private float listDelayTime;
	
	private List<TweenPosition>     rowTweens    = new List<TweenPosition>();
	private List<GameObject> objList = new List<GameObject>();
	
	[SerializeField]
	private GameObject missionLabelObject;
	[SerializeField]
	private TweenAlpha missionEffectBack;
	[SerializeField]
	private TweenAlpha clearFlash;
	
	[SerializeField]
	private GameObject effectBox;
	
	//Text.
	public static string[] missionBoardTexts = { "魔神のスキル\n{0}種類以上使った",
		"壷を{0}個以上\n壊した",
		"いっぺんに\n{0}体同時に倒した",
		"敵を全滅させた", 
		"コンボ数が\n{0}を超えた",
		"宝箱を全て\n開けた", 
		string.Empty, 
		"魔神のスキルを\n使用せずにクリア", 
		"魔神を１体のみ\n装備でクリア",
		string.Empty,
		"{0}種類以下の\n魔神でクリア" };

	[SerializeField]
	private UISprite[]   missionIcons;
	[SerializeField]
	private GameObject[] clearLabels;
	[SerializeField]
	private UILabel[]    missionBoardLabels;
	[SerializeField]
	private GameObject[] missionFlash;
	
	private MstDungeon mst_DungeonData;
	
	[SerializeField]
	private GameObject[] missionObject;
	
	private bool isComplete = false;

	private void Start ()
	{
		rowTweens.Clear();
		objList.Clear();
	}
	
	private void Update ()
	{

	}

	public void InitMenu (EndGameResponseParam _param)
	{
		// Dungeon type 2 (map) hides slots 0 and 2 and marks slot 1 cleared with the first-clear
		// text. Other types mark each mission id the user has cleared and fill all three texts.
		endParam = _param;
		
		mst_DungeonData = ModelManager.MasterDataModel.GetMstDungeon(endParam.quest_id);
		
		Debug.Log( "DungeonType ********* " + mst_DungeonData.type );
		
		
		//Map.
		if (mst_DungeonData.type == 2)
		{
			missionObject[0].SetActive(false);
			missionObject[2].SetActive(false);
		
			SetMissionSpriteForMap();
		
			CreateMissionBoardLabelForMap();
		}
		else
		{
			if( endParam.user != null )
			{
				foreach (var elem in endParam.user.missions)
				{
					SetMissionSprite(elem);
				}
			}
		
			CreateMissionBoardLabel();
		}
		
		CreateList();
	}
	
	private void CreateList()
	{
		int cnt = 0;
		// isComplete decides whether Finish plays the completion effect. For maps it is set by a
		// first clear; otherwise by an achievement with value 4.
		isComplete = false;
		
		if (mst_DungeonData.type == 2)
		{
			if (endParam.init_cleared)
			{
				GameObject obj = Instantiate(scrollObject);
				obj.GetComponent<MissionResultObject>().SetDataFirstClearForMap();
				Transform t       = obj.transform;
				t.parent          = scrollObject.transform.parent;
				t.localScale      = Vector3.one;
				// Each row starts far off at x -2048; its tween then moves it from x -1024 to 0 at
				// the row's own height.
				t.localPosition   = new Vector3(-2048f, cnt * -heightInterval, 0);
				
				TweenPosition tween = obj.GetComponent<TweenPosition>();
				tween.from          = new Vector3(-1024f,       cnt * -heightInterval, 0);
				tween.to            = new Vector3(0, cnt * -heightInterval, 0);
				rowTweens.Add(tween);
				objList.Add(obj);
				
				cnt++;
			}

			if (endParam.init_cleared)
			{
				isComplete = true;
			}
		}
		else
		{
			for (int i = 0; i < endParam.achievements.Length; i++)
			{
				if (scrollObject != null)
				{
					GameObject obj = Instantiate(scrollObject);
					obj.GetComponent<MissionResultObject>().SetData(endParam, endParam.achievements[i]);
					Transform t       = obj.transform;		
					t.parent          = scrollObject.transform.parent;
					t.localScale      = Vector3.one;		
					t.localPosition   = new Vector3(-2048f, cnt * -heightInterval, 0);	
					
					TweenPosition tween = obj.GetComponent<TweenPosition>();
					tween.from          = new Vector3(-1024f,       cnt * -heightInterval, 0);
					tween.to            = new Vector3(0, cnt * -heightInterval, 0);
					rowTweens.Add(tween);		
					objList.Add(obj);
					
					cnt++;
				}
				
				if (endParam.achievements[i] == 4)
				{
					isComplete = true;
				}
			}
		
			if (endParam.init_cleared)
			{
				GameObject obj = Instantiate(scrollObject);
				obj.GetComponent<MissionResultObject>().SetDataForFirstClear();
				Transform t       = obj.transform;		
				t.parent          = scrollObject.transform.parent;
				t.localScale      = Vector3.one;
				t.localPosition   = new Vector3(-2048f, cnt * -heightInterval, 0);		
				
				TweenPosition tween = obj.GetComponent<TweenPosition>();
				tween.from          = new Vector3(-1024f,       cnt * -heightInterval, 0);
				tween.to            = new Vector3(0, cnt * -heightInterval, 0);
				rowTweens.Add(tween);		
				objList.Add(obj);
				
				cnt++;
			}
		}
		
		// The template is destroyed once the clones are made; the clones stay under its former
		// parent.
		Destroy(scrollObject);
	}
	
	private void SetMissionSprite(int id)
	{
		// Mission ids 1 to 3 map to slots 0 to 2; other ids change nothing.
		switch (id)
		{
		case 1:
			missionIcons[0].spriteName = "action_result_clear01";
			missionIcons[0].GetComponent<TweenScale>().PlayForward();
			clearLabels[0].SetActive(true);
			missionFlash[0].SetActive(true);
			missionFlash[0].GetComponent<TweenAlpha>().PlayForward();
			break;
			
		case 2:
			missionIcons[1].spriteName = "action_result_clear01";
			missionIcons[1].GetComponent<TweenScale>().PlayForward();
			clearLabels[1].SetActive(true);
			missionFlash[1].SetActive(true);
			missionFlash[1].GetComponent<TweenAlpha>().PlayForward();
			break;
			
		case 3:
			missionIcons[2].spriteName = "action_result_clear01";
			missionIcons[2].GetComponent<TweenScale>().PlayForward();
			clearLabels[2].SetActive(true);
			missionFlash[2].SetActive(true);
			missionFlash[2].GetComponent<TweenAlpha>().PlayForward();
			break;
		}
	}
	
	private void SetMissionSpriteForMap()
	{
		missionIcons[1].spriteName = "action_result_clear01";
		missionIcons[1].GetComponent<TweenScale>().PlayForward();
		clearLabels[1].SetActive(true);
		missionFlash[1].SetActive(true);
	}
	
	private void CreateMissionBoardLabel()
	{
		// mission_type is 1-based into missionBoardTexts, and 0 leaves the slot empty. Example:
		// mission_type1 = 3 with parameter 5 formats the third text with 5.
		missionBoardLabels[0].text = mst_DungeonData.mission_type1 != 0 ? string.Format(missionBoardTexts[mst_DungeonData.mission_type1 - 1], mst_DungeonData.mission_parameter1) : string.Empty;
		missionBoardLabels[1].text = mst_DungeonData.mission_type2 != 0 ? string.Format(missionBoardTexts[mst_DungeonData.mission_type2 - 1], mst_DungeonData.mission_parameter2) : string.Empty;
		missionBoardLabels[2].text = mst_DungeonData.mission_type3 != 0 ? string.Format(missionBoardTexts[mst_DungeonData.mission_type3 - 1], mst_DungeonData.mission_parameter3) : string.Empty;
	}
	
	private void CreateMissionBoardLabelForMap()
	{
		missionBoardLabels[1].text = "初回クリア";
	}
	
	public void OnClickTest()
	{
		float delay = 0;
		// Delays build up: with listDelayTime 0.2, rows start at 0.2, 0.4, 0.6 seconds.
		for (int i = 0; i < rowTweens.Count; ++i)
		{
			delay += listDelayTime;
			rowTweens[i].delay = delay;
			rowTweens[i].PlayForward();
			rowTweens[i].ResetToBeginning();
		}
	}
	
	public void StartAnim()
	{
		float delay = 0;
		for (int i = 0; i < rowTweens.Count; ++i)
		{
			delay += listDelayTime;
			rowTweens[i].delay = delay;
			rowTweens[i].PlayForward();
			
			// Only the last row triggers Finish; with no rows, Finish never runs.
			if (i == rowTweens.Count - 1)
			{
				rowTweens[i].SetOnFinished(Finish);
			}
		}

		SoundManager.PlaySEWithSeNo(SeNo.QuestMap);
	}
	
	private void Finish()
	{
		// The completion effect plays only when isComplete was set in CreateList; ClearFinish is
		// chained onto the clear flash.
		if (isComplete)
		{
			SoundManager.PlaySEWithSeNo(SeNo.GenieLvUp);
			
			missionEffectBack.PlayForward();
			missionLabelObject.GetComponent<TweenScale>().PlayForward();
			missionLabelObject.GetComponent<TweenRotation>().PlayForward();
			missionLabelObject.GetComponent<TweenAlpha>().PlayForward();
			clearFlash.AddOnFinished(ClearFinish);
		}
	}
	
	private void ClearFinish()
	{
		// The background fades back after 0.9 seconds while the effect box moves and fades in.
		missionEffectBack.delay = 0.9f;
		missionEffectBack.PlayReverse();
		effectBox.GetComponent<TweenPosition>().PlayForward();
		effectBox.GetComponent<TweenAlpha>().PlayForward();
	}
}

/// <summary>
/// Map phase panel. It shows how many maps were gained and clones one row per map, each named
/// through TreasureMapObject, then slides the rows in with staggered delays behind two title
/// tweens.
/// </summary>
public class ThiredResult : MonoBehaviour
{
	private const int heightInterval = 110;
	
	//Button.
	[SerializeField]
	private GameObject nextButton;
	
	[SerializeField]
	private GameObject listObject;
	private EndGameResponseParam endGameParam;
	[SerializeField]
	private UILabel getMapText;
						   
	//Animation.
	[SerializeField]
	private TweenScale tweenTitleObj1;
	[SerializeField]
	private TweenScale tweenTitleObj2;

	
	[SerializeField]
	private float listDelayTime;
	private List<TweenPosition> rowTweens              = new List<TweenPosition>();

	private void Start ()
	{
		rowTweens.Clear();
	}

	private void Update ()
	{

	}
	
	public void InitMenu (EndGameResponseParam _param)
	{
		endGameParam = _param;
		
		// A null reply leaves the text and list untouched, so StartAnim then only plays the title
		// tweens.
		if (endGameParam != null)
		{
			getMapText.text = string.Format("[0050aa]{0}[-][000000]個の地図を手に入れました![-]", endGameParam.maps.Length);
			
			CreateList();
		}
	}

	private void CreateList()
	{
		int cnt = 0;
		
		Debug.Log("MapLength **** " + endGameParam.maps.Length);
		
		// Same layout as the mission rows: row n at y = -110·n, tweened from x -1024 to 0, and the
		// template destroyed afterwards.
		for(int i = 0; i < endGameParam.maps.Length; i++)
		{
			GameObject obj = Instantiate(listObject);
			obj.GetComponent<TreasureMapObject>().SetData(endGameParam.maps[i].id);
			Transform t             = obj.transform;
			t.parent       	  = listObject.transform.parent;
			t.localScale    	  = Vector3.one;
			t.localPosition = new Vector3(-2048f, cnt * -heightInterval, 0);
			
			TweenPosition tween = obj.GetComponent<TweenPosition>();
			tween.from    = new Vector3(-1024f, cnt * -heightInterval, 0);
			tween.to      = new Vector3(0, cnt * -heightInterval, 0);
			rowTweens.Add(tween);
			
			cnt++;
		}
		
		Destroy(listObject);
	}
	
	public void TweenFinish()
	{
		// Reveals the panel's next button.
		nextButton.SetActive(true);
	}
	
	public void StartAnim()
	{
		float delay = 0;
		
		tweenTitleObj1.PlayForward();
		tweenTitleObj2.PlayForward();
		
		// Delays add up as in SecondResult, but no finish callback is attached here.
		for (int i = 0; i < rowTweens.Count; ++i)
		{
			delay           += listDelayTime;
			rowTweens[i].delay    = delay;
			rowTweens[i].PlayForward();
		}

		SoundManager.PlaySEWithSeNo(SeNo.QuestMap);
	}
}

/// <summary>
/// One row of the map list; it looks up the map master by id and shows its name.
/// </summary>
public class TreasureMapObject : MonoBehaviour
{
	[SerializeField]
	private UILabel mapNameLabel;

	private void Start ()
	{
	
	}
	
	private void Update ()
	{
	
	}
	
	public void SetData (int _id)
	{
		Debug.Log("Mono ***************************************** ");
		
		MstMap map = ModelManager.MasterDataModel.GetMstMap(_id);
		
		mapNameLabel.text = map.name;
	}
}
