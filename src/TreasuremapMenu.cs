/*
 * Drives a three-tab treasure-map screen: a centering strip of tabs picks which list fills a
 * second scroll view of animated rows. OnOpenUI fetches map genres and rooms through ModelManager
 * coroutines, filters the rooms down to friends, then calls CreateMyMapList. From then on Update
 * watches which tab is centered and calls the matching Create*List method when the centered tab
 * changes. Those methods share the container field, the nowMapState guard and two barrier objects.
 * prevCenterObject and the static prevSelectTabName are also written by TreasuremapTabContent, so
 * tab clicks and tab drags feed the same state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreasuremapMenu : UIBase
{
	#region SerializeField Variables
	
	//タブにはめ込まれている要素
	[SerializeField] private Transform[]	tabSliderObject = null;
	//タブのスクロールビュー
	[SerializeField] private UIScrollView	tabScrollView   = null;
	//マップのスクロールビュー
	[SerializeField] private UIScrollView	mapScrollView   = null;
	//タブのセンタリングチャイルド
	[SerializeField] private UICenterOnChild tabCenterChild = null;
	//マップリストのベースオブジェクト
	[SerializeField] private GameObject	mapListBaseObject = null;
	//オブジェクトボックス(マップリストのコンテナを生成)
	[SerializeField] private GameObject objectBox = null;
	
	/// <summary>
	/// Switched on while list rows tween in and switched off by BarrierRelease when the chosen
	/// row's tween finishes.
	/// </summary>
	[SerializeField] private GameObject tweenBarrier = null;

	/// <summary>
	/// Public so TreasuremapTabContent can switch it on before a list build; it is switched off by
	/// BarrierRelease, or by TabBarrierRelease when the list is empty.
	/// </summary>
	[SerializeField]
	public GameObject tabBarrier = null;
	#endregion

	private GameObject	nowCenterObject = null;	//現在センターにいるオブジェクト
	/// <summary>
	/// Compared by name in Update to detect a tab change; InitMenu seeds it with the tab at index 1
	/// and TreasuremapTabContent.OnClick replaces it with the clicked tab.
	/// </summary>
	public GameObject	prevCenterObject = null;//1Frame前センターにいたオブジェクト
	
	private TweenScale	tabScaleObject	= null;	//センターにいるオブジェクトのスケールTween
	
	/// <summary>
	/// Set when a list is built for the centered tab and cleared whenever the tab strip is dragged,
	/// so one drag-and-settle gives at most one build.
	/// </summary>
	private bool 		createListOnce  = false;//一回だけメソッドを呼ぶ
	private GameObject 	container       = null;	//マップリストのコンテナ
	
	private MstDungeon 					mst_Dungeon     = null;//宝の地図のデータを受け渡し用
	
	private List<MapGenreParam>			mapGenreList	= new List<MapGenreParam>();

	private List<UserRoomParam>			roomList	= new List<UserRoomParam>();
	private List<UserRoomParam>			friendList	= new List<UserRoomParam>();
	
	/// <summary>
	/// Starts at 0, which matches no NowMap value, so the first Create*List call passes its guard;
	/// each method sets its own value at the end and returns early if that value is already set.
	/// </summary>
	private NowMap						nowMapState;

	private bool						isSliderSoundStart;

	/// <summary>
	/// Static and shared with TreasuremapTabContent, which ignores a click on the tab named here.
	/// </summary>
	public static string				prevSelectTabName;
	
	/// <summary>
	/// Vertical spacing between rows: row n comes to rest at y = -n * 160.
	/// </summary>
	private int heightInterval = 160;
	/// <summary>
	/// Added to the start delay once per row, so rows 0, 1 and 2 start after 0.1, 0.2 and 0.3
	/// seconds.
	/// </summary>
	private float listDelayTime = 0.1f;
	
	#region Enum
	
	private enum NowMap				//今どのタブを開いているかを管理するフラグ。
									//同じタブを開いたらリストを生成しない。
	{
		MyMap = 1,
		Open  = 2,
		Friend = 3
	}
	
	#endregion
	

	#region 通信
	/// <summary>
	/// The two requests are yielded one after the other, before CreateFriendList reads roomList and
	/// CreateMyMapList reads mapGenreList.
	/// </summary>
	public override IEnumerator OnOpenUI()
	{
		base.OnOpenUI();

		Initialized = true;

		//MapGenreの情報を取得する用の通信
		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetMaps(
			(GetMapsResponseParam res) =>
		{
			//param.map 自分が所持している地図情報(枚数)
			//param.map_info 自分が所持している地図情報
			//使うのはmap_info

			foreach(MapGenreParam mapGenreInfo in res.map_info)
			{
				// Entries are only appended here; the list is cleared in InitMenu.
				mapGenreList.Add(mapGenreInfo);
			}
		}));

		yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetRooms(
		(GetRoomsResponseParam res) =>
			{
				//取得したルーム情報を回して、UserRoomParam型のリストに格納
				for (int i = 0 ; i < res.rooms.Length ; i++)
				{
					roomList.Add (res.rooms[i]);
				}
			}));

		// Must come after roomList is filled, since friendList is derived from it.
		CreateFriendList ();
		CreateMyMapList ();

		//戻るボタンの処理
		UIManager.SetButtonCallback(FooterBase.FooterButtonEnum.Back, gameObject, "SetReturnScene");
	}

	public override IEnumerator OnCloseUI()
	{
		base.OnCloseUI();
		
		Initialized = false;
		UIManager.FooterController (false, FooterBase.FooterState.BackDelete);
		
		yield break;
	}

	#endregion

	protected override void Start()
	{
		InitMenu();
	}

	protected override void Update()
	{
		// While the strip is dragged, the centered tab shrinks back and createListOnce is reset,
		// so the next settled position can trigger a build.
		if (tabScrollView.isDragging)						//タブのスクロールビューをスクロールしているとき
		{
			tabScaleObject.PlayReverse();					//センターチャイルドで設定している
			createListOnce = false;							//拡大を元に戻す
		}
		
		else if (tabCenterChild.centeredObject != null && !tabScrollView.isDragging)	//スクロールが止まってかつセンターチャイルドが判定したものが
																				//null以外
		{
			// isTabChanged ends up false when the centered tab is the same as last
			// frame's. That makes the list build below run only when the centered tab has changed.
			bool isTabChanged = true;	//現在のタブと前に選択したタブが同じかどうか
			GameObject nowCenterObject = tabCenterChild.centeredObject;
			// Tabs are identified by GameObject name, the same names "MyMap", "Open" and "Friend"
			// tested below.
			if (prevCenterObject != null && prevCenterObject.name == nowCenterObject.name) 
			{
				isTabChanged = false;
				// Set to true here and never reset, so tab changes before the first unchanged
				// settled frame play no select sound.
				isSliderSoundStart = true;
			}
			tabScaleObject = nowCenterObject.GetComponent<TweenScale>();	//センターチャイルドで判定されたものにTweenScaleを取得
			tabScaleObject.PlayForward();		//拡大するアニメーション
			if (!createListOnce && isTabChanged)			//リストの生成は初回一回だけ
			{
				if (isSliderSoundStart)
				{
					//タブに対し、タブ移動するときの音を鳴らす
					SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f, false );
				}

				Debug.Log ("CenterObject **** " + tabCenterChild.centeredObject);

				createListOnce = true;
				// Raised before the build and lowered by BarrierRelease or TabBarrierRelease.
				tabBarrier.SetActive(true);

				// For example, settling on "Open" calls CreateNowOpenMapList and records "Open" in
				// prevSelectTabName, so a later click on that tab does nothing.
				if (nowCenterObject.name == "MyMap")
				{
					CreateMyMapList ();
					prevSelectTabName = nowCenterObject.name;
				}
				else if (nowCenterObject.name == "Open")
				{
					CreateNowOpenMapList ();
					prevSelectTabName = nowCenterObject.name;
				}
				else if (nowCenterObject.name == "Friend")
				{
					CreateFriendMapList ();
					prevSelectTabName = nowCenterObject.name;
				}
			}

			// Stored on every settled frame so the next frame compares against this tab.
			prevCenterObject = tabCenterChild.centeredObject;
		}
	
	}

	public void SetReturnScene()
	{
		Debug.Log ("CallBack");
		//戻る場合はクエストのトップメニューに戻る
		UIManager.PrevScene("QuestTopMenu", true, null);
	}

	/// <summary>
	/// Treats index 1 of tabSliderObject as the MyMap tab. It is centered, scaled up and recorded
	/// as both the previous center and the previous tab name, so the first settled frame counts as
	/// no change.
	/// </summary>
	private void InitMenu()								//初期設定
	{
		roomList.Clear ();
		friendList.Clear ();
		mapGenreList.Clear ();

		tabCenterChild.CenterOn (tabSliderObject[1]);		//myMapを真ん中に寄せる
		prevCenterObject = tabSliderObject [1].gameObject;	//prevObjectをmyMapにする
		tabScaleObject = tabSliderObject [1].GetComponent<TweenScale>();//tabScaleObjectにmyMapのTweenScaleをセットする
		tabScaleObject.PlayForward ();						//myMapのオブジェクトを拡大する。
		prevSelectTabName = tabSliderObject [1].name;		//前に開いたときのタブ名を残さない

	}

	/// <summary>
	/// Copies rooms whose user status is FRIEND into friendList; repeated calls append again, since
	/// the list is cleared only in InitMenu.
	/// </summary>
	void CreateFriendList()
	{
		for (int i = 0; i < roomList.Count; i++)
		{
			Debug.Log ("RoomList ******** " + roomList [i].user.status);
			if (roomList [i].user.status == FriendStatus.FRIEND)
			{
				friendList.Add (roomList[i]);
			}
		}
	}
	
	public void MoveCenter( Transform trans )			//タブスライドの移動
	{
		tabCenterChild.CenterOn(trans);
	}

	/// <summary>
	/// Resets the map scroll view, replaces the container, then creates one row per map genre with
	/// staggered slide-in tweens.
	/// </summary>
	public void CreateMyMapList()						//僕のマップリスト生成
	{
		if (nowMapState == NowMap.MyMap) 				//もし現在myMapタブの場合はこのまま終了
		{
			return;
		}
		
		//タブを出ちゃって戻ってきたときに不具合を起こすのでそれのバグ修正。
		mapScrollView.currentMomentum = Vector3.zero;			//スクロール位置の初期化
		SpringPanel springPanel = mapScrollView.GetComponent<SpringPanel>();
																//バネの作用する力
		if (springPanel != null)
		{
			springPanel.enabled = false;						//ばねの作用の解除
		}

		mapScrollView.transform.localPosition = new Vector3 (0f, -27f, 0f);
		mapScrollView.GetComponent<UIPanel>().clipOffset = new Vector2 (0f, 37f);

		//マップリストコンテナをくっつける
		
		if (container != null)
		{
			// The old rows are children of the container, so destroying it removes them.
			Destroy(container);									//コンテナの削除
		}
		
		int count = 0;			//格納したオブジェクトの数
		float delayTime = 0f;

		container = Instantiate(objectBox);	//マップリストコンテナの作成
		Transform con_trans = container.transform;				//オブジェクトのトランスフォーム
		container.transform.parent = mapScrollView.transform;	//親をスクロールビューに
		container.name = "Container";						//名前の設定
		con_trans.localScale = new Vector3(1f, 1f, 1f);			//拡大値
		con_trans.localPosition = new Vector3(0f, 0f, 0f);		//ローカル位置

		Debug.Log ("CreateMyMap **** ");

		// With no entries no row tween will call BarrierRelease, so tabBarrier is lowered by the
		// timer instead.
		if (mapGenreList.Count == 0)
		{
			StartCoroutine (TabBarrierRelease ());
		}

		// Rows are only built while MyMap is centered; nowMapState is still set to MyMap below
		// either way.
		if (tabCenterChild.centeredObject.name == "MyMap")				//もし現在マップリストボタンが選択されている場合に生成
		{
			tweenBarrier.SetActive (true);
			
			//マップリストのコンテンツを繰り返し生成
			for (int i = 0; i < mapGenreList.Count; i++)
			{
				GameObject box = Instantiate(mapListBaseObject);	//マップリストベースオブジェクトの作成
				box.GetComponent<TreasuremapListContent>().GetMapData (mapGenreList[i]);	//取得した宝地図のデータを格納
				Transform box_trans = box.transform;			//ベースオブジェクトのトランスフォーム
				box_trans.parent = container.transform;			//親をマップリストコンテナの子に設定
				box_trans.localScale = new Vector3(1f, 1f, 1f);	//拡大値
				
				TweenPosition tween = box.GetComponent<TweenPosition>();		

				// Each row starts 1000 units below its rest position: row 2 goes from y = -1320 to
				// -320 with a 0.3 second delay.
				tween.from = new Vector3 (0f, -count * heightInterval - 1000, 0f);//TweenPosition始点
				tween.to = new Vector3 (0f, -count * heightInterval, 0f);		//TweenPosition終点
				
				delayTime += listDelayTime;
				
				tween.delay = delayTime;						//遅延時間
				tween.duration = 0.3f;							//アニメーション再生時間
				tween.PlayForward();							//アニメーションの正再生

				// With more than 5 entries the callback goes on index 5, so the barriers lift once
				// the sixth row lands; otherwise it goes on the last row. With 3 entries, row 2
				// finishes at 0.3 + 0.3 = 0.6 seconds.
				if (mapGenreList.Count > 5)
				{
					if (i == 5)
					{
						tween.SetOnFinished (BarrierRelease);
					}
				}
				else
				{
					if (i == mapGenreList.Count - 1)
					{
						tween.SetOnFinished (BarrierRelease);
					}
				}
				
				count++;
			}
		}

		nowMapState = NowMap.MyMap;
	}

	/// <summary>
	/// Same steps as CreateMyMapList, but rows come from roomList through GetRoomData, guarded by
	/// the "Open" tab name and NowMap.Open.
	/// </summary>
	public void CreateNowOpenMapList()					//開催中のマップリスト生成
	{
		Debug.Log ("OpenCount *** " + roomList.Count);


		if (nowMapState == NowMap.Open) 				//もし現在Openタブの場合はこのまま終了
		{
			return;
		}
		
		//タブを出ちゃって戻ってきたときに不具合を起こすのでそれのバグ修正。
		mapScrollView.currentMomentum = Vector3.zero;			//スクロール位置の初期化
		SpringPanel springPanel = mapScrollView.GetComponent<SpringPanel>();
																//バネの作用する力
		if (springPanel != null)
		{
			springPanel.enabled = false;						//ばねの作用の解除
		}
		
		mapScrollView.transform.localPosition = new Vector3 (0f, -27f, 0f);
		mapScrollView.GetComponent<UIPanel>().clipOffset = new Vector2 (0f, 37f);

		//マップリストコンテナをくっつける
		
		if (container != null)
		{
			Destroy(container);									//コンテナの削除
		}
		
		int count = 0;			//格納したオブジェクトの数
		float delayTime = 0f;

		container = Instantiate(objectBox);	//マップリストコンテナの作成
		Transform con_trans = container.transform;				//オブジェクトのトランスフォーム
		container.transform.parent = mapScrollView.transform;	//親をスクロールビューに
		container.name = "Container";							//名前の設定
		con_trans.localScale = new Vector3(1f, 1f, 1f);			//拡大値
		con_trans.localPosition = new Vector3(0f, 0f, 0f);		//ローカル位置

		Debug.Log ("CreateRoom **** ");

		// An empty room list leaves no row tween to call BarrierRelease, so the timer lowers
		// tabBarrier.
		if (roomList.Count == 0)
		{
			StartCoroutine (TabBarrierRelease ());
		}

		if (tabCenterChild.centeredObject.name == "Open")				//もし現在マップリストボタンが選択されている場合に生成
		{
			tweenBarrier.SetActive (true);
			
			//マップリストのコンテンツを繰り返し生成
			for (int i = 0; i < roomList.Count; i++)
			{
				GameObject box = Instantiate(mapListBaseObject);	//マップリストベースオブジェクトの作成
				box.GetComponent<TreasuremapListContent>().GetRoomData (roomList[i]);	//取得したルーム情報を格納
				Transform box_trans = box.transform;			//ベースオブジェクトのトランスフォーム
				box_trans.parent = container.transform;			//親をマップリストコンテナの子に設定
				box_trans.localScale = new Vector3(1f, 1f, 1f);	//拡大値
				
				TweenPosition tween = box.GetComponent<TweenPosition>();		

				tween.from = new Vector3 (0f, -count * heightInterval - 1000, 0f);//TweenPosition始点
				tween.to = new Vector3 (0f, -count * heightInterval, 0f);		//TweenPosition終点
				
				delayTime += listDelayTime;
				
				tween.delay = delayTime;						//遅延時間
				tween.duration = 0.3f;							//アニメーション再生時間
				tween.PlayForward();							//アニメーションの正再生

				// Same placement of the release callback: on index 5 above five rooms, otherwise
				// on the last room.
				if (roomList.Count > 5)
				{
					if (i == 5)
					{
						tween.SetOnFinished (BarrierRelease);
					}
				}
				else
				{
					if (i == roomList.Count - 1)
					{
						tween.SetOnFinished (BarrierRelease);
					}
				}
				
				count++;
			}
		}

		nowMapState = NowMap.Open;
	}

	/// <summary>
	/// Same steps again, fed by friendList and guarded by the "Friend" tab name and NowMap.Friend.
	/// </summary>
	public void CreateFriendMapList()					//フレンドのマップリスト生成
	{
		Debug.Log ("OpenCount *** " + friendList.Count);
		
		if (nowMapState == NowMap.Friend) 				//もし現在Friendタブの場合はこのまま終了
		{
			return;
		}
		
		//タブを出ちゃって戻ってきたときに不具合を起こすのでそれのバグ修正。
		mapScrollView.currentMomentum = Vector3.zero;			//スクロール位置の初期化
		SpringPanel springPanel = mapScrollView.GetComponent<SpringPanel>();
																//バネの作用する力
		if (springPanel != null)
		{
			springPanel.enabled = false;						//ばねの作用の解除
		}
		
		mapScrollView.transform.localPosition = new Vector3 (0f, -27f, 0f);
		mapScrollView.GetComponent<UIPanel>().clipOffset = new Vector2 (0f, 37f);

		//マップリストコンテナをくっつける
		
		if (container != null)
		{
			Destroy(container);									//コンテナの削除
		}
		
		int count = 0;			//格納したオブジェクトの数
		float delayTime = 0f;

		container = Instantiate(objectBox);	//マップリストコンテナの作成
		Transform con_trans = container.transform;				//オブジェクトのトランスフォーム
		container.transform.parent = mapScrollView.transform;	//親をスクロールビューに
		container.name = "Container";							//名前の設定
		con_trans.localScale = new Vector3(1f, 1f, 1f);			//拡大値
		con_trans.localPosition = new Vector3(0f, 0f, 0f);		//ローカル位置

		Debug.Log ("CreateFriend **** ");

		// No friends means no finishing tween, so the timer lowers tabBarrier.
		if (friendList.Count == 0)
		{
			StartCoroutine (TabBarrierRelease ());
		}

		if (tabCenterChild.centeredObject.name == "Friend")				//もし現在マップリストボタンが選択されている場合に生成
		{
			tweenBarrier.SetActive (true);
			
			//マップリストのコンテンツを繰り返し生成
			for (int i = 0; i < friendList.Count; i++)
			{
				GameObject box = Instantiate(mapListBaseObject);	//マップリストベースオブジェクトの作成
				box.GetComponent<TreasuremapListContent>().GetRoomData (friendList[i]);	//取得したフレンドのルーム情報を格納
				Transform box_trans = box.transform;			//ベースオブジェクトのトランスフォーム
				box_trans.parent = container.transform;			//親をマップリストコンテナの子に設定
				box_trans.localScale = new Vector3(1f, 1f, 1f);	//拡大値
				
				TweenPosition tween = box.GetComponent<TweenPosition>();		

				tween.from = new Vector3 (0f, -count * heightInterval - 1000, 0f);//TweenPosition始点
				tween.to = new Vector3 (0f, -count * heightInterval, 0f);		//TweenPosition終点
				
				delayTime += listDelayTime;
				
				tween.delay = delayTime;						//遅延時間
				tween.duration = 0.3f;							//アニメーション再生時間
				tween.PlayForward();							//アニメーションの正再生

				// Same callback rule, applied to the friend rows.
				if (friendList.Count > 5)
				{
					if (i == 5)
					{
						tween.SetOnFinished (BarrierRelease);
					}
				}
				else
				{
					if (i == friendList.Count - 1)
					{
						tween.SetOnFinished (BarrierRelease);
					}
				}
				
				count++;
			}
		}
		
		nowMapState = NowMap.Friend;
	}

	/// <summary>
	/// Registered as the finish callback of one row tween per build; it lowers both barriers.
	/// </summary>
	void BarrierRelease()
	{
		tweenBarrier.SetActive (false);
		tabBarrier.SetActive (false);
	}

	/// <summary>
	/// Used when a list is empty; it lowers only tabBarrier, 1.1 seconds after the call.
	/// </summary>
	private IEnumerator TabBarrierRelease()
	{
		yield return new WaitForSeconds (1.1f);
		tabBarrier.SetActive (false);
	}

#region 宝の地図マネージャ
	/// <summary>
	/// Hands the genre to DungeonDifficultyMenu through its static GetMapGenreData before switching
	/// scene.
	/// </summary>
	public void OnClickTreasureListContentForMyMap(MapGenreParam mapGenreData)
	{
		DungeonDifficultyMenu.GetMapGenreData(mapGenreData);
		UIManager.NextScene("DungeonDifficultyMenu", true, false, null);
	}

	public void OnClickTreasureListContentForFriend(MstDungeon dungeon, string roomName)
	{
		mst_Dungeon = dungeon;

		// The dungeon id fills both of the first two arguments, and a null room name becomes an
		// empty string.
		DungeonChallengeMenu.InitMenu(mst_Dungeon.id, mst_Dungeon.id, roomName != null? roomName : string.Empty);
		UIManager.NextScene("DungeonChallengeMenu", true, false, null);
	}

	void NextSceneInitialize(UIBase menu)
	{
	}

	#endregion

	public void OnClickMainStoryButton()
	{
		SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f, false );
		UIManager.NextScene ("DungeonMenu", true, false, MainStoryCallback);
	}

	/// <summary>
	/// Called with the opened menu once DungeonMenu is shown; it builds that menu's sections.
	/// </summary>
	private void MainStoryCallback(UIBase menu)
	{
		menu.GetComponent<DungeonMenu>().CreateSection();
	}
}
