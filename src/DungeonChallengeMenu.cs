/*
 * Runs the dungeon challenge screen, where the player picks one of their characters and starts a
 * dungeon quest. OnOpenUI fetches characters, quests, materials and maps in order. It then builds
 * one status page and one 3D model per eligible character, and fills in the normal and rare drop
 * icons. Update drives a four-state mode machine (status pose, view pose and the animated
 * transitions between them), plus the swipe and flick paging of the status panel. Starting a quest
 * runs OnClickDungeonStartButton, an optional room connection, checkStamina, an optional stone
 * heal, startQuest, the voice load in Update, and finally coroutine_QuestStart. The static
 * DungeonID, QuestID, Room and useCharacter must be set through InitMenu and then SetUseCharacter
 * or GetPrevData before the menu opens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DungeonChallengeMenu : UIBase
{
	/// <summary>
	/// Sets the defaults that hold before OnOpenUI runs: status mode, the first character, and the
	/// model-adjuster pose for each of the two modes.
	/// </summary>
	public DungeonChallengeMenu()
	{
		// CreatePlayer indexes this with (int)nowActorName - 1, so the entry order is tied to the
		// numeric ActorName values.
		this.PlayerActorName = new string[]
		{
			"リリー",
			"ダーシェンカ",
			"ラネット",
			"シン",
			"ノエル",
			"アルベルト"
		};
		// A default party only; CreateAllPlayer replaces it with one entry per page, parallel to
		// charaParam.
		this.PartyActor = new ActorName[]
		{
			ActorName.LILY,
			ActorName.DASENKA,
			ActorName.RANATE,
			ActorName.SINGH,
			ActorName.ROWE,
			ActorName.ALBERT
		};
		this.nowMode = DungeonChallengeMenu.Mode.Usually;
		this.nowActorName = ActorName.LILY;
		this.MaterialItemList = new List<DungeonChallengeMenu.MaterialItem>();
		// The Normal values are the model pose in status mode and the View values the pose in view
		// mode; Update blends between them while modeChangeParam moves.
		this.AdjustNormalPos = new Vector3(0.3f, 0.05f, -1f);
		this.AdjustViewPos = new Vector3(0f, -0.7f, -1f);
		this.AdjustNormalScale = new Vector3(0.25f, 0.25f, 0.25f);
		this.AdjustViewScale = new Vector3(0.7f, 0.7f, 0.7f);
	}

	/// <summary>
	/// Runs the heal on this component's coroutine, so it ends if the menu object is destroyed
	/// before the request finishes.
	/// </summary>
	private void healRequest(Action callBack)
	{
		base.StartCoroutine(DungeonChallengeMenu.healConnect(callBack));
	}

	/// <summary>
	/// Shows the connecting mask and waits for the stamina recovery request. It stores the returned
	/// stamina and stone count, then invokes callBack once the wrapped request coroutine has
	/// completed.
	/// </summary>
	private static IEnumerator healConnect(Action callBack)
	{
		UIManager.ConnectingMask(true);
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.RecoverStamina(delegate(RecoverStaminaResponseParam res)
		{
			ModelManager.UserDataModel.setNewStaminaParam(res.stamina, 0, -1);
			ModelManager.UserDataModel.uParam.magic_stone = res.magic_stone;
			UIManager.ConnectingMask(false);
		}));
		callBack();
		yield break;
	}

	private GameObject CharaStatusContent
	{
		get
		{
			return this._charaStatusContent;
		}
	}

	private Transform StatusContentsParent
	{
		get
		{
			return this._statusContentsParent;
		}
	}

	/// <summary>
	/// True only when the dungeon's type is 1 and its quest is marked single_only; any missing
	/// master record gives false. Both lookups use QuestID.
	/// </summary>
	public bool IsSingleOnly
	{
		get
		{
			MstDungeon mstDungeon = ModelManager.MasterDataModel.GetMstDungeon(DungeonChallengeMenu.QuestID);
			if (mstDungeon != null && mstDungeon.type == 1)
			{
				MstQuest mstQuest = ModelManager.MasterDataModel.GetMstQuest(DungeonChallengeMenu.QuestID);
				if (mstQuest != null)
				{
					return mstQuest.single_only;
				}
			}
			return false;
		}
	}

	private GameObject EquipPanel
	{
		get
		{
			return this._EquipPanel;
		}
	}

	/// <summary>
	/// Hides every normal-drop icon; CreateNormalMaterial turns back on one icon per drop.
	/// </summary>
	protected override void Awake()
	{
		for (int i = 0; i < this._MaterialIcon.Length; i++)
		{
			this._MaterialIcon[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The mode switch runs first, then the voice-load stage of quest start, which is independent
	/// of the mode.
	/// </summary>
	protected override void Update()
	{
		switch (this.nowMode)
		{
		case DungeonChallengeMenu.Mode.ToUsually:
		{
			// Moves modeChangeParam from 1 down to 0 over ViewModeChangeTime. At 60 fps each step
			// is about 0.0167 / 0.2 = 0.083, so the transition takes about 12 frames.
			this.modeChangeParam -= Time.deltaTime / ViewModeChangeTime;
			if (this.modeChangeParam <= 0f)
			{
				this.modeChangeParam = 0f;
				this.viewModeButton.gameObject.SetActive(true);
				this.changeButton.SetActive(true);
				// The arrows come back only when paging is possible; pageMax is 0 when there is a
				// single page.
				if (this.pageMax != 0)
				{
					this.rightArrow.SetActive(true);
					this.leftArrow.SetActive(true);
				}
				this.nowMode = DungeonChallengeMenu.Mode.Usually;
			}
			// Eases the linear parameter through MoveFunc. For example, a parameter of 0.25 gives
			// 0.25 × 0.25 × (3 − 0.5) = 0.156, so the pose changes slowly near both ends.
			float blend = this.MoveFunc(0f, 1f, this.modeChangeParam);
			Vector3 localPosition = this.AdjustNormalPos * (1f - blend) + this.AdjustViewPos * blend;
			Vector3 localScale = this.AdjustNormalScale * (1f - blend) + this.AdjustViewScale * blend;
			this.charaStatusContents[this.nowActorIndex].ModelAdjuster.localPosition = localPosition;
			this.charaStatusContents[this.nowActorIndex].ModelAdjuster.localScale = localScale;
			// Turns the model from the rotation captured in OnClickStatusModeButton back to its
			// 180° Y facing as the parameter falls from 1 to 0.
			this.actorArray[this.nowActorIndex].MyTransform.localRotation = Quaternion.Slerp(this.modelRotStart, Quaternion.Euler(0f, 180f, 0f), 1f - this.modeChangeParam);
			// The background fade follows the linear parameter, not the eased blend.
			this.viewModeBG.alpha = this.modeChangeParam;
			break;
		}
		case DungeonChallengeMenu.Mode.Usually:
			// Page swiping and page animation run only in status mode, so a drag started in view
			// mode never moves the panel.
			this.PageChange();
			break;
		case DungeonChallengeMenu.Mode.ToView:
		{
			// The mirror of the ToUsually branch, counting up to 1. It does not touch the model
			// rotation; the user rotates the model afterward in View mode.
			this.modeChangeParam += Time.deltaTime / ViewModeChangeTime;
			if (this.modeChangeParam >= 1f)
			{
				this.modeChangeParam = 1f;
				// Only the status button is restored here, because OnClickViewModeButton hid the
				// view and change buttons.
				this.statusModeButton.gameObject.SetActive(true);
				if (this.pageMax != 0)
				{
					this.rightArrow.SetActive(false);
					this.leftArrow.SetActive(false);
				}
				this.nowMode = DungeonChallengeMenu.Mode.View;
			}
			float blend = this.MoveFunc(0f, 1f, this.modeChangeParam);
			Vector3 localPosition = this.AdjustNormalPos * (1f - blend) + this.AdjustViewPos * blend;
			Vector3 localScale = this.AdjustNormalScale * (1f - blend) + this.AdjustViewScale * blend;
			this.charaStatusContents[this.nowActorIndex].ModelAdjuster.localPosition = localPosition;
			this.charaStatusContents[this.nowActorIndex].ModelAdjuster.localScale = localScale;
			this.viewModeBG.alpha = this.modeChangeParam;
			break;
		}
		case DungeonChallengeMenu.Mode.View:
			this.ModelRotation();
			break;
		}
		// startLoad is raised by startQuest and handled in two phases. First, once SoundManager is
		// not copying, it requests the selected character's voice data. Then, once LoadEnd reports
		// true, both flags are cleared before startQuestNext, so the next step runs exactly once.
		if (this.startLoad)
		{
			// Takes the character on the current page each frame; its id is both the voice that
			// gets loaded and the one passed on to startQuestNext.
			UserCharacterParam userCharacterParam = this.charaParam[this.nowPage];
			if (!this.startLoadWait)
			{
				if (!SoundManager.CopyNowLoading)
				{
					SoundManager.voiceDataSet = string.Empty;
					SoundManager.setStartSelectChar(userCharacterParam.character_id);
					this.startLoadWait = true;
				}
			}
			else if (SoundManager.LoadEnd())
			{
				this.startLoad = false;
				this.startLoadWait = false;
				this.startQuestNext(userCharacterParam.character_id);
			}
		}
	}

	/// <summary>
	/// Releases the genie textures that UpdateCharacter loaded for the icons.
	/// </summary>
	protected override void OnDestroy()
	{
		Debug.Log("Destroy *** ");
		base.OnDestroy();
		GenieTextureManager.UnLoadAsset();
	}

	/// <summary>
	/// Each server request is awaited in turn, so quests and characters are stored before
	/// CreateAllPlayer reads them. The menu is reported open only after every model's parts change
	/// has finished.
	/// </summary>
	public override IEnumerator OnOpenUI()
	{
		base.OnOpenUI();
		GenieTextureManager.UnLoadAsset();
		RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
		this.Initialized = true;
		this.isStartDungeon = false;
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetCharacters(ModelManager.UserDataModel.uParam.id, ModelManager.UserDataModel.uParam.token, delegate(GetCharactersResponseParam res)
		{
			ModelManager.UserDataModel.uParam.characters = res.characters;
		}));
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetQuests(delegate(GetQuestsResponseParam res)
		{
			// Keyed by quest_id; a duplicate id in the response keeps the later entry.
			this.quests = new Dictionary<int, UserQuestParam>();
			foreach (UserQuestParam userQuestParam in res.quests)
			{
				this.quests[userQuestParam.quest_id] = userQuestParam;
			}
		}));
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetMaterials(ModelManager.UserDataModel.uParam.id, ModelManager.UserDataModel.uParam.token, delegate(MaterialPageParam res)
		{
			this.haveMaterialParams = res.materials;
		}));
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetMaps(delegate(GetMapsResponseParam res)
		{
			this.haveMapParams = res.map_info;
		}));
		// The menu-player actor resources must finish loading before CreateAllPlayer creates the
		// per-page actors.
		ActorManager.LoadActor(ActorName.MENU_PLAYER);
		while (ActorManager.IsLoading())
		{
			yield return null;
		}
		this.CreateAllPlayer();
		Debug.Log("DungeonChallange OpenUI **** ");
		for (int i = 0; i < this.charaParam.Length; i++)
		{
			this.charaStatusContents[i].SetCharacterParam(this.charaParam[i]);
		}
		// Lays out the pages using the current nowActorIndex; ChangeCharacterPage then picks the
		// starting page and lays them out again through UpdateCharacter.
		this.SetCharacter();
		this.SetUseItemNum();
		this.CreateNormalMaterial();
		this.ChangeCharacterPage();
		this.SetRareMaterialIcon();
		// The buff-item selection is static, so it is emptied on each open to keep choices from a
		// previous visit out of getItemID.
		DungeonChallengeMenu.useItemIDList.Clear();
		// Blocks the open coroutine until every created actor has finished building its body
		// parts.
		for (int j = 0; j < this.actorArray.Length; j++)
		{
			if (this.actorArray[j] != null && this.actorArray[j].PartsChange != null)
			{
				while (this.actorArray[j].PartsChange.IsChanging())
				{
					yield return null;
				}
			}
		}
		yield break;
	}

	public void SetPrevData()
	{
		UIManager.NextScene("QuestTopMenu", true, false, null);
	}

	/// <summary>
	/// Destroys the single player actor, if one exists; the per-page actors are not touched here.
	/// </summary>
	public override IEnumerator OnCloseUI()
	{
		base.OnCloseUI();
		this.FinalizeMenu();
		this.Initialized = false;
		yield break;
	}

	/// <summary>
	/// Builds 20-slot arrays, but only slot 0 is filled, with the EXP_TURBO item. The item
	/// dictionary must contain EXP_TURBO, because its indexer throws when the key is missing.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		this._DungeonBuffItem.SetActive(false);
		this.itemCount = new int[20];
		this.buffObj = new GameObject[20];
		this.buffObjText = new GameObject[20];
		this.buffObjSet = new GameObject[20];
		this.expBool = new bool[20];
		this.itemID = new int[20];
		Dictionary<UserItemType, UserItemParam> itemDic = ModelManager.UserDataModel.itemDic;
		this.itemCount[0] = itemDic[UserItemType.EXP_TURBO].number;
		this.itemID[0] = itemDic[UserItemType.EXP_TURBO].id;
		// Children are read by fixed position: children 3 and 4 of the first buff entry, and child
		// 0 of the set object. The prefab hierarchy must keep that order.
		GameObject buffItem = this._DungeonBuffItem.transform.GetChild(0).gameObject;
		this.buffObj[0] = buffItem.transform.GetChild(3).gameObject;
		this.buffObj[0].SetActive(false);
		this.buffObjText[0] = buffItem.transform.GetChild(4).gameObject;
		// Concatenating with an empty string turns the count into its decimal text, for example 3
		// becomes "3".
		this.buffObjText[0].GetComponent<UILabel>().text = string.Empty + this.itemCount[0];
		this.buffObjSet[0] = this._DungeonBuffItemSet.transform.GetChild(0).gameObject;
		this.buffObjSet[0].SetActive(false);
		// The genie icons stay hidden until UpdateCharacter shows those for the current
		// character's filled slots.
		for (int i = 0; i < this.genieIcon.Length; i++)
		{
			this.genieIcon[i].SetActive(false);
		}
	}

	/// <summary>
	/// Acts only when asset bundle loading has finished and loadisRuning is set. It then hides the
	/// mask, loads the game data model and creates the single player model, clearing the flag so
	/// this runs once.
	/// </summary>
	private void Init()
	{
		if (!AssetBundleManager.NowLoading && this.loadisRuning)
		{
			UIManager.ConnectingMask(false);
			ModelManager.Instance.gameDataModel.LoadGameDataModel();
			this.CreatePlayer(this.nowActorName);
			this.Initialized = true;
			this.loadisRuning = false;
		}
	}

	/// <summary>
	/// Stores the given ids as-is as the character limit used by CreateAllPlayer.
	/// </summary>
	public static void GetPrevData(int[] useChara)
	{
		DungeonChallengeMenu.useCharacter = useChara;
	}

	/// <summary>
	/// Uses the quest's character_limit, or an empty array, which CreateAllPlayer treats as "all
	/// owned characters".
	/// </summary>
	public static void SetUseCharacter(int quest_id)
	{
		MstQuest mstQuest = ModelManager.MasterDataModel.GetMstQuest(quest_id);
		if (mstQuest != null && mstQuest.character_limit != null)
		{
			DungeonChallengeMenu.useCharacter = mstQuest.character_limit;
		}
		else
		{
			DungeonChallengeMenu.useCharacter = new int[0];
		}
	}

	/// <summary>
	/// The log runs before the assignments, so it prints the previous dungeon, quest and room. This
	/// also resets useCharacter, so any character limit must be set after InitMenu.
	/// </summary>
	public static void InitMenu(int id, int floor, string room = "")
	{
		Debug.Log("DungeonChallange Init **** " + DungeonChallengeMenu.DungeonID + " *** " + DungeonChallengeMenu.QuestID + " *** " + DungeonChallengeMenu.Room);
		DungeonChallengeMenu.DungeonID = id;
		DungeonChallengeMenu.QuestID = floor;
		DungeonChallengeMenu.Room = room;
		DungeonChallengeMenu.useCharacter = new int[0];
	}

	/// <summary>
	/// Decides which characters get a page. When the quest is cleared or no limit is set, every
	/// owned character gets one; otherwise only the limited ids the user owns, in limit order. For
	/// example, limit [3,1,7] with owned ids {1,2,3} gives two pages, for 3 and then 1. It then
	/// builds one status content, one PartyActor entry and one model per page.
	/// </summary>
	private void CreateAllPlayer()
	{
		bool cleared = false;
		UserQuestParam userQuestParam = null;
		// The clear flag is looked up with DungeonID, not QuestID.
		if (this.quests.TryGetValue(DungeonChallengeMenu.DungeonID, out userQuestParam))
		{
			cleared = userQuestParam.clear_flag;
		}
		Debug.Log("ClearFlag ******* " + cleared);
		if (cleared || DungeonChallengeMenu.useCharacter.Length == 0)
		{
			// The arrays are sized by the owned-character count, and charaParam is copied index by
			// index, so page i is characters[i].
			this.charaStatusContents = new DungeonCharaStatusContent[UserDataModel.Instance.uParam.characters.Length];
			this.charaParam = new UserCharacterParam[UserDataModel.Instance.uParam.characters.Length];
			this.actorArray = new ActorMenuPlayer[UserDataModel.Instance.uParam.characters.Length];
			this.PartyActor = new ActorName[this.actorArray.Length];
			for (int i = 0; i < ModelManager.UserDataModel.uParam.characters.Length; i++)
			{
				this.charaParam[i] = ModelManager.UserDataModel.uParam.characters[i];
			}
		}
		else
		{
			// A limited id the user does not own gets no page.
			int[] ownedCharacter = Array.FindAll(DungeonChallengeMenu.useCharacter, id => Array.Exists(UserDataModel.Instance.uParam.characters, c => c.character_id == id));
			this.charaParam = new UserCharacterParam[ownedCharacter.Length];
			this.charaStatusContents = new DungeonCharaStatusContent[ownedCharacter.Length];
			this.actorArray = new ActorMenuPlayer[ownedCharacter.Length];
			this.PartyActor = new ActorName[this.actorArray.Length];
			Debug.Log("UseCharacterLength ******** " + ModelManager.UserDataModel.uParam.characters.Length);
			// If the user's list held the same id twice, the later match wins for that page.
			for (int j = 0; j < ownedCharacter.Length; j++)
			{
				for (int k = 0; k < ModelManager.UserDataModel.uParam.characters.Length; k++)
				{
					if (ownedCharacter[j] == ModelManager.UserDataModel.uParam.characters[k].character_id)
					{
						this.charaParam[j] = UserDataModel.Instance.uParam.characters[k];
					}
				}
			}
		}
		for (int l = 0; l < this.charaParam.Length; l++)
		{
			// When useCharacter is empty the first branch ran, so characters[l] and charaParam[l]
			// are the same entry; both paths yield the same id.
			if (DungeonChallengeMenu.useCharacter.Length == 0)
			{
				this.PartyActor[l] = (ActorName)UserDataModel.Instance.uParam.characters[l].character_id;
			}
			else
			{
				this.PartyActor[l] = (ActorName)this.charaParam[l].character_id;
			}
			// Page 0 reuses the serialized template itself. The other pages are clones placed
			// under StatusContentsParent, with their local position and scale reset after
			// reparenting.
			if (l == 0)
			{
				this.charaStatusContents[l] = this.CharaStatusContent.GetComponent<DungeonCharaStatusContent>();
			}
			else
			{
				GameObject statusContent = UnityEngine.Object.Instantiate(this.CharaStatusContent);
				statusContent.transform.parent = this.StatusContentsParent;
				statusContent.transform.localPosition = Vector3.zero;
				statusContent.transform.localScale = Vector3.one;
				this.charaStatusContents[l] = statusContent.GetComponent<DungeonCharaStatusContent>();
			}
			if (DungeonChallengeMenu.useCharacter.Length == 0)
			{
				// Each model is parented to its page's ModelAdjuster and faces 180° about Y, the
				// rotation that ToUsually returns to.
				this.actorArray[l] = ActorManager.CreateActorForMenu((ActorName)UserDataModel.Instance.uParam.characters[l].character_id, this.charaStatusContents[l].ModelAdjuster, Vector3.zero, Quaternion.Euler(0f, 180f, 0f));
			}
			else
			{
				this.actorArray[l] = ActorManager.CreateActorForMenu((ActorName)this.charaParam[l].character_id, this.charaStatusContents[l].ModelAdjuster, Vector3.zero, Quaternion.Euler(0f, 180f, 0f));
			}
			this.actorArray[l].MyGameObject.layer = 9;
			if (this.actorArray[l] != null)
			{
				if (DungeonChallengeMenu.useCharacter.Length == 0)
				{
					this.actorArray[l].PartsChange.CreateBody((ActorName)UserDataModel.Instance.uParam.characters[l].character_id, true);
				}
				else
				{
					this.actorArray[l].PartsChange.CreateBody((ActorName)this.charaParam[l].character_id, true);
				}
			}
		}
	}

	/// <summary>
	/// Looks up the dungeon by QuestID and turns on one icon per normal drop, in master order. The
	/// drop count must not exceed _MaterialIcon.Length, or the icon index runs past the array.
	/// </summary>
	private void CreateNormalMaterial()
	{
		MstDungeon mstDungeon = ModelManager.MasterDataModel.GetMstDungeon(DungeonChallengeMenu.QuestID);
		int iconIndex = 0;
		foreach (MstDungeonDropItem mstDungeonDropItem in mstDungeon.normal_drops)
		{
			MstMaterial mstMaterial = ModelManager.MasterDataModel.GetMstMaterial(mstDungeonDropItem.id);
			this._MaterialIcon[iconIndex].gameObject.SetActive(true);
			this._MaterialIcon[iconIndex].setIcon((MaterialType)mstMaterial.type, mstMaterial.rarity);
			iconIndex++;
		}
	}

	/// <summary>
	/// Places the status pages horizontally. The current page sits at 0, its wrap-around neighbours
	/// at ±1024, and all others at 4096. With 4 pages and index 0, page 3 goes to −1024, page 1 to
	/// +1024 and page 2 to 4096. With 2 pages both neighbours are index 1, and the left check wins.
	/// </summary>
	private void SetCharacter()
	{
		int leftIndex = this.nowActorIndex - 1;
		if (leftIndex < 0)
		{
			leftIndex = this.actorArray.Length - 1;
		}
		int rightIndex = this.nowActorIndex + 1;
		if (rightIndex >= this.actorArray.Length)
		{
			rightIndex = 0;
		}
		for (int i = 0; i < this.charaStatusContents.Length; i++)
		{
			if (i == this.nowActorIndex)
			{
				this.charaStatusContents[i].transform.localPosition = Vector3.zero;
			}
			else if (i == leftIndex)
			{
				this.charaStatusContents[i].transform.localPosition = new Vector3(-1024f, 0f, 0f);
			}
			else if (i == rightIndex)
			{
				this.charaStatusContents[i].transform.localPosition = new Vector3(1024f, 0f, 0f);
			}
			else
			{
				this.charaStatusContents[i].transform.localPosition = new Vector3(4096f, 0f, 0f);
			}
		}
	}

	/// <summary>
	/// Skipped entirely while DungeonID is −1. At most three rare drops are shown; any beyond the
	/// third are not displayed here.
	/// </summary>
	private void SetRareMaterialIcon()
	{
		Debug.Log("DungeonID ********* " + DungeonChallengeMenu.DungeonID);
		if (DungeonChallengeMenu.DungeonID != -1)
		{
			MstDungeon mstDungeon = ModelManager.MasterDataModel.GetMstDungeon(DungeonChallengeMenu.DungeonID);
			// With no rare drops, the button is disabled and its collider switched off so it
			// cannot be tapped, and the no-rare text replaces the icons.
			if (mstDungeon.rare_drops.Length == 0)
			{
				this.rareItemButton.state = UIButtonColor.State.Disabled;
				this.rareItemButton.collider.enabled = false;
				this.notRareText.SetActive(true);
				for (int i = 0; i < 3; i++)
				{
					this.rareMaterialIconsForMap[i].gameObject.SetActive(false);
					this.rareMaterialIconsForMaterial[i].gameObject.SetActive(false);
				}
			}
			for (int j = 0; j < 3; j++)
			{
				if (j < mstDungeon.rare_drops.Length)
				{
					// Set again on each present drop, so the button ends up enabled whenever at
					// least one rare drop exists.
					this.rareItemButton.state = UIButtonColor.State.Normal;
					this.rareItemButton.collider.enabled = true;
					this.notRareText.SetActive(false);
					// Each slot shows either the material icon or the map icon, never both. A drop
					// of any other type leaves that slot's icons as they already were.
					if (mstDungeon.rare_drops[j].type == PresentType.MATERIAL)
					{
						MstMaterial mstMaterial = ModelManager.MasterDataModel.GetMstMaterial(mstDungeon.rare_drops[j].id);
						this.rareMaterialIconsForMaterial[j].gameObject.SetActive(true);
						this.rareMaterialIconsForMap[j].gameObject.SetActive(false);
						this.rareMaterialIconsForMaterial[j].setIcon((MaterialType)mstMaterial.type, mstMaterial.rarity);
					}
					else if (mstDungeon.rare_drops[j].type == PresentType.MAP)
					{
						MstMap mstMap = ModelManager.MasterDataModel.GetMstMap(mstDungeon.rare_drops[j].id);
						// A map's icon comes from its genre's quest_genre, not from the map id.
						MstMapGenre mstMapGenre = ModelManager.MasterDataModel.GetMstMapGenre(mstMap.map_genre);
						this.rareMaterialIconsForMaterial[j].gameObject.SetActive(false);
						this.rareMaterialIconsForMap[j].gameObject.SetActive(true);
						this.SetMapIcon((int)mstMapGenre.quest_genre, this.rareMaterialIconsForMap[j]);
					}
				}
				else
				{
					this.rareMaterialIconsForMap[j].gameObject.SetActive(false);
					this.rareMaterialIconsForMaterial[j].gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Builds the map sprite name from the genre. Genres 2 to 7 get their own two-digit suffix,
	/// genres 0, 1 and 8 to 15 use "01", and any other value leaves the bare prefix. For example, 4
	/// gives "quest_icon_map04".
	/// </summary>
	private void SetMapIcon(int id, UISprite mapIcon)
	{
		string str = "quest_icon_map";
		Debug.Log("QuestGenre ******** " + id + " *** " + (QuestGenre)id);
		switch (id)
		{
		case 0:
			str += "01";
			break;
		case 1:
			str += "01";
			break;
		case 2:
			str += "02";
			break;
		case 3:
			str += "03";
			break;
		case 4:
			str += "04";
			break;
		case 5:
			str += "05";
			break;
		case 6:
			str += "06";
			break;
		case 7:
			str += "07";
			break;
		case 8:
			str += "01";
			break;
		case 9:
			str += "01";
			break;
		case 10:
			str += "01";
			break;
		case 11:
			str += "01";
			break;
		case 12:
			str += "01";
			break;
		case 13:
			str += "01";
			break;
		case 14:
			str += "01";
			break;
		case 15:
			str += "01";
			break;
		}
		mapIcon.spriteName = str;
	}

	private void FinalizeMenu()
	{
		this.DestroyPlayer();
	}

	/// <summary>
	/// Unity's bool conversion is false for a destroyed object, so a second call after the actor is
	/// gone does nothing.
	/// </summary>
	private void DestroyPlayer()
	{
		if (this.playerActor)
		{
			UnityEngine.Object.Destroy(this.playerActor.gameObject);
		}
	}

	/// <summary>
	/// Replaces the single player model under Menu3DWorld. The name label is read from nowActorName
	/// rather than _actor, so callers set nowActorName first.
	/// </summary>
	private void CreatePlayer(ActorName _actor)
	{
		this.DestroyPlayer();
		this.playerActor = ActorManager.CreateActorForMenu(_actor, this.Menu3DWorld.transform, Vector3.zero, Quaternion.Euler(0f, -180f, 0f));
		this._CharaNameLabel.text = this.PlayerActorName[(int)this.nowActorName - 1];
		if (this.playerActor.PartsChange)
		{
			this.playerActor.PartsChange.CreateBody(_actor, true);
		}
		this.playerActor.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		this.playerActor.transform.localPosition = new Vector3(0.28f, 0f, -0.06f);
		this.playerActor.gameObject.layer = 11;
	}

	/// <summary>
	/// Gives each use-item button its position in the array as its data index.
	/// </summary>
	private void SetUseItemNum()
	{
		for (int i = 0; i < this.useItemButtons.Length; i++)
		{
			this.useItemButtons[i].GetComponent<DungeonChallangeItemButton>().SetButtonData(i);
		}
	}

	/// <summary>
	/// Starts the given dungeon directly. On low stamina it offers a 10-stone heal, and if accepted
	/// with enough stones, heals and then starts. Unlike startQuest, it goes straight to GameMain
	/// without the select voice or fade.
	/// </summary>
	private void StartQuest(int _questID)
	{
		MstDungeon mstDungeon = ModelManager.MasterDataModel.GetMstDungeon(_questID);
		bool cleared = false;
		UserQuestParam userQuestParam = null;
		if (this.quests.TryGetValue(DungeonChallengeMenu.DungeonID, out userQuestParam))
		{
			cleared = userQuestParam.clear_flag;
		}
		// stamina − need < 0 means the stamina is below the cost; for example, 8 − 10 = −2 opens
		// the heal prompt.
		if (ModelManager.UserDataModel.stamina - mstDungeon.need_stamina < 0)
		{
			UIManager.LoadOverlay("PopUpSelectMenu", "Overlay", delegate(GameObject obj)
			{
				obj.GetComponent<PopUpSelectMenu>().setPopMenu_simple(delegate(PopUpSelectMenu.EPopUpEnum answer)
				{
					if (answer == PopUpSelectMenu.EPopUpEnum.YES)
					{
						SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false);
						// The stone count is read when the answer arrives, not when the popup
						// opened.
						if (ModelManager.UserDataModel.uParam.magic_stone >= 10)
						{
							this.healRequest(delegate
							{
								UIManager.NextScene("GameMain", true, false, null);
								GameManager.Initialize(_questID, this.nowActorName, cleared || !this.IsSingleOnly, DungeonChallengeMenu.Room);
							});
						}
						else
						{
							UIManager.LoadOverlay("PopUpSelectMenu", "Overlay", delegate(GameObject objs)
							{
								objs.GetComponent<PopUpSelectMenu>().setPopMenu_NotEnoughStone();
							}, false);
						}
					}
					else
					{
						// Declining only lifts the tap barrier; nothing else is reset.
						Debug.Log("Kita **************** ");
						this.tapBarrier.SetActive(false);
					}
				}, "スタミナが足りません。\n魔光石10個で回復しますか？", "はい", "いいえ");
			}, false);
			return;
		}
		UIManager.NextScene("GameMain", true, false, null);
		GameManager.Initialize(_questID, this.nowActorName, cleared || !this.IsSingleOnly, DungeonChallengeMenu.Room);
		Debug.Log("ROOM:" + DungeonChallengeMenu.Room);
	}

	/// <summary>
	/// Returns a copy of the static selection as a new array, so callers cannot change the list
	/// through it.
	/// </summary>
	public static int[] getItemID()
	{
		return DungeonChallengeMenu.useItemIDList.ToArray();
	}

	public void OnClickRareItemButton()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false);
		UIManager.LoadOverlay("RareItemPopUpMenu", "Overlay", this.RareItemButtonCallback, false);
	}

	/// <summary>
	/// Passes the dungeon and the materials and maps fetched in OnOpenUI, so it must run after
	/// OnOpenUI has finished.
	/// </summary>
	private void RareItemButtonCallback(GameObject obj)
	{
		obj.GetComponent<RareItemPopUpMenu>().SetRareItemData(DungeonChallengeMenu.DungeonID, this.haveMaterialParams, this.haveMapParams);
	}

	/// <summary>
	/// Accepted only in status mode. Setting ToView with the parameter at 0 lets Update animate
	/// toward the view pose.
	/// </summary>
	public void OnClickViewModeButton()
	{
		if (this.nowMode == DungeonChallengeMenu.Mode.Usually)
		{
			this.viewModeButton.gameObject.SetActive(false);
			this.changeButton.SetActive(false);
			SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false);
			this.nowMode = DungeonChallengeMenu.Mode.ToView;
			this.modeChangeParam = 0f;
		}
	}

	public void OnClickStatusModeButton()
	{
		if (this.nowMode == DungeonChallengeMenu.Mode.View)
		{
			SoundManager.PlaySEWithSeNo(SeNo.Cancel, 0f, 1f, false);
			// Captures the rotation the user left the model at, so ToUsually can slerp from it
			// back to facing front.
			this.modelRotStart = this.actorArray[this.nowActorIndex].MyTransform.rotation;
			this.statusModeButton.gameObject.SetActive(false);
			this.nowMode = DungeonChallengeMenu.Mode.ToUsually;
			this.modeChangeParam = 1f;
		}
	}

	/// <summary>
	/// Toggles an id in the static selection: from [] a click on 5 gives [5], and a second click
	/// gives [] again. Both branches amount to the same toggle.
	/// </summary>
	public void OnClickBuffItem(int id)
	{
		if (DungeonChallengeMenu.useItemIDList.Count != 0)
		{
			if (DungeonChallengeMenu.useItemIDList.Contains(id))
			{
				DungeonChallengeMenu.useItemIDList.Remove(id);
			}
			else
			{
				DungeonChallengeMenu.useItemIDList.Add(id);
			}
		}
		else
		{
			DungeonChallengeMenu.useItemIDList.Add(id);
		}
	}

	public void OnClickBackButton()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Cancel, 0f, 1f, false);
		// Removes any overlays still open before leaving for the dungeon menu.
		UIManager.DestroyOverlay("Overlay");
		UIManager.NextScene("DungeonMenu", true, false, null);
	}

	public void OnClickCharacterListButton()
	{
		Debug.LogWarning("Decide:1");
		SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false);
		UIManager.LoadOverlay("CharacterListMenu", "Overlay", this.CharacterListMenuInit, false);
	}

	public void CharacterListMenuInit(GameObject overlay)
	{
		overlay.GetComponent<CharacterListMenu>().InitMenu(base.gameObject, this.PartyActor, this.nowActorName);
	}

	/// <summary>
	/// Starts an animated move toward −1024, which advances selectPage by one when it completes.
	/// Taps during a page change are ignored. Calling PageChange at once applies the first
	/// animation step this frame.
	/// </summary>
	public void OnClickCharaChangeL()
	{
		if (this.pageChanging)
		{
			return;
		}
		this.pageChanging = true;
		this.pageChangeMinus = false;
		this.moveTargetX = -1024f;
		this.moveStartX = this.EquipPanel.transform.localPosition.x;
		this.moveParam = 0f;
		this.PageChange();
	}

	/// <summary>
	/// The mirror of the left button: the move goes to +1024 and steps selectPage back by one.
	/// </summary>
	public void OnClickCharaChangeR()
	{
		if (this.pageChanging)
		{
			return;
		}
		this.pageChanging = true;
		this.pageChangeMinus = true;
		this.moveTargetX = 1024f;
		this.moveStartX = this.EquipPanel.transform.localPosition.x;
		this.moveParam = 0f;
		this.PageChange();
	}

	/// <summary>
	/// Only in status mode. The connecting mask and tap barrier go up before the checks, and every
	/// failing path below takes both down again before showing its popup.
	/// </summary>
	public void OnClickDungeonStartButton()
	{
		if (this.nowMode != DungeonChallengeMenu.Mode.Usually)
		{
			return;
		}
		UIManager.ConnectingMask(true);
		this.tapBarrier.SetActive(true);
		if (this.nowMode == DungeonChallengeMenu.Mode.Usually)
		{
			SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false);
			MstDungeon mstDungeon = ModelManager.MasterDataModel.GetMstDungeon(DungeonChallengeMenu.QuestID);
			// If the cost exceeds even the maximum stamina, the dungeon can never be entered, so
			// the popup shows the required value and the current maximum instead of offering a
			// heal.
			if (mstDungeon.need_stamina > ModelManager.UserDataModel.uParam.max_stamina)
			{
				UIManager.ConnectingMask(false);
				this.tapBarrier.SetActive(false);
				UIManager.LoadOverlay("PopUpMenu", "Overlay", delegate(GameObject obj)
				{
					obj.GetComponent<PopUpMenu>().setTextColor(Color.white);
					obj.GetComponent<PopUpMenu>().setPopMenu(delegate()
					{
					}, "[1e0a00]スタミナの最大値が足りません\n必要なスタミナ: " + mstDungeon.need_stamina + "\n現在のスタミナ: [-][0050aa]" + ModelManager.UserDataModel.uParam.max_stamina + "[-]", "閉じる", true, 350);
				}, false);
				return;
			}
			if (mstDungeon.dresscode_type != 0)
			{
				UserCharacterParam userCharacterParam = this.charaParam[this.nowPage];
				// Empty equipment slots are passed as id 0 to the dress-code check.
				bool dresscodeMet = MenuDataModel.CheckDresscode(mstDungeon.dresscode_type, mstDungeon.dresscode_parameter, (userCharacterParam.head_equip == null) ? 0 : userCharacterParam.head_equip.equip_id, (userCharacterParam.face_equip == null) ? 0 : userCharacterParam.face_equip.equip_id, (userCharacterParam.top_equip == null) ? 0 : userCharacterParam.top_equip.equip_id, (userCharacterParam.bottom_equip == null) ? 0 : userCharacterParam.bottom_equip.equip_id, (userCharacterParam.waist_equip == null) ? 0 : userCharacterParam.waist_equip.equip_id, (userCharacterParam.back_equip == null) ? 0 : userCharacterParam.back_equip.equip_id);
				if (!dresscodeMet)
				{
					UIManager.ConnectingMask(false);
					this.tapBarrier.SetActive(false);
					UIManager.LoadOverlay("PopUpMenu", "Overlay", delegate(GameObject obj)
					{
						obj.GetComponent<PopUpMenu>().setPopMenu(delegate()
						{
						}, "クエストに挑戦する\n条件を満たしていません", "閉じる", true, 350);
					}, false);
					return;
				}
			}
			// Cleared before any connection attempt, so the room name is set only when
			// ConnectTargetRoom reports success.
			GameManager.ConnectiongRoomName = null;
			if (!string.IsNullOrEmpty(DungeonChallengeMenu.Room))
			{
				UIManager.ConnectingMask(true);
				base.StartCoroutine(GameManager.ConnectTargetRoom(DungeonChallengeMenu.Room, delegate
				{
					GameManager.ConnectiongRoomName = DungeonChallengeMenu.Room;
					// On success the stamina check runs inside the connection callback; on failure
					// the popup appears and the quest is not started.
					this.checkStamina(mstDungeon);
				}, delegate
				{
					UIManager.ConnectingMask(false);
					this.tapBarrier.SetActive(false);
					UIManager.LoadOverlay("PopUpMenu", "Overlay", delegate(GameObject obj)
					{
						obj.GetComponent<PopUpMenu>().setPopMenu(delegate()
						{
						}, "乱入できませんでした", "閉じる", true, 350);
					}, false);
				}));
			}
			else
			{
				this.checkStamina(mstDungeon);
			}
		}
	}

	/// <summary>
	/// Lowers the tap barrier first. On enough stamina the connecting mask raised by the start
	/// button is left on while startQuest hands off to the voice load.
	/// </summary>
	private void checkStamina(MstDungeon mst_dungeon)
	{
		this.tapBarrier.SetActive(false);
		if (ModelManager.UserDataModel.stamina - mst_dungeon.need_stamina < 0)
		{
			UIManager.ConnectingMask(false);
			// The stone count is captured when the popup opens; with 25 stones the popup shows 25
			// and 15.
			int myStone = ModelManager.UserDataModel.uParam.magic_stone;
			UIManager.LoadOverlay("PopUpSelectMenu", "Overlay", delegate(GameObject obj)
			{
				obj.GetComponent<PopUpSelectMenu>().setPopMenu_useStone(delegate(PopUpSelectMenu.EPopUpEnum answer)
				{
					if (answer == PopUpSelectMenu.EPopUpEnum.YES)
					{
						SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false);
						if (ModelManager.UserDataModel.uParam.magic_stone >= 10)
						{
							this.healRequest(delegate
							{
								UIManager.ConnectingMask(true);
								this.startQuest();
							});
						}
						else
						{
							UIManager.LoadOverlay("PopUpSelectMenu", "Overlay", delegate(GameObject objs)
							{
								objs.GetComponent<PopUpSelectMenu>().setPopMenu_NotEnoughStone();
							}, false);
							// Each path that abandons the start clears the room name that a
							// successful connection may have set.
							GameManager.ConnectiongRoomName = null;
						}
					}
					else
					{
						this.tapBarrier.SetActive(false);
						GameManager.ConnectiongRoomName = null;
					}
				}, "スタミナが足りません。\n魔光石10個で回復しますか？", myStone, myStone - 10);
			}, false);
		}
		else
		{
			this.startQuest();
		}
	}

	/// <summary>
	/// isStartDungeon makes only the first call per menu opening count; OnOpenUI resets it to
	/// false.
	/// </summary>
	private void startQuest()
	{
		if (this.isStartDungeon)
		{
			return;
		}
		this.isStartDungeon = true;
		this.startLoad = true;
	}

	/// <summary>
	/// Plays the select voice first; coroutine_QuestStart then waits for that voice before changing
	/// scenes.
	/// </summary>
	private void startQuestNext(int characterId)
	{
		this.PlaySelectVoice(characterId);
		base.StartCoroutine(this.coroutine_QuestStart());
	}

	/// <summary>
	/// Ids 1 to 6 each map to a voice name; any other id leaves the name empty. Voice channel 0 is
	/// stopped first so the new line is not cut short by an old one.
	/// </summary>
	private void PlaySelectVoice(int id)
	{
		string voiceName = string.Empty;
		switch (id)
		{
		case 1:
			voiceName = "lilySelect";
			break;
		case 2:
			voiceName = "dasenSelect";
			break;
		case 3:
			voiceName = "ranatSelect";
			break;
		case 4:
			voiceName = "singSelect";
			break;
		case 5:
			voiceName = "noelSelect";
			break;
		case 6:
			voiceName = "alberSelect";
			break;
		}
		float charaVoiceVolume = SoundManager.GetCharaVoiceVolume(id);
		SoundManager.VoiceStopLocal(0);
		SoundManager.PlayVoiceRand(voiceName, id, -1, VOICEChannel.VoiceCategory.ATTACK_START, charaVoiceVolume);
	}

	/// <summary>
	/// Waits for the voice on channel 0 to end, records the chosen character, fades the screen out,
	/// then switches to GameMain with this menu's quest, character and room, and tears down the
	/// overlays and player model.
	/// </summary>
	private IEnumerator coroutine_QuestStart()
	{
		while (SoundManager.GetVoiceIsPlay(0))
		{
			yield return null;
		}
		bool cleared = false;
		UserQuestParam quest = null;
		if (this.quests.TryGetValue(DungeonChallengeMenu.DungeonID, out quest))
		{
			cleared = quest.clear_flag;
		}
		// The bounds check keeps an out-of-range page from writing the chosen character.
		if (this.nowPage < this.charaParam.Length)
		{
			// Stored in the user data so ChangeCharacterPage opens on this character the next time
			// the menu is shown.
			ModelManager.UserDataModel.uParam.character_id = this.charaParam[this.nowPage].character_id;
		}
		UISystemChangeMask.MaskOnStart();
		while (!UISystemChangeMask.IsFadeEnd)
		{
			yield return null;
		}
		UIManager.NextScene("GameMain", true, false, null);
		// The third argument is false only for a type-1, single_only quest that is not yet
		// cleared; any other case passes true.
		GameManager.Initialize(DungeonChallengeMenu.QuestID, this.nowActorName, cleared || !this.IsSingleOnly, DungeonChallengeMenu.Room);
		UIManager.DestroyOverlay("Overlay");
		this.FinalizeMenu();
		yield break;
	}

	public void OnClickMaterialIcon(GameObject obj)
	{
	}

	/// <summary>
	/// Each long press opens the genie details overlay for its slot; the callback hands over this
	/// menu and that slot's genie.
	/// </summary>
	public void LongPressGenieLeft(GameObject obj)
	{
		SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f, false);
		UIManager.LoadOverlay("GenieDetailsMenu", "Overlay", this.SetGenieLeftData, false);
	}

	public void LongPressGenieCenter(GameObject obj)
	{
		SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f, false);
		UIManager.LoadOverlay("GenieDetailsMenu", "Overlay", this.SetGenieCenterData, false);
	}

	public void LongPressGenieRight(GameObject obj)
	{
		SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f, false);
		UIManager.LoadOverlay("GenieDetailsMenu", "Overlay", this.SetGenieRightData, false);
	}

	private void SetGenieLeftData(GameObject obj)
	{
		obj.GetComponent<GenieDetailsMenu>().GetDungeonObject(base.gameObject);
		// nowGenie1 to 3 are set by UpdateCharacter and are null for empty slots.
		obj.GetComponent<GenieDetailsMenu>().GetGenieDataForMajinParam(this.nowGenie1);
	}

	private void SetGenieCenterData(GameObject obj)
	{
		obj.GetComponent<GenieDetailsMenu>().GetDungeonObject(base.gameObject);
		obj.GetComponent<GenieDetailsMenu>().GetGenieDataForMajinParam(this.nowGenie2);
	}

	private void SetGenieRightData(GameObject obj)
	{
		obj.GetComponent<GenieDetailsMenu>().GetDungeonObject(base.gameObject);
		obj.GetComponent<GenieDetailsMenu>().GetGenieDataForMajinParam(this.nowGenie3);
	}

	public void DungeonChallengeMenuInit(GameObject popup)
	{
		// Reads the first MaterialItemList entry, so the list must hold at least one item when
		// this popup opens.
		popup.GetComponent<PopUpMenu>().setPopMenu(this.MaterialItemList[0].Name, this.MaterialItemList[0].Exception, true, 350);
	}

	/// <summary>
	/// Jumps straight to the chosen character without the slide animation. An actor missing from
	/// PartyActor falls back to index 0, and NONE is ignored.
	/// </summary>
	public void OnClickCharacterListMenu(ActorName _actor)
	{
		if (_actor != ActorName.NONE)
		{
			int index = 0;
			for (int i = 0; i < this.PartyActor.Length; i++)
			{
				if (this.PartyActor[i] == _actor)
				{
					index = i;
					break;
				}
			}
			this.nowActorName = this.PartyActor[index];
			this.nowActorIndex = index;
			this.CreatePlayer(this.nowActorName);
			this.selectPage = this.nowActorIndex;
			this.nowPage = this.selectPage;
			this.UpdateCharacter();
		}
	}

	public void OnPressEquipPanel()
	{
		// This checks the total number of owned characters, not the number of pages.
		if (this.pageChanging || ModelManager.UserDataModel.uParam.characters.Length == 1)
		{
			return;
		}
		this.onPressEquip = true;
	}

	public void OnReleaseEquipPanel()
	{
		this.onPressEquip = false;
	}

	public void OnPressModel()
	{
		this.onModelPress = true;
		// The start point for ModelRotation, which then measures drag from frame to frame.
		this.mousePos = Input.mousePosition;
	}

	public void OnReleaseModel()
	{
		this.onModelPress = false;
	}

	/// <summary>
	/// UpdateCharacter hides the genie icons again and shows only those for the new page.
	/// </summary>
	private void ChangePage()
	{
		for (int i = 0; i < this.genieIcon.Length; i++)
		{
			this.genieIcon[i].SetActive(false);
		}
		this.UpdateCharacter();
	}

	/// <summary>
	/// Opens on the page of the last-played character, or page 0 when there is none or it has no
	/// page. pageMax is 0 for a single page, otherwise the page count, so it is never 1. With 0,
	/// the scroll collider and arrows are hidden.
	/// </summary>
	private void ChangeCharacterPage()
	{
		if (ModelManager.UserDataModel.uParam.character_id != 0)
		{
			int page = 0;
			for (int i = 0; i < this.charaParam.Length; i++)
			{
				if (this.charaParam[i].character_id == ModelManager.UserDataModel.uParam.character_id)
				{
					page = i;
					break;
				}
			}
			this.selectPage = page;
		}
		else
		{
			this.selectPage = 0;
		}
		this.nowPage = this.selectPage;
		if (this.charaParam.Length == 1)
		{
			this.pageMax = 0;
		}
		else
		{
			this.pageMax = this.charaParam.Length;
		}
		if (this.pageMax == 0)
		{
			this.scrollCollider.SetActive(false);
			this.arrowObject.SetActive(false);
		}
		else
		{
			this.scrollCollider.SetActive(true);
			this.arrowObject.SetActive(true);
		}
		this.UpdateCharacter();
	}

	/// <summary>
	/// Refreshes the labels and genie icons for nowPage and syncs nowActorIndex and nowActorName to
	/// that page.
	/// </summary>
	private void UpdateCharacter()
	{
		Transform iconTransform = null;
		GenieTextureSetting genieTextureSetting = null;
		Debug.Log("NowPage ****** " + this.nowPage + " Length *** " + this.charaParam.Length);
		this._LevelLabel.text = "LV: " + this.charaParam[this.nowPage].level.ToString();
		this._HPValueLabel.text = this.charaParam[this.nowPage].hp.ToString();
		this._DefenseValueLabel.text = this.charaParam[this.nowPage].defense.ToString();
		// Shows the experience still needed: for example, 1200 − 950 gives 250.
		this._NextExpLabel.text = (this.charaParam[this.nowPage].next_level_exp - this.charaParam[this.nowPage].exp).ToString();
		this.nowActorIndex = this.nowPage;
		this.nowActorName = this.PartyActor[this.nowPage];
		this.nowGenie1 = null;
		this.nowGenie2 = null;
		this.nowGenie3 = null;
		for (int i = 0; i < this.genieIcon.Length; i++)
		{
			this.genieIcon[i].SetActive(false);
		}
		// Genie slots fill in order: slot 2 is shown only when slot 1 exists, and slot 3 only when
		// both earlier slots do. If slot 1 is empty but slot 2 is filled, no icons appear.
		if (this.charaParam[this.nowPage].majin1 != null)
		{
			MstMajin mstMajin = ModelManager.MasterDataModel.GetMstMajin(this.charaParam[this.nowPage].majin1.majin_id);
			this.nowGenie1 = this.charaParam[this.nowPage].majin1;
			this.genieIcon[0].SetActive(true);
			this.SetGenieData(this.genieIcon[0], this.charaParam[this.nowPage].majin1);
			// The icon is found by name under Status, and the rarity children come from its Rarity
			// node. All maxRarity (6) children are hidden, then the first `rarity` are shown; for
			// example, rarity 4 lights children 0 to 3.
			this.TryGetChild(this.Status.transform, "DevilIcon1", out iconTransform);
			Debug.Log("Challenge *** " + mstMajin.skill_motion);
			Transform rarityTransform;
			this.TryGetChild(iconTransform, "Rarity", out rarityTransform);
			for (int i = 0; i < maxRarity; i++)
			{
				rarityTransform.GetChild(i).gameObject.SetActive(false);
			}
			for (int i = 0; i < mstMajin.rarity; i++)
			{
				rarityTransform.GetChild(i).gameObject.SetActive(true);
			}
			Transform levelTransform;
			this.TryGetChild(iconTransform, "Level", out levelTransform);
			Transform levelNumTransform;
			this.TryGetChild(levelTransform, "Num", out levelNumTransform);
			levelNumTransform.GetComponent<UILabel>().text = this.charaParam[this.nowPage].majin1.level.ToString();
			// Loads the genie's icon texture; OnOpenUI and OnDestroy unload these textures.
			this.TryGetChildComponent<GenieTextureSetting>(iconTransform, "Chara", out genieTextureSetting);
			genieTextureSetting.SetGenieIconTexture(mstMajin.id, GenieTextureManager.LoadTextureType.Icon);
		}
		if (this.charaParam[this.nowPage].majin1 != null && this.charaParam[this.nowPage].majin2 != null)
		{
			MstMajin mstMajin2 = ModelManager.MasterDataModel.GetMstMajin(this.charaParam[this.nowPage].majin2.majin_id);
			this.nowGenie2 = this.charaParam[this.nowPage].majin2;
			this.genieIcon[1].SetActive(true);
			this.SetGenieData(this.genieIcon[1], this.charaParam[this.nowPage].majin2);
			this.TryGetChild(this.Status.transform, "DevilIcon2", out iconTransform);
			Transform rarityTransform;
			this.TryGetChild(iconTransform, "Rarity", out rarityTransform);
			for (int i = 0; i < maxRarity; i++)
			{
				rarityTransform.GetChild(i).gameObject.SetActive(false);
			}
			for (int i = 0; i < mstMajin2.rarity; i++)
			{
				rarityTransform.GetChild(i).gameObject.SetActive(true);
			}
			Transform levelTransform;
			this.TryGetChild(iconTransform, "Level", out levelTransform);
			Transform levelNumTransform;
			this.TryGetChild(levelTransform, "Num", out levelNumTransform);
			levelNumTransform.GetComponent<UILabel>().text = this.charaParam[this.nowPage].majin2.level.ToString();
			this.TryGetChildComponent<GenieTextureSetting>(iconTransform, "Chara", out genieTextureSetting);
			genieTextureSetting.SetGenieIconTexture(mstMajin2.id, GenieTextureManager.LoadTextureType.Icon);
		}
		if (this.charaParam[this.nowPage].majin1 != null && this.charaParam[this.nowPage].majin2 != null && this.charaParam[this.nowPage].majin3 != null)
		{
			MstMajin mstMajin3 = ModelManager.MasterDataModel.GetMstMajin(this.charaParam[this.nowPage].majin3.majin_id);
			this.nowGenie3 = this.charaParam[this.nowPage].majin3;
			this.genieIcon[2].SetActive(true);
			this.SetGenieData(this.genieIcon[2], this.charaParam[this.nowPage].majin3);
			this.TryGetChild(this.Status.transform, "DevilIcon3", out iconTransform);
			Transform rarityTransform;
			this.TryGetChild(iconTransform, "Rarity", out rarityTransform);
			for (int i = 0; i < maxRarity; i++)
			{
				rarityTransform.GetChild(i).gameObject.SetActive(false);
			}
			for (int i = 0; i < mstMajin3.rarity; i++)
			{
				rarityTransform.GetChild(i).gameObject.SetActive(true);
			}
			Transform levelTransform;
			this.TryGetChild(iconTransform, "Level", out levelTransform);
			Transform levelNumTransform;
			this.TryGetChild(levelTransform, "Num", out levelNumTransform);
			levelNumTransform.GetComponent<UILabel>().text = this.charaParam[this.nowPage].majin3.level.ToString();
			this.TryGetChildComponent<GenieTextureSetting>(iconTransform, "Chara", out genieTextureSetting);
			genieTextureSetting.SetGenieIconTexture(mstMajin3.id, GenieTextureManager.LoadTextureType.Icon);
		}
		// Re-lays out the pages for the new index and refreshes the attack or level labels.
		this.SetCharacter();
		this.SetStatus();
	}

	/// <summary>
	/// Each child lookup is null-checked, so a missing label is skipped. A missing weapon mark
	/// reaches SetWeapon as null, and SetWeapon checks for null before setting the sprite.
	/// </summary>
	private void SetGenieData(GameObject obj, UserMajinParam genie)
	{
		UISprite uisprite = null;
		Transform transform = obj.transform.FindChild("DevilAttackVlueLabel");
		if (transform != null)
		{
			UILabel attackLabel = transform.GetComponent<UILabel>();
			if (attackLabel != null)
			{
				attackLabel.text = genie.attack.ToString();
			}
		}
		transform = obj.transform.FindChild("Level");
		if (transform != null)
		{
			transform = transform.FindChild("Num");
			if (transform != null)
			{
				UILabel levelLabel = transform.GetComponent<UILabel>();
				if (levelLabel != null)
				{
					levelLabel.text = genie.level.ToString();
				}
			}
		}
		transform = obj.transform.FindChild("Weapon");
		if (transform != null)
		{
			transform = transform.FindChild("Mark");
			if (transform != null)
			{
				uisprite = transform.GetComponent<UISprite>();
			}
		}
		this.SetWeapon(genie.type, uisprite);
	}

	/// <summary>
	/// Types 0 to 5 map to weapon sprite names; any other type leaves the bare prefix. For example,
	/// 4 gives "action_skill_arrow".
	/// </summary>
	private void SetWeapon(int weaponID, UISprite icon)
	{
		string str = "action_skill_";
		switch (weaponID)
		{
		case 0:
			str += "hammer";
			break;
		case 1:
			str += "sword";
			break;
		case 2:
			str += "axe";
			break;
		case 3:
			str += "punch";
			break;
		case 4:
			str += "arrow";
			break;
		case 5:
			str += "gun";
			break;
		}
		if (icon != null)
		{
			icon.spriteName = str;
		}
	}

	/// <summary>
	/// Flips between attack and level display, then refreshes every page's genie labels.
	/// </summary>
	public void OnClickViewButton()
	{
		Debug.Log("NowViewState ******* " + this.nowViewMode);
		SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false);
		if (this.nowViewMode == DungeonChallengeMenu.ViewMode.Attack)
		{
			this.nowViewMode = DungeonChallengeMenu.ViewMode.Level;
		}
		else if (this.nowViewMode == DungeonChallengeMenu.ViewMode.Level)
		{
			this.nowViewMode = DungeonChallengeMenu.ViewMode.Attack;
		}
		this.SetStatus();
	}

	/// <summary>
	/// Updates every page, not just the current one, so pages swiped in later already show the
	/// chosen mode. Empty genie slots keep whatever their label held before.
	/// </summary>
	private void SetStatus()
	{
		if (this.nowViewMode == DungeonChallengeMenu.ViewMode.Attack)
		{
			for (int i = 0; i < this.charaParam.Length; i++)
			{
				if (this.charaParam[i].majin1 != null)
				{
					this.charaStatusContents[i].MajinContents[0].SetLabel("攻撃力", this.charaParam[i].majin1.attack);
				}
				if (this.charaParam[i].majin2 != null)
				{
					this.charaStatusContents[i].MajinContents[1].SetLabel("攻撃力", this.charaParam[i].majin2.attack);
				}
				if (this.charaParam[i].majin3 != null)
				{
					this.charaStatusContents[i].MajinContents[2].SetLabel("攻撃力", this.charaParam[i].majin3.attack);
				}
			}
		}
		else if (this.nowViewMode == DungeonChallengeMenu.ViewMode.Level)
		{
			for (int j = 0; j < this.charaParam.Length; j++)
			{
				if (this.charaParam[j].majin1 != null)
				{
					this.charaStatusContents[j].MajinContents[0].SetLabel("Lv.", this.charaParam[j].majin1.level);
				}
				if (this.charaParam[j].majin2 != null)
				{
					this.charaStatusContents[j].MajinContents[1].SetLabel("Lv.", this.charaParam[j].majin2.level);
				}
				if (this.charaParam[j].majin3 != null)
				{
					this.charaStatusContents[j].MajinContents[2].SetLabel("Lv.", this.charaParam[j].majin3.level);
				}
			}
		}
	}

	/// <summary>
	/// A smoothstep, 3t² − 2t³, scaled onto start..end. For example, 0 to −1024 at t = 0.5 gives
	/// −512. It has no clamp: t = 1.1 gives 0.968 of the range, so PageChange overwrites the final
	/// position itself.
	/// </summary>
	private float MoveFunc(float _start, float _end, float _t)
	{
		float range = _end - _start;
		return _t * _t * (3f - 2f * _t) * range + _start;
	}

	/// <summary>
	/// Handles three input states. Releasing decides whether to page. Pressing drags the panel.
	/// Idle springs the panel back to 0. Once a change is underway, the tail of the method animates
	/// it and steps the page.
	/// </summary>
	private void PageChange()
	{
		if (this.oldPressEquip && !this.onPressEquip && !this.pageChanging)
		{
			// A press held under 0.2 s counts as a flick and is judged by the finger's travel; a
			// longer press is judged by how far the panel was dragged.
			if (this.pressEquipTimer < FlickTimeThreshold)
			{
				Vector3 vector = Input.mousePosition - this.startEquipMousePos;
				// Travel is measured as a fraction of screen width: 200 px on a 1080 px screen is
				// 0.185, which passes the 0.15 threshold, and a rightward flick goes to the
				// previous page.
				float flickRatio = vector.x / Screen.width;
				if (flickRatio > FlickMoveShreshold)
				{
					this.pageChanging = true;
					this.pageChangeMinus = true;
					this.moveTargetX = 1024f;
					this.moveStartX = this.EquipPanel.transform.localPosition.x;
					this.moveParam = 0f;
				}
				else if (flickRatio < -FlickMoveShreshold)
				{
					this.pageChanging = true;
					this.pageChangeMinus = false;
					this.moveTargetX = -1024f;
					this.moveStartX = this.EquipPanel.transform.localPosition.x;
					this.moveParam = 0f;
				}
			}
			else
			{
				float x = this.EquipPanel.transform.localPosition.x;
				if (x > PageChangePosThreshold)
				{
					this.pageChanging = true;
					this.pageChangeMinus = true;
					this.moveTargetX = 1024f;
					this.moveStartX = x;
					this.moveParam = 0f;
				}
				else if (x < -PageChangePosThreshold)
				{
					this.pageChanging = true;
					this.pageChangeMinus = false;
					this.moveTargetX = -1024f;
					this.moveStartX = x;
					this.moveParam = 0f;
				}
			}
			if (this.pageChanging)
			{
				// With a single page the change is cancelled; in other cases it proceeds and the
				// wrap-around happens when it completes.
				if (this.pageMax == 0)
				{
					this.pageChanging = false;
				}
				else if (this.pageChangeMinus)
				{
					if (this.selectPage == 0)
					{
						this.pageChanging = true;
					}
				}
				else if (this.selectPage >= this.pageMax)
				{
					this.pageChanging = true;
				}
			}
		}
		else if (this.onPressEquip)
		{
			if (this.oldPressEquip)
			{
				this.pressEquipTimer += Time.deltaTime;
				// Presses shorter than 0.05 s do not move the panel, which keeps taps from nudging
				// it.
				if (this.pressEquipTimer > 0.05f)
				{
					float dragX = Input.mousePosition.x - this.equipMousePos.x;
					dragX /= Screen.width;
					// Converts the per-frame pointer motion to panel units, with 768 units per
					// screen width: 54 px on a 1080 px screen moves the panel 38.4. The result is
					// clamped to ±200.
					dragX *= 768f;
					Vector3 localPosition = this.EquipPanel.transform.localPosition;
					localPosition.x += dragX;
					if (localPosition.x >= PageDragPosMax)
					{
						localPosition.x = PageDragPosMax;
					}
					else if (localPosition.x <= -PageDragPosMax)
					{
						localPosition.x = -PageDragPosMax;
					}
					this.EquipPanel.transform.localPosition = localPosition;
				}
			}
			else
			{
				this.pressEquipTimer = 0f;
				this.startEquipMousePos = Input.mousePosition;
			}
			// Updated on every pressed frame, so each drag step is the motion since the previous
			// frame.
			this.equipMousePos = Input.mousePosition;
		}
		else if (!this.pageChanging)
		{
			Vector3 localPosition = this.EquipPanel.transform.localPosition;
			// Eases the panel back toward 0. At dt = 0.016 the factor is 0.84, and a frame over
			// 0.1 s clamps it to 0, snapping the panel home.
			float springFactor = 1f - Time.deltaTime * PanelSpringPower;
			if (springFactor < 0f)
			{
				springFactor = 0f;
			}
			localPosition.x *= springFactor;
			this.EquipPanel.transform.localPosition = localPosition;
		}
		// Stored after the input branches, so a release is seen on exactly one frame.
		this.oldPressEquip = this.onPressEquip;
		if (this.pageChanging)
		{
			this.moveParam += Time.deltaTime;
			// The move lasts PageChangeTime (0.15 s) from moveStartX toward ±1024.
			float progress = this.moveParam / PageChangeTime;
			Vector3 localPosition = this.EquipPanel.transform.localPosition;
			localPosition.x = this.MoveFunc(this.moveStartX, this.moveTargetX, progress);
			float pagePosition = this.selectPage;
			if (this.pageChangeMinus)
			{
				pagePosition -= localPosition.x / this.moveTargetX;
			}
			else
			{
				pagePosition += localPosition.x / this.moveTargetX;
			}
			// On completion the panel is reset to 0 and selectPage is stepped with wrap-around.
			// With pageMax 3, moving forward from page 2 gives 0, and moving back from 0 gives 2.
			if (progress >= 1f)
			{
				SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f, false);
				localPosition.x = 0f;
				this.pageChanging = false;
				if (this.pageChangeMinus)
				{
					Debug.Log("SelectPage ******* " + this.selectPage + " *** " + this.pageMax);
					this.selectPage--;
					if (this.selectPage < 0)
					{
						this.selectPage = this.pageMax - 1;
					}
				}
				else
				{
					Debug.Log("SelectPage ******* " + this.selectPage + " *** " + this.pageMax);
					this.selectPage++;
					if (this.selectPage >= this.pageMax)
					{
						this.selectPage = 0;
					}
				}
				this.nowPage = this.selectPage;
				// ChangePage refreshes the current page's data through UpdateCharacter before the
				// pages are laid out again.
				this.ChangePage();
				this.SetCharacter();
			}
			this.EquipPanel.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Only horizontal drag is applied, as a yaw about world up at 360° per screen width. A
	/// leftward drag of a quarter width gives x = −90, which rotates the model by +90°.
	/// </summary>
	private void ModelRotation()
	{
		if (this.onModelPress)
		{
			Vector3 vector = Input.mousePosition - this.mousePos;
			float magnitude = vector.magnitude;
			if (magnitude > 0f)
			{
				vector.x = vector.x / Screen.width * DragSpeedCoefficient;
				vector.y = vector.y / Screen.width * DragSpeedCoefficient;
				Quaternion rotation = this.actorArray[this.nowActorIndex].MyTransform.rotation;
				rotation = Quaternion.AngleAxis(-vector.x, Vector3.up) * rotation;
				this.actorArray[this.nowActorIndex].MyTransform.rotation = rotation;
			}
			this.mousePos = Input.mousePosition;
		}
	}

	/// <summary>
	/// The number of rarity children hidden before the genie's rarity count is shown.
	/// </summary>
	private const int maxRarity = 6;

	private const float DragSpeedCoefficient = 360f;

	private const float FlickTimeThreshold = 0.2f;

	/// <summary>
	/// The fraction of screen width that a quick flick must travel to change page.
	/// </summary>
	private const float FlickMoveShreshold = 0.15f;

	private const float PageBarWidth = 512f;

	/// <summary>
	/// Seconds for the animated switch between status and view poses.
	/// </summary>
	private const float ViewModeChangeTime = 0.2f;

	private const float PageChangeTime = 0.15f;

	private const float ModeChangeTime = 0.15f;

	private const float CharaChangeTime = 0.15f;

	/// <summary>
	/// Limit on how far a drag may move the panel from center, in either direction.
	/// </summary>
	private const float PageDragPosMax = 200f;

	/// <summary>
	/// Panel offset past which a slow drag, once released, changes page.
	/// </summary>
	private const float PageChangePosThreshold = 150f;

	private const float PanelSpringPower = 10f;

	private const int GenieIconMax = 12;

	[SerializeField]
	private GameObject Menu3DWorld;

	[SerializeField]
	private UILabel _HPValueLabel;

	[SerializeField]
	private UILabel _AttackValueLabel;

	[SerializeField]
	private UILabel _DefenseValueLabel;

	[SerializeField]
	private UILabel _CharaNameLabel;

	/// <summary>
	/// Icons for normal drops, filled in drop order by CreateNormalMaterial.
	/// </summary>
	[SerializeField]
	private FactoryMaterialIcon[] _MaterialIcon;

	[SerializeField]
	private GameObject[] _CharacterIcon;

	[SerializeField]
	private GameObject _DungeonBuffItem;

	[SerializeField]
	private GameObject _DungeonBuffItemSet;

	[SerializeField]
	private UILabel _NextExpLabel;

	[SerializeField]
	private UILabel _LevelLabel;

	[SerializeField]
	private GameObject arrowObject;

	[SerializeField]
	private GameObject scrollCollider;

	[SerializeField]
	private GameObject[] genieIcon;

	[SerializeField]
	private GameObject Status;

	/// <summary>
	/// Page 0's status content; the other pages are instantiated from this template.
	/// </summary>
	[SerializeField]
	private GameObject _charaStatusContent;

	[SerializeField]
	private Transform _statusContentsParent;

	[SerializeField]
	private UITexture viewModeBG;

	[SerializeField]
	private UISprite viewModeButton;

	[SerializeField]
	private UISprite statusModeButton;

	[SerializeField]
	private GameObject rightArrow;

	[SerializeField]
	private GameObject leftArrow;

	[SerializeField]
	private GameObject changeButton;

	[SerializeField]
	private UIButton rareItemButton;

	[SerializeField]
	private GameObject notRareText;

	/// <summary>
	/// Blocks taps while a quest start is being processed.
	/// </summary>
	[SerializeField]
	private GameObject tapBarrier;

	[SerializeField]
	private GameObject[] useItemButtons;

	/// <summary>
	/// The material icons and the map icons below share slot indices; each of the three slots shows
	/// at most one of the pair.
	/// </summary>
	[SerializeField]
	private FactoryMaterialIcon[] rareMaterialIconsForMaterial;

	[SerializeField]
	private UISprite[] rareMaterialIconsForMap;

	private readonly string[] PlayerActorName;

	private DungeonChallengeMenu.Mode nowMode;

	private DungeonChallengeMenu.ViewMode nowViewMode;

	private ActorMenuPlayer playerActor;

	/// <summary>
	/// Parallel to charaParam, charaStatusContents and actorArray after CreateAllPlayer, indexed by
	/// page.
	/// </summary>
	private ActorName[] PartyActor;

	private ActorName nowActorName;

	/// <summary>
	/// Equal to nowPage after each UpdateCharacter; it selects the model that mode changes and
	/// rotation act on.
	/// </summary>
	private int nowActorIndex;

	private List<DungeonChallengeMenu.MaterialItem> MaterialItemList;

	private bool isStartDungeon;

	private UserMajinParam nowGenie1;

	private UserMajinParam nowGenie2;

	private UserMajinParam nowGenie3;

	private DungeonCharaStatusContent[] charaStatusContents;

	private UserCharacterParam[] charaParam;

	private ActorMenuPlayer[] actorArray;

	private int[] itemCount;

	private int[] itemID;

	public GameObject[] buffObj;

	public GameObject[] buffObjText;

	public GameObject[] buffObjSet;

	public bool[] expBool;

	/// <summary>
	/// Static, so it outlives this menu instance; empty means no character limit.
	/// </summary>
	private static int[] useCharacter = new int[0];

	/// <summary>
	/// −1 until InitMenu runs; SetRareMaterialIcon does nothing while the value is −1.
	/// </summary>
	private static int DungeonID = -1;

	private static int QuestID = -1;

	/// <summary>
	/// Empty means no room to join; a non-empty value makes the start button connect first.
	/// </summary>
	private static string Room = string.Empty;

	/// <summary>
	/// Static buff-item selection, toggled by OnClickBuffItem, read by getItemID and cleared on
	/// each open.
	/// </summary>
	private static List<int> useItemIDList = new List<int>();

	private static int itemIDCopy;

	public static List<ActorName> GetListActorNameData;

	private bool loadisRuning;

	private UserMaterialParam[] haveMaterialParams;

	private MapGenreParam[] haveMapParams;

	private bool onModelPress;

	private Vector3 mousePos;

	/// <summary>
	/// 0 is the status pose and 1 the view pose; it moves linearly during the transitions.
	/// </summary>
	private float modeChangeParam;

	private Quaternion modelRotStart;

	private readonly Vector3 AdjustNormalPos;

	private readonly Vector3 AdjustViewPos;

	private readonly Vector3 AdjustNormalScale;

	private readonly Vector3 AdjustViewScale;

	/// <summary>
	/// Filled in OnOpenUI; reading it earlier would hit a null dictionary.
	/// </summary>
	private Dictionary<int, UserQuestParam> quests;

	private bool oldPressEquip;

	private bool onPressEquip;

	private bool pageChanging;

	private bool pageChangeMinus;

	private Vector3 equipMousePos;

	private Vector3 startEquipMousePos;

	private float pressEquipTimer;

	private float moveParam;

	private float moveStartX;

	private float moveTargetX;

	/// <summary>
	/// 0 when there is a single page, otherwise the page count; it also decides whether the arrows
	/// are shown.
	/// </summary>
	private int pageMax;

	/// <summary>
	/// selectPage is the one stepped by paging; nowPage is copied from it after each change and is
	/// the index actually displayed.
	/// </summary>
	private int selectPage;

	private int nowPage;

	[SerializeField]
	private GameObject _EquipPanel;

	/// <summary>
	/// Together with startLoadWait, forms the two-phase voice-load handoff that Update runs after
	/// startQuest.
	/// </summary>
	private bool startLoad;

	private bool startLoadWait;

	private static Action<GameObject> acb;

	private static PopUpMenu.closeFunc acc;

	/// <summary>
	/// Usually and View are the resting states; ToView and ToUsually animate between them and are
	/// entered only from the matching buttons.
	/// </summary>
	private enum Mode
	{
		ToUsually,
		Usually,
		ToView,
		View
	}

	/// <summary>
	/// Selects whether the genie labels show attack or level.
	/// </summary>
	private enum ViewMode
	{
		Attack,
		Level
	}

	/// <summary>
	/// A name and text pair shown by DungeonChallengeMenuInit in a popup.
	/// </summary>
	private class MaterialItem
	{
		public MaterialItem(string name, string exception)
		{
			this.name = name;
			this.exception = exception;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public string Exception
		{
			get
			{
				return this.exception;
			}
		}

		private string name;

		private string exception;
	}
}
