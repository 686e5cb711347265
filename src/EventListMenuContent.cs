/*
 * Fills one row of the event list, either from an event quest (GetEventData) or from a friend in a
 * quest room (GetEventDataForFriend), and routes its click to the next scene. GetEventData turns
 * the event type into which panel is shown, a category sprite, a material icon and a countdown
 * label, and Update refreshes that countdown each frame. Type 8 rows show a banner texture loaded
 * from an asset bundle instead of the normal panel. The friend path looks up dungeon master data
 * by quest id, which OnClickEventListForFriend later uses with the friend's room.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EventListMenuContent : MonoBehaviour
{
    #region
    [SerializeField]
    private GameObject eventObject;
    [SerializeField]
    private GameObject friendObject;
    [SerializeField]
    private GameObject limitedObject;
    [SerializeField]
    private UITexture limitedEventTexture;
    [SerializeField]    
    private EventListMenu eventListMenu;
    [SerializeField]    
    private GameObject limitedOrGuerrillaObject;
    [SerializeField]    
    private GameObject dayOfWeekObject;
    [SerializeField]    
    private UISprite limitedOrGuerrillaSprite;
    [SerializeField]    
    private UISprite daySprite;
    [SerializeField]    
    private GameObject newObject;
    [SerializeField]    
    private UILabel timeLabel;
    [SerializeField]    
    private UILabel limitedTimeLabel;
    [SerializeField]    
    private UILabel dailyTitleLabel;
    [SerializeField]    
    private UILabel limitedOrGuerrillaTitleLabel;
    [SerializeField]    
    private GameObject materialIconBox;
    [SerializeField]    
    private UISprite materialIcon;
    // Dailyクエストのときにenabledをいじるもの
    [SerializeField]    
    private GameObject LimitedOrGuerrillaTitleObject;
    [SerializeField]    
    private GameObject DailyTitleObject;
    #endregion

    #region
    [SerializeField]
    private GameObject limitedOrGuerrillaObjectForFriend;
    [SerializeField]
    private GameObject dayOfWeekObjectForFriend;
    [SerializeField]
    private UILabel titleText;
    [SerializeField]
    private UILabel friendNameText;
    [SerializeField]
    private UILabel useStaminaText;
    [SerializeField]
    private UISprite limitedOrGuerrillaSpriteForFriend;
    [SerializeField]
    private UISprite daySpriteForFriend;

    /// <summary>
    /// Set only by GetEventData; friend rows leave it null, so Update does not refresh their time.
    /// </summary>
    private EventQuestParam eventQuestParam;
    private OtherUserParam eventQuestParamForFriend;
    /// <summary>
    /// Set by GetEventDataForFriend from the quest id and read when the friend row is clicked.
    /// </summary>
    private MstDungeon mst_Dungeon;
    #endregion

    // Use this for initialization
    void Start () 
    {
        
    }
	
    // Update is called once per frame
    void Update () 
    {
        // Runs every frame so the countdown keeps ticking; type 8 rows write to their own label
        // inside the limited panel.
        if(eventQuestParam != null)
        {
            if(eventQuestParam.type != 8)
            {
                SetLeftTime(timeLabel);
            }
            else if(eventQuestParam.type == 8)
            {
                SetLeftTime(limitedTimeLabel);
            }
        }
    }

    #region
    /// <summary>
    /// Hides the friend panel and picks one of three layouts: type 7 with the limited title, type 8
    /// with a banner, and all other types with the daily title.
    /// </summary>
    public void GetEventData(EventQuestParam eventData)
    {
        friendObject.SetActive(false);

        eventQuestParam = eventData;
        Debug.Log("EventQuestParam ***** " + eventQuestParam.type);

        // ここは ユニークの場合は別処理 !!
        if(eventQuestParam.type == 7)
        {
            eventObject.SetActive(true);
            LimitedOrGuerrillaTitleObject.SetActive(true);
            DailyTitleObject.SetActive(false);
            limitedOrGuerrillaTitleLabel.text = eventQuestParam.name;
            SetLeftTime(timeLabel);
        }
        else if(eventQuestParam.type == 8)
        {
            // The banner loads asynchronously; if it is not found, loadTexture hides limitedObject
            // again.
            eventObject.SetActive(false);
            limitedObject.SetActive(true);
            Debug.Log("TextureSet *********** ");
            StartCoroutine(loadTexture(eventQuestParam.banner, limitedEventTexture));
            SetLeftTime(limitedTimeLabel);
        }
        else
        {
            eventObject.SetActive(true);
            LimitedOrGuerrillaTitleObject.SetActive(false);
            DailyTitleObject.SetActive(true);
            dailyTitleLabel.text = eventQuestParam.name;
            SetLeftTime(timeLabel);
        }

        // ここはパラメータのクエストカテゴリで分岐表示するだけなのでOK
        SetQuestCategory(eventQuestParam.type);
    }
    #endregion
    #region
    /// <summary>
    /// Shows only the friend panel. eventParam must not be null, and questID must resolve to a
    /// dungeon, since need_stamina is read from it right away.
    /// </summary>
    public void GetEventDataForFriend(OtherUserParam eventData, EventQuestParam eventParam, int questID)
    {
        mst_Dungeon = ModelManager.MasterDataModel.GetMstDungeon(questID);
        eventQuestParamForFriend = eventData;
        eventObject.SetActive(false);
        limitedObject.SetActive(false);
        friendObject.SetActive(true);
        if(eventParam.type == 7 || eventParam.type == 8)
        {
            limitedOrGuerrillaObjectForFriend.SetActive(true);
        }
        else
        {
            limitedOrGuerrillaObjectForFriend.SetActive(false);    
        }
        titleText.text = eventParam.name;
        // Stamina is shown as a cost: need_stamina 10 gives "-10".
        useStaminaText.text = "-" + mst_Dungeon.need_stamina;
        friendNameText.text = eventData.name;
        SetQuestCategoryForFriend(eventParam.type);
    }
    #endregion
    #region
    //推奨レベルと消費スタミナをセット
    private void SetDungeonLabel(EventQuestDataParam data, UILabel level, UILabel stamina)
    {
        // Fills recommended level and stamina cost from the dungeon master entry for data.id.
        MstDungeon temp_DungeonData = ModelManager.MasterDataModel.GetMstDungeon(data.id);
        
        level.text = temp_DungeonData.recommended_level.ToString();
        stamina.text = "-" + temp_DungeonData.need_stamina.ToString();
    }
    #endregion
    private void SetClearIcon(bool isClear, GameObject clearIcon)
    {
        clearIcon.SetActive(isClear);
    }

    #region
    //イベントのカテゴリ（クエストのカテゴリと同じやで）
    private void SetQuestCategory(int id)
    {
        string categoryStr = "quest_event_part";
        bool isLimitedEvent = false;
        materialIconBox.SetActive(true);
        SetDailyQuestSprite(eventQuestParam.quest_genre, id);
        switch(id)
        {
            case 1:
                categoryStr += "02";//"General";
                break;
            case 2:
                categoryStr += "03";//"DEX UP";
                break;
            case 3:
                categoryStr += "04";//"SPD UP";
                break;
            case 4:
                categoryStr +=  "05";//"VIT UP";
                break;
            case 5:
                categoryStr +=  "06";//"LUK UP";
                break;
            case 6:
                // Type 6 uses the local clock: on Sunday the suffix is "09", on other days "07".
                if(System.DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                {
                    categoryStr += "09";//"Guerrilla";
                }
                else
                {
                    categoryStr += "07";//"Daily";              
                }
                break;
            case 7:
                categoryStr += "11";//"Limited";
                isLimitedEvent = true;
                materialIconBox.SetActive(false);
                break;
            case 8:
                categoryStr += "10";//"Special UP";
                isLimitedEvent = true;
                materialIconBox.SetActive(false);
                break;
        }
        // Types 7 and 8 use the limited sprite at (-2, 2); others use the day sprite at (-30, 0).
        // Both are sized to the atlas sprite's own width and height.
        if(isLimitedEvent)
        {
            limitedOrGuerrillaObject.SetActive(true);
            dayOfWeekObject.SetActive(false);

            limitedOrGuerrillaSprite.spriteName = categoryStr;
            UISpriteData spriteData = limitedOrGuerrillaSprite.GetAtlasSprite();
            var rect = limitedOrGuerrillaSprite.GetComponent<UIRect>();
            rect.SetRect( 0, 0, spriteData.width, spriteData.height);
            limitedOrGuerrillaSprite.transform.localPosition = new Vector3(-2,2,0);
        }
        else
        {
            limitedOrGuerrillaObject.SetActive(false);
            dayOfWeekObject.SetActive(true);

            daySprite.spriteName = categoryStr;
            UISpriteData spriteData = daySprite.GetAtlasSprite();
            var rect = daySprite.GetComponent<UIRect>();
            rect.SetRect( 0, 0, spriteData.width, spriteData.height);
            daySprite.transform.localPosition = new Vector3(-30,0,0);
        }
    }
    #endregion
    #region
    /// <summary>
    /// Same name mapping as SetQuestCategory, applied to the friend panel's sprites and without a
    /// material icon.
    /// </summary>
    private void SetQuestCategoryForFriend(int id)
    {
        string categoryStr = "quest_event_part";
        bool isLimitedEvent = false;
        switch(id)
        {
            case 1:
                categoryStr += "02";//"General";
                break;
            case 2:
                categoryStr += "03";//"DEX UP";
                break;
            case 3:
                categoryStr += "04";//"SPD UP";
                break;
            case 4:
                categoryStr +=  "05";//"VIT UP";
                break;
            case 5:
                categoryStr +=  "06";//"LUK UP";
                break;
            case 6:
                if(System.DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                {
                    categoryStr += "09";//"Guerrilla";
                }
                else
                {
                    categoryStr += "07";//"Daily";              
                }
                break;
            case 7:
                categoryStr += "11";//"Limited";
                isLimitedEvent = true;
                break;
            case 8:
                categoryStr += "10";//"Special UP";
                isLimitedEvent = true;
                break;
        }
        if(isLimitedEvent)
        {
            limitedOrGuerrillaObjectForFriend.SetActive(true);
            dayOfWeekObjectForFriend.SetActive(false);

            limitedOrGuerrillaSpriteForFriend.spriteName = categoryStr;
            UISpriteData spriteData = limitedOrGuerrillaSpriteForFriend.GetAtlasSprite();
            var rect = limitedOrGuerrillaSpriteForFriend.GetComponent<UIRect>();
            rect.SetRect( 0, 0, spriteData.width, spriteData.height);
            limitedOrGuerrillaSpriteForFriend.transform.localPosition = new Vector3(-2,2,0);
        }
        else
        {
            limitedOrGuerrillaObjectForFriend.SetActive(false);
            dayOfWeekObjectForFriend.SetActive(true);

            daySpriteForFriend.spriteName = categoryStr;
            UISpriteData spriteData = daySpriteForFriend.GetAtlasSprite();
            var rect = daySpriteForFriend.GetComponent<UIRect>();
            rect.SetRect( 0, 0, spriteData.width, spriteData.height);
            daySpriteForFriend.transform.localPosition = new Vector3(-30,0,0);
        }
    }
    #endregion
    #region
    /// <summary>
    /// Remaining seconds are end_time_second minus the seconds since get_time, or minus 0 without
    /// get_time. Example: end 7200, fetched 1800 s ago, gives 5400 s, shown as "01:30:00". Type 8
    /// adds days: 90061 s gives "01日01:01:01". Without days, only the hour within the day is shown,
    /// so 90000 s shows "01:00:00". A zero or negative span shows the zero form.
    /// </summary>
    public void SetLeftTime(UILabel label)
    {
        if (eventQuestParam.end_time_second > 0)
        {
            int secondDelta = eventQuestParam.get_time.HasValue ? (int)(DateTime.Now - eventQuestParam.get_time.Value).TotalSeconds : 0;
            TimeSpan span = new TimeSpan(0, 0, eventQuestParam.end_time_second - secondDelta);

            if (eventQuestParam.type == 8)
            {
                if(span.TotalSeconds > 0)
                {
                    label.text = string.Format("{0:D2}日{1:D2}:{2:D2}:{3:D2}", span.Days, span.Hours, span.Minutes, span.Seconds);
                }
                else
                {
                    label.text = "00日00:00:00";
                }
            }
            else
            {
                if(span.TotalSeconds > 0)
                {
                    label.text = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
                }
                else
                {
                    label.text = "00:00:00";
                }
            }
        }
        else
        {
            // With no end time, the zero form is that of the countdown: with days for type 8
            // only.
            if(eventQuestParam.type != 8)
            {
                label.text = "00:00:00";
            }
            else
            {
                label.text = "00日00:00:00";
            }
        }
    }
    #endregion
    #region
    /// <summary>
    /// Categories 6 and 7 show "money" at full size and return. Otherwise genres 11 to 15 choose a
    /// material sprite, any other genre keeps the current sprite name, and the icon is scaled to 60
    /// percent: a 100x80 sprite becomes 60x48.
    /// </summary>
    private void SetDailyQuestSprite(int _id, int _category)
    {
        UIRect rect = null;
        UISpriteData spriteData = null;
        if(_category == 6  || _category == 7) // レアデイリーはお金をだす
        {
            materialIcon.spriteName = "money";
            spriteData = materialIcon.GetAtlasSprite();
            rect = materialIcon.GetComponent<UIRect>();
            rect.SetRect( 0, 0, spriteData.width, spriteData.height);
            materialIcon.transform.localPosition = Vector3.zero;
            return;
        }
        switch(_id)
        {
            case 11:
                materialIcon.spriteName = "work_material_flower";
                break;
            case 12:
                materialIcon.spriteName = "work_material_stone";
                break;
            case 13:
                materialIcon.spriteName = "work_material_cloth";
                break;
            case 14:
                materialIcon.spriteName = "work_material_fur";
                break;
            case 15:
                materialIcon.spriteName = "work_material_metal";
                break;
            default:
                break;
        }

        spriteData = materialIcon.GetAtlasSprite();
        rect = materialIcon.GetComponent<UIRect>();
        rect.SetRect( 0, 0, spriteData.width * 0.6f, spriteData.height * 0.6f);
        materialIcon.transform.localPosition = Vector3.zero;
    }
#endregion
    #region
    /// <summary>
    /// Hands the event to DungeonDifficultyMenu through its static method before switching scene.
    /// </summary>
    public void OnClickEventList()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f);
        DungeonDifficultyMenu.GetEventData(eventQuestParam);
        UIManager.NextScene("DungeonDifficultyMenu", true, false, null);
    }
    #endregion
    #region
    public void OnClickEventListForFriend()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Decide, 0f, 1f);
        // A null room is passed on as an empty string.
        DungeonChallengeMenu.InitMenu(mst_Dungeon.id, mst_Dungeon.id, (eventQuestParamForFriend.room != null) ? eventQuestParamForFriend.room : string.Empty);
        UIManager.NextScene("DungeonChallengeMenu", true, false, null);
    }
    #endregion

    private void EventListCallback(UIBase menu)
    {
    }

    /// <summary>
    /// Loads the asset bundle named "EventBanner_quest_" plus bannerName. If no texture comes back,
    /// the whole limited panel is hidden rather than left without a banner.
    /// </summary>
    IEnumerator loadTexture(string bannerName, UITexture targetTex)
    {
        Texture loadTex = null;
        string firstPath = "EventBanner_quest_";
        List<string> loadList = new List<string>();
        loadList.Add(firstPath + bannerName);
        yield return AssetBundleManager.LoadAssetsStart (loadList, (String filename, AssetBundle ab) => {
            loadTex = ab.mainAsset as Texture;
        });

        if(loadTex != null)
        {
            targetTex.mainTexture = loadTex;
        }
        else
        {
            Debug.Log("バナーがなかったぜ。 " + bannerName);
            limitedObject.SetActive(false);
        }
    }
}
