/*
 * Builds a three-tab event list menu. On open it fetches event quests, the player's quests and
 * friends through ModelManager coroutines, then InitMenu centers a starting tab and fills the
 * list. Update watches the tab scroll view: while it is dragged the centered tab shrinks, and when
 * a different tab settles in the center the matching Create*List rebuilds the rows. Each
 * Create*List destroys the previous container, instantiates rows under a fresh one and slides them
 * in with staggered TweenPosition delays; tweenBarrier and tabBarrier block input until a chosen
 * row's tween finishes or, for an empty list, a 1.1 s timer ends. The static tabNumBer and
 * prevSelectTabName record the shown tab and are shared with the tab button scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventListMenu : UIBase 
{
    #region
    /// <summary>
    /// Row prefab instantiated once per list entry; each instance must carry EventListMenuContent
    /// and TweenPosition, since both are fetched with GetComponent without a null check.
    /// </summary>
    [SerializeField]
    private GameObject eventListBaseObject;
    [SerializeField]    
    private UIScrollView tabScrollView;
    [SerializeField]    
    private UIScrollView eventScrollView;
    [SerializeField]    
    private UICenterOnChild tabCenterChild;
    /// <summary>
    /// Prefab for the row container; destroying that container removes every row of the previous
    /// tab at once.
    /// </summary>
    [SerializeField]    
    private GameObject objectBox;
    /// <summary>
    /// Enabled while rows slide in and disabled only by BarrierRelease.
    /// </summary>
    [SerializeField]    
    private GameObject tweenBarrier;
    /// <summary>
    /// Enabled on a tab change; disabled by BarrierRelease when the chosen row's tween ends, or by
    /// TabBarrierRelease after 1.1 s when the list is empty.
    /// </summary>
    [SerializeField]    
    public GameObject tabBarrier;
    /// <summary>
    /// InitMenu centers index 0 (InSession) or index 2 (LimitedEvent), so the order here must match
    /// those tabs.
    /// </summary>
    [SerializeField]
    private Transform[] tabSliderObject;
    #endregion
    #region
    /// <summary>
    /// Filled in OnOpenUI keyed by quest_id; a later entry with the same id replaces an earlier
    /// one.
    /// </summary>
    private Dictionary<int, UserQuestParam> quests;
    /// <summary>
    /// Only friends with FRIEND status; CreateFriendList iterates this array, so it must be set
    /// before that list is built.
    /// </summary>
    private OtherUserParam[] friends;
    private GameObject container;
    private TweenScale tabScaleObject;
    /// <summary>
    /// Row spacing in the InSession and Friend lists: row n ends at y = -180n and starts 1000
    /// lower, so row 2 slides from -1360 to -360.
    /// </summary>
    private int heightInterval = 180;
    /// <summary>
    /// Row spacing in the LimitedEvent list: row 1 slides from -1280 to -280.
    /// </summary>
    private int limitedEventHeightInterval = 280;
    /// <summary>
    /// Each row waits this much longer than the one before: row 0 starts after 0.1 s, row 4 after
    /// 0.5 s.
    /// </summary>
    private float listDelayTime = 0.1f;
    #endregion
    #region
    /// <summary>
    /// Tab centered on the previous frame; Update compares names against it to detect a change, and
    /// EventListTabContent overwrites it on click.
    /// </summary>
    [HideInInspector]
    public GameObject prevCenterObject;
    #endregion
    #region
    private MstDungeon mst_DungeonData;
    /// <summary>
    /// True once the list for the current centering is built; cleared while dragging so the next
    /// settle can rebuild.
    /// </summary>
    private bool createListOnce;
    /// <summary>
    /// Set on the first frame the centered tab equals the previous one and never cleared here, so
    /// the Select sound plays only on tab changes after that.
    /// </summary>
    private bool isSliderSoundStart;
    /// <summary>
    /// Set at the end of InitMenu; until then Update only reacts to dragging.
    /// </summary>
    private bool isEventCreateFinish;
    /// <summary>
    /// Starts empty so Length checks work even if the fetch callback never assigns it.
    /// </summary>
    private EventQuestParam[] eventQuests = new EventQuestParam[0];
    #endregion
    #region "Overlap release flag."
    /// <summary>
    /// Static, so it keeps the last tab across menu openings until InitMenu sets it again.
    /// </summary>
    public static string prevSelectTabName;
    #endregion

    #region 
    /// <summary>
    /// -1 before any tab is shown; afterwards 0 for InSession, 1 for Friend, 2 for LimitedEvent.
    /// </summary>
    public static int tabNumBer = -1;
    #endregion

    #region
    /// <summary>
    /// The three fetches run one after another because each yield waits for its coroutine; InitMenu
    /// needs all three results.
    /// </summary>
    public override IEnumerator OnOpenUI()
    {
        base.OnOpenUI();

        Initialized = true;

#region
        // Reset before the fetch so a callback that does not fire leaves an empty list rather than
        // the previous opening's events.
        eventQuests = new EventQuestParam[0];
        yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetEventQuests((res) => {
            eventQuests = res.events;
        }));
#endregion

#region
        yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetQuests((res) => {
            quests = new Dictionary<int, UserQuestParam>();
            foreach(var q in res.quests)
            {
                quests[q.quest_id] = q;
            }
            Debug.Log("QuestDataNum ********* " + res.quests.Length.ToString());
        }));
#endregion

#region
        yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetFriends(new FriendStatus[]{FriendStatus.FRIEND}, (res) => 
        {
            friends = res.friends;
        }));
#endregion

        Debug.Log("TabNum ******** " + tabNumBer);
        InitMenu();

		// The Back footer button calls SetReturnScene on this object by method name.
		UIManager.SetButtonCallback( FooterBase.FooterButtonEnum.Back, gameObject, "SetReturnScene" );
        
        yield break;
    }

    /// <summary>
    /// Clears Initialized and removes the Back footer button set up in OnOpenUI.
    /// </summary>
    public override IEnumerator OnCloseUI()
    {
        base.OnCloseUI();

        Initialized = false;
        UIManager.FooterController(false, FooterBase.FooterState.BackDelete);
        yield break;
    }
#endregion
    #region

    protected override void Start()
    {
    }

    /// <summary>
    /// While the tab view is dragged, the current tab shrinks and createListOnce clears. Once the
    /// drag ends, the centered tab grows and, if its name differs from the last recorded tab, the
    /// list is rebuilt. Example: dragging from InSession to Friend skips the else branch during the
    /// drag, so prevCenterObject stays InSession; on settling, Friend differs and CreateFriendList
    /// runs once.
    /// </summary>
    protected override void Update()
    {
        if(tabScrollView.isDragging)
        {
            tabScaleObject.PlayReverse();
            createListOnce = false;
        }
        else if(tabCenterChild.centeredObject != null && isEventCreateFinish)
        {

            bool isCreateFlag = true;
            GameObject centerObject = tabCenterChild.centeredObject;
            // Same name means no rebuild; this branch also arms the tab-change sound.
            if((prevCenterObject != null) && prevCenterObject.name == centerObject.name)
            {
                isCreateFlag = false;
                isSliderSoundStart = true;
            }

            tabScaleObject = centerObject.GetComponent<TweenScale>();
            tabScaleObject.PlayForward();

            if(!createListOnce && isCreateFlag)
            {
                if(isSliderSoundStart)
                {
                    SoundManager.PlaySEWithSeNo(SeNo.Select, 0f, 1f);
                }

                Debug.Log("CenterObject **** " + tabCenterChild.centeredObject);
                createListOnce = true;
                tabBarrier.SetActive(true);

                // Any other tab name builds nothing but still sets createListOnce and enables
                // tabBarrier.
                if(centerObject.name == "InSession")
                {
                    tabNumBer = 0;

                    CreateInsessionList();
                    prevSelectTabName = "InSession";
                }
                else if(centerObject.name == "Friend")
                {
                    tabNumBer = 1;

                    CreateFriendList();
                    prevSelectTabName = "Friend";
                }
                else if(centerObject.name == "LimitedEvent")
                {
                    tabNumBer = 2;

                    CreateLimitedEventList();
                    prevSelectTabName = "LimitedEvent";
                }
            }

            // Updated on every centered frame so that the next comparison uses this frame's tab.
            prevCenterObject = tabCenterChild.centeredObject;
        }

    }

    #endregion
    #region

    /// <summary>
    /// Lists every event whose type is not 8, spaced by heightInterval, after resetting the scroll
    /// view to its origin.
    /// </summary>
    public void CreateInsessionList()
    {
        // Stops momentum and the spring so the reset position below is not moved back by leftover
        // motion.
        eventScrollView.currentMomentum = Vector3.zero;
        SpringPanel spring = eventScrollView.GetComponent<SpringPanel>();
        if(spring != null)
        {
            spring.enabled = false;
        }
        eventScrollView.transform.localPosition = new Vector3(0f, 0f,0f);
        eventScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f,-15f);

        // Unity's Destroy takes effect at the end of the frame; the field is repointed to the new
        // container right away.
        if(container != null)
        {
            Destroy(container);
        }

        int setY = 0;
        float delay = 0.0f;
        container = Instantiate(objectBox);
        Transform containerTrans = container.transform;
        container.transform.parent = eventScrollView.transform;
        container.name = "Container";
        containerTrans.localScale = new Vector3(1f, 1f, 1f);
        containerTrans.localPosition = new Vector3(0f, 0f, 0f);
        Debug.Log("EventList ******* " + eventQuests.Length);
        // Type 8 events get no row here, so only the others are counted.
        int rowCount = System.Array.FindAll(eventQuests, q => q.type != 8).Length;
        // With no rows, no tween will call BarrierRelease, so the tab barrier is released on a
        // 1.1 s timer instead.
        if(rowCount == 0)
        {
            StartCoroutine(TabBarrierRelease());
        }
        // Rows are built only while InSession is the centered tab; otherwise the new container
        // stays empty.
        if(tabCenterChild.centeredObject.name == "InSession")
        {
            tweenBarrier.SetActive(true);
            // i walks every event while setY counts only built rows, so the two differ once type 8
            // events are skipped.
            for(int i = 0;i < eventQuests.Length;i++)
            {
                if(eventQuests[i].type != 8)
                {
                    GameObject eventListBase = Instantiate(eventListBaseObject);
                    eventListBase.GetComponent<EventListMenuContent>().GetEventData(eventQuests[i]);
                    Transform eventListBaseTrans = eventListBase.transform;
                    eventListBaseTrans.parent = container.transform;
                    eventListBaseTrans.localScale = new Vector3(1,1,1);
                    TweenPosition eventListTween = eventListBase.GetComponent<TweenPosition>();
                    Debug.Log("Value ******** " + eventQuests[i].type);
                    eventListTween.from = new Vector3(0, -(setY*heightInterval)-1000, 0);
                    eventListTween.to = new Vector3(0, -(setY*heightInterval), 0);
                    // Delay accumulates per built row, not per event, so skipped events add no
                    // gap.
                    delay += listDelayTime;
                    eventListTween.delay = delay;
                    eventListTween.duration = 0.3f;
                    eventListTween.PlayForward();

                    // With more than five rows, the barriers are released by the tween of row 5;
                    // otherwise by the last row. Rows after row 5 may still be sliding in.
                    if(rowCount > 5)
                    {
                        if(setY == 5)
                        {
                            eventListTween.SetOnFinished(BarrierRelease);
                        }
                    }
                    else
                    {
                        if(setY == rowCount - 1)
                        {
                            eventListTween.SetOnFinished(BarrierRelease);
                        }
                    }

                    setY++;
                }
            }
        }
    }


    #endregion
    #region
    /// <summary>
    /// Lists friends who are in a room whose quest_id belongs to any fetched event quest. Unlike
    /// CreateInsessionList, this leaves the scroll view position and clip offset as they are.
    /// </summary>
    public void CreateFriendList()
    {
        eventScrollView.currentMomentum = Vector3.zero;
        SpringPanel spring = eventScrollView.GetComponent<SpringPanel>();
        if(spring != null)
        {
            spring.enabled = false;
        }

        if(container != null)
        {
            Destroy(container);
        }

        int setY = 0;
        int innerFor = 0;
        float delay = 0.0f;
        container = Instantiate(objectBox);
        Transform containerTrans = container.transform;
        container.transform.parent = eventScrollView.transform;
        container.name = "Container";
        containerTrans.localScale = new Vector3(1f, 1f, 1f);
        containerTrans.localPosition = new Vector3(0f, 0f, 0f);
        Debug.Log("EventList ******* " + eventQuests.Length);

        // Both maps are keyed by quest id and filled together; an id shared by two events keeps
        // the later event. Events without quests and quests with id 0 are skipped.
        var questParamDict = new Dictionary<int, EventQuestDataParam>();
        var questCategoryDict = new Dictionary<int, EventQuestParam>();
        foreach(var data in eventQuests)
        {
            if(data.quests == null) { continue; }
            foreach(var quest in data.quests)
            {
                if(quest == null || quest.id==0) { continue; }
                questCategoryDict[quest.id] = data;
                questParamDict[quest.id] = quest;
            }
        }

        // As in the InSession list, rows are built only while the Friend tab is centered.
        if(tabCenterChild.centeredObject.name == "Friend")
        {
            tweenBarrier.SetActive(true);

            // フレンドがいて。
            // そのフレンドがクエストに参加して。
            // そのクエストが存在すれば。表示する。
            
            List<OtherUserParam> visibleQuestList = new List<OtherUserParam>();
            // A friend with an empty room, or in a quest that no event lists, is left out.
            foreach(var friend in friends)
            {
                var roomId = friend.room;
                var questId = friend.quest_id;
                if(string.IsNullOrEmpty(roomId)){ continue; }
                EventQuestDataParam questParam = null;
                if(!questParamDict.TryGetValue(questId, out questParam)) { continue; }
                visibleQuestList.Add(friend);
            }
            if(visibleQuestList.Count == 0)
            {
                StartCoroutine(TabBarrierRelease());
            }

            for(int i = 0;i < visibleQuestList.Count;i++)
            {
                var friend = visibleQuestList[i];
                var questId = friend.quest_id;
                // This lookup cannot miss: every listed friend passed the questParamDict check,
                // and both maps share the same keys.
                var categoryParam = questCategoryDict[questId];

                GameObject eventListBase = Instantiate(eventListBaseObject);
                EventListMenuContent content = eventListBase.GetComponent<EventListMenuContent>();
                content.GetEventDataForFriend(friend, categoryParam, questId);
                Transform eventListBaseTrans = eventListBase.transform;
                eventListBaseTrans.parent = container.transform;
                eventListBaseTrans.localScale = new Vector3(1,1,1);
                TweenPosition eventListTween = eventListBase.GetComponent<TweenPosition>();
                eventListTween.from = new Vector3(0, -(setY*heightInterval)-1000, 0);
                eventListTween.to = new Vector3(0, -(setY*heightInterval), 0);
                delay += listDelayTime;
                eventListTween.delay = delay;
                eventListTween.duration = 0.3f;
                eventListTween.PlayForward();
                Debug.Log("Count ******* " + innerFor + " ********* " + (friends.Length-1));

                // The last row frees the barriers; there is no five-row cap here.
                if(i == visibleQuestList.Count-1)
                {
                    eventListTween.SetOnFinished(BarrierRelease);
                }

                setY++;
            }
        }
    }

    
    #endregion
    #region
    /// <summary>
    /// Lists only type 8 events, spaced by limitedEventHeightInterval.
    /// </summary>
    public void CreateLimitedEventList()
    {
        Debug.Log("CreateLimited *** ");
        eventScrollView.currentMomentum = Vector3.zero;
        SpringPanel spring = eventScrollView.GetComponent<SpringPanel>();
        if(spring != null)
        {
            spring.enabled = false;
        }

        if(container != null)
        {
            Destroy(container);
        }

        int setY = 0;
        float delay = 0.0f;
        container = Instantiate(objectBox);
        Transform containerTrans = container.transform;
        container.transform.parent = eventScrollView.transform;
        container.name = "Container";
        containerTrans.localScale = new Vector3(1f, 1f, 1f);
        containerTrans.localPosition = new Vector3(0f, 0f, 0f);
        // With no type 8 event there is no row, so the timer releases the tab barrier.
        if(!System.Array.Exists(eventQuests, q => q.type == 8))
        {
            StartCoroutine(TabBarrierRelease());
        }
        if(tabCenterChild.centeredObject.name == "LimitedEvent")
        {
            tweenBarrier.SetActive(true);
            // Used only for its count: with 3 type 8 events, the row with setY 2 frees the
            // barriers.
            List<EventQuestParam> limitedQuestList = new List<EventQuestParam>();
            for(int j = 0;j < eventQuests.Length;j++)
            {
                if(eventQuests[j].type == 8)
                {
                    limitedQuestList.Add(eventQuests[j]);
                }
            }

            for(int i = 0;i < eventQuests.Length;i++)
            {
                // As in the other lists, rows are built only while the LimitedEvent tab is
                // centered.
                if(eventQuests[i].type == 8)
                {
                    GameObject eventListBase = Instantiate(eventListBaseObject);
                    eventListBase.GetComponent<EventListMenuContent>().GetEventData(eventQuests[i]);
                    Transform eventListBaseTrans = eventListBase.transform;
                    eventListBaseTrans.parent = container.transform;
                    eventListBaseTrans.localScale = new Vector3(1,1,1);
                    TweenPosition eventListTween = eventListBase.GetComponent<TweenPosition>();
                    Debug.Log("Value ******** " + eventQuests[i].type);
                    eventListTween.from = new Vector3(0, -(setY*limitedEventHeightInterval)-1000, 0);
                    eventListTween.to = new Vector3(0, -(setY*limitedEventHeightInterval), 0);
                    delay += listDelayTime;
                    eventListTween.delay = delay;
                    eventListTween.duration = 0.3f;
                    eventListTween.PlayForward();

                    if(setY == limitedQuestList.Count-1)
                    {
                        eventListTween.SetOnFinished(BarrierRelease);
                    }

                    setY++;
                }
            }
        }
    }
    #endregion
    #region
    
    /// <summary>
    /// Tween finish callback that frees both barriers.
    /// </summary>
    private void BarrierRelease()
    {
        tweenBarrier.SetActive(false);
        tabBarrier.SetActive(false);
    }
    
    /// <summary>
    /// Disables only tabBarrier, 1.1 s after being started; tweenBarrier keeps its state.
    /// </summary>
    private IEnumerator TabBarrierRelease()
    {
        yield return new WaitForSeconds(1.1f);
        tabBarrier.SetActive(false);
    }

    #endregion
    #region
    /// <summary>
    /// Back footer callback that returns to QuestTopMenu.
    /// </summary>
    public void SetReturnScene()
    {
        Debug.Log("CallBack");
        UIManager.PrevScene("QuestTopMenu", true, null);
    }
    #endregion
    #region
    /// <summary>
    /// Chooses the starting tab: LimitedEvent if any event has type 8, else InSession. It sets
    /// prevCenterObject and tabScaleObject first, so Update sees no change on that tab and does not
    /// build the list a second time.
    /// </summary>
    private void InitMenu()
    {
        bool hasLimitedEvent = false;
        for(int i = 0;i < eventQuests.Length;i++)
        {
            if(eventQuests[i].type == 8)
            {
                hasLimitedEvent = true;
                break;
            }
        }

        if(hasLimitedEvent)
        {
            // CenterOn runs here and again through MoveCenter on the same transform.
            tabCenterChild.CenterOn(tabSliderObject[2]);
            prevCenterObject = tabSliderObject[2].gameObject;
            tabScaleObject = tabSliderObject[2].GetComponent<TweenScale>();
            tabScaleObject.PlayForward();
            MoveCenter(tabSliderObject[2].transform);

            CreateLimitedEventList();
        }
        else
        {
            tabCenterChild.CenterOn(tabSliderObject[0]);
            prevCenterObject = tabSliderObject[0].gameObject;
            tabScaleObject = tabSliderObject[0].GetComponent<TweenScale>();
            tabScaleObject.PlayForward();
            MoveCenter(tabSliderObject[0].transform);

            CreateInsessionList();
        }
        // 開いたタブを覚え直す (static は前に開いたときの値のまま)
        prevSelectTabName = prevCenterObject.name;
        tabNumBer = hasLimitedEvent ? 2 : 0;
        // Update starts reacting to a centered tab only from here, so the first list always comes
        // from InitMenu.
        isEventCreateFinish = true;
    }
    #endregion
    #region
    /// <summary>
    /// Public entry used by EventListTabContent to center a clicked tab.
    /// </summary>
    public void MoveCenter(Transform trans)
    {
        tabCenterChild.CenterOn(trans);
    }
    #endregion

    #region
    /// <summary>
    /// Opens DungeonChallengeMenu with the dungeon id passed for both id parameters and an empty
    /// room string.
    /// </summary>
    public void OnClickEventListContent(MstDungeon dungeon)
    {
        mst_DungeonData = dungeon;
        DungeonChallengeMenu.InitMenu(mst_DungeonData.id, mst_DungeonData.id, string.Empty);
        UIManager.NextScene("DungeonChallengeMenu", true, false, NextSceneInitialize);
    }

    private void NextSceneInitialize(UIBase menu)
    {
    }
    #endregion

    /// <summary>
    /// Opens DungeonMenu; the callback then builds its sections on the new menu instance.
    /// </summary>
    public void OnClickMainStoryButton()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f);
        UIManager.NextScene("DungeonMenu", true, false, MainStoryCallback);
    }

    private void MainStoryCallback(UIBase menu)
    {
        menu.GetComponent<DungeonMenu>().CreateSection();
    }
}
