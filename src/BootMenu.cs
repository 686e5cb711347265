/*
 * Runs the boot screen. The first time it opens in an app run, it fades in two logos and a notice
 * with system voices, then shows the title with music and a pulsing touch prompt. A home-button
 * tap checks the help master version. It shows an agreement overlay, and a registration overlay
 * when no Guid is stored, or it logs in directly. After login it fetches items and starts every
 * asset manager loading; Update then fills a gauge each frame from their finish flags while
 * isLoading is set. When master data, models and the gauge are complete, it moves to the tutorial
 * or the next menu. isAlreadyTap and the two button masks are set on the way in and cleared on
 * each declined agreement or registration and each failed login, so the button works again.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using System.Text;
using System.Security.Cryptography;

///ブートメニュー
public class BootMenu : UIBase
{
    //審査状況で非表示にしたいオブジェクト
    [SerializeField]
    private GameObject appleReviewModeTargetObj;

    private bool enableSkipTouch = true;

    private bool enableSkipNotice = false;


    /// <summary>
    /// Pairs an actor with its three system voice paths, kept in the order they are played.
    /// </summary>
    private class SystemVoiceData
    {
        public ActorName actorName;
        public string[] voiceName;

        public SystemVoiceData(ActorName _actorName, string _voiceName1, string _voiceName2, string _voiceName3)
        {
            actorName = _actorName;
            voiceName = new string[] { _voiceName1, _voiceName2, _voiceName3 };
        }

    }

    [SerializeField] private UISprite ElsanorLogo = null;
    [SerializeField] private UISprite ValnovanLogo = null;
    [SerializeField] private UISprite LogoBack = null;

    [SerializeField] private UISprite FadeOutImg = null;
    [SerializeField] private GameObject NoticeObj = null;
    [SerializeField] private UISprite copyRightLabel = null;

    [SerializeField] private UISprite TitleBG = null;

    //起動ボタン用マスクオブジェクト
    [SerializeField] private GameObject buttonMask = null;
    [SerializeField] private GameObject buttonMask2 = null;

    [SerializeField] private UISprite TitleLogo = null;

    [SerializeField] private UILabel apiLabel = null;

    [SerializeField] private GameObject labelFrame = null;

    /// <summary>
    /// Volumes come from Config in InitMenu; the BGM starts with the title and the SE when loading
    /// begins in sceneChange.
    /// </summary>
    [SerializeField] private AudioSource titleBGM = null;
    [SerializeField] private AudioSource titleSE = null;

    [SerializeField] private GameObject gaugeObject = null;
    [SerializeField] private UISprite gaugeSprite = null;
    [SerializeField] private UILabel gaugeMaxLabel = null;
    [SerializeField] private UILabel nowGaugeLabel = null;

    [SerializeField] private GameObject touchLabel = null;

    /// <summary>
    /// Chooses DebugMenu over HomeMenu at the end of LoadingData and is cleared afterwards.
    /// </summary>
    private bool isDebugMode = false;

    //ロード中かどうか
    private bool isLoading = false;

    //ゲージの現在位置
    private float nowPct;

    //２重起動防止
    private bool isAlreadyTap = false;

    [SerializeField]
    private GameObject animationObj;
    private bool endFlg;
    private float time1;
    /// <summary>
    /// Fifteen actors rotated by Config.systemVoiceCounter in playVoice; the constructor always
    /// builds three paths, so index 2 is the last clip of a set.
    /// </summary>
    private SystemVoiceData[] systemVoiceName = new SystemVoiceData[] {

        new SystemVoiceData(ActorName.ALBERT , "SystemVoice/alber_sys_00001_00", "SystemVoice/alber_sys_00003_00", "SystemVoice/alber_sys_00004_00"),
        new SystemVoiceData(ActorName.DASENKA ,"SystemVoice/dasen_sys_00001_00", "SystemVoice/dasen_sys_00003_00", "SystemVoice/dasen_sys_00004_00" ),
        new SystemVoiceData(ActorName.FRITZ ,"SystemVoice/fritz_sys_00001_00", "SystemVoice/fritz_sys_00003_00", "SystemVoice/fritz_sys_00004_00" ),
        new SystemVoiceData(ActorName.GAUDI ,"SystemVoice/gaudi_sys_00001_00", "SystemVoice/gaudi_sys_00003_00", "SystemVoice/gaudi_sys_00004_00" ),
        new SystemVoiceData(ActorName.KLUGER ,"SystemVoice/kluge_sys_00001_00", "SystemVoice/kluge_sys_00003_00", "SystemVoice/kluge_sys_00004_00" ),
        new SystemVoiceData(ActorName.LILY ,"SystemVoice/lily_sys_00001_00", "SystemVoice/lily_sys_00003_00", "SystemVoice/lily_sys_00004_00" ),
        new SystemVoiceData(ActorName.MISAKI ,"SystemVoice/misak_sys_00001_00", "SystemVoice/misak_sys_00003_00", "SystemVoice/misak_sys_00004_00" ),
        new SystemVoiceData(ActorName.ROWE ,"SystemVoice/noel_sys_00001_00", "SystemVoice/noel_sys_00003_00", "SystemVoice/noel_sys_00004_00" ),
        new SystemVoiceData(ActorName.NUNNALLY ,"SystemVoice/nunly_sys_00001_00", "SystemVoice/nunly_sys_00003_00", "SystemVoice/nunly_sys_00004_00" ),
        new SystemVoiceData(ActorName.POPOTA ,"SystemVoice/popo_sys_00001_00", "SystemVoice/popo_sys_00003_00", "SystemVoice/popo_sys_00004_00" ),
        new SystemVoiceData(ActorName.RANATE ,"SystemVoice/ranet_sys_00001_00", "SystemVoice/ranet_sys_00003_00", "SystemVoice/ranet_sys_00004_00" ),
        new SystemVoiceData(ActorName.SINGH ,"SystemVoice/sing_sys_00001_00", "SystemVoice/sing_sys_00003_00", "SystemVoice/sing_sys_00004_00" ),
        new SystemVoiceData(ActorName.TEODOR ,"SystemVoice/theo_sys_00001_00", "SystemVoice/theo_sys_00003_00", "SystemVoice/theo_sys_00004_00" ),
        new SystemVoiceData(ActorName.TIBERIUS ,"SystemVoice/tibe_sys_00001_00", "SystemVoice/tibe_sys_00003_00", "SystemVoice/tibe_sys_00004_00" ),
        new SystemVoiceData(ActorName.XENA ,"SystemVoice/xena_sys_00001_00", "SystemVoice/xena_sys_00003_00", "SystemVoice/xena_sys_00004_00" ),

    };

    /// <summary>
    /// Timings in seconds for touchMessageAnimation: speed1 is the hidden pause, speed2 the fade-in
    /// duration, speed2_2 the wait before fading out, and speed3 the fade-out and grow duration.
    /// </summary>
    public float speed1 = 1f;
    public float speed2 = 0.5f;
    public float speed2_2 = 1f;
    public float speed3 = 1f;
    /// <summary>
    /// Scale the touch prompt grows to while it fades out.
    /// </summary>
    public Vector3 tartgetScale = new Vector3(1.2f, 1.5f, 1.5f);

    // ロード中か、メモリ不足などで破損してないかなどを調べるときに使う。
    private enum LoadItem : int
    {
        Effect,
        Sound,
        Factory,
        Material,
        Recipe,
        Avatar,
        Actor,
        Genie,
        Enemy,
        Tips,
        Common,
        Skill,
        MAX
    }

    // ロード状態
    private bool[] isFinished = new bool[(int)LoadItem.MAX];

    protected override void Awake()
    {
        // Hidden from the start; the version response in OnOpenUI shows it unless the reported
        // status is 2, and a failed request leaves it hidden.
        appleReviewModeTargetObj.SetActive(false);
    }

    /// <summary>
    /// 画面の開始直後に呼ばれる
    /// </summary>
	public override IEnumerator OnOpenUI()
	{
		base.OnOpenUI();
        // The masks cover the start buttons only while a login attempt runs; versionCheck turns
        // them on.
        this.buttonMask.SetActive(false);
        this.buttonMask2.SetActive(false);

        this.enableSkipTouch = true;
        this.enableSkipNotice = false;

        // The lambdas run when the request answers, so this object's visibility can change after
        // the title is already on screen.
        ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetVersionInfo("1.0.14",
            (VersionInfoParam res) =>
            {
                if (res.status == 2)
                {
                    this.appleReviewModeTargetObj.SetActive(false);
                }
                else
                {
                    this.appleReviewModeTargetObj.SetActive(true);
                }
            }
            ,
            (Dictionary<string, object> dic) =>
            {
                Debug.Log("アプリの審査状況の確認ができませんでした");
            }));

        if (SoundManager.Instance != null)
            SoundManager.StopBGM();

        // Clearing Initialized makes Update run InitMenu and start the title sequence on the first
        // frame UIManager reports polling.
        Initialized = false;

        StartCoroutine(touchMessageAnimation());
        yield break;
    }

    public override IEnumerator OnCloseUI()
    {
        // touchMessageAnimation checks this only at the top of its loop, so the current pulse
        // cycle finishes first.
        endFlg = true;
        yield break;
    }

    protected override void Start()
    {
        base.Start();

        // Starts fully transparent; its TweenAlpha brings it in during the title part of
        // titleAnimationStart.
        this.TitleLogo.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);

    }

    protected override void Update()
    {

        // Nothing else in Update runs before initialization, and initialization waits for
        // UIManager.isPolling.
        if (!Initialized)
        {
            if (UIManager.isPolling)
            {

                ModelManager.MenuDataModel.ClearCache();

                InitMenu();
                // Started by name so that this name-based StopCoroutine can halt an earlier run,
                // such as one restarted by the skip tap below.
                StopCoroutine("titleAnimationStart");
                StartCoroutine("titleAnimationStart", firstLoad);

                Initialized = true;
            }

            return;
        }

        if (isLoading)
        {
            // Runs every frame once sceneChange sets isLoading, driving the gauge that LoadingData
            // waits on.
            GaugeCheck();
        }
        else
        {
            //タッチ処理
            if (Input.GetMouseButton(0))
            {
                // enableSkipNotice is true only while the notice shows during the first-run
                // sequence. The restart goes straight to the title because firstLoad is already
                // false. The restarted run clears the flag before its first yield, so a held
                // button restarts it only once.
                if (this.enableSkipNotice)
                {
                    StopCoroutine("titleAnimationStart");
                    StartCoroutine("titleAnimationStart", firstLoad);
                }
            }

        }


    }
    #region  initialize

    /// /////////////////////画面初期化////////////////////////
    private void InitMenu()
    {
        this.copyRightLabel.gameObject.SetActive(true);
        // Zero-duration tweens set alpha at once: both logos, the fade image and the notice become
        // transparent, while LogoBack is opaque and hides the title until the sequence turns it
        // off.
        TweenAlpha.Begin(this.ElsanorLogo.gameObject, 0, 0);
        TweenAlpha.Begin(this.ValnovanLogo.gameObject, 0, 0);
        TweenAlpha.Begin(this.LogoBack.gameObject, 0, 1);
        TweenAlpha.Begin(this.FadeOutImg.gameObject, 0, 0);
        TweenAlpha.Begin(this.NoticeObj, 0, 0);
        Config.LoadConfig();

        // Volumes read here are applied once to the title's own audio sources.
        titleBGM.volume = Config.bgmVolume;
        titleSE.volume = Config.seVolume;

        //ゲージ初期化
        nowPct = 0;
    }
    #endregion

    /// <summary>
    /// index picks one of the actor's three clips: 0 plays with the first logo, 1 with the second
    /// logo and 2 with the title.
    /// </summary>
    private void playVoice(int index,float delay)
    {
        // The shared counter picks the actor in rotation. With 15 entries, a counter of 16 selects
        // entry 1. It advances after the title clip, so one run plays one actor's set.
        int actorIndex = Config.systemVoiceCounter % systemVoiceName.Length;
        var voicePath = systemVoiceName[actorIndex].voiceName[index];
        var actorName = systemVoiceName[actorIndex].actorName;

        AudioClip voice = Resources.Load<AudioClip>(voicePath);
        // Each call adds its own AudioSource component, so clips started close together can
        // overlap.
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();

        float actorGroupVolume = SoundManager.GetCharaVoiceVolume((int)actorName);

        audioSource.clip = voice;
        // The final volume is the global voice volume times the actor's group volume, e.g. 0.8 ×
        // 0.5 gives 0.4.
        audioSource.volume = Config.voiceVolume * actorGroupVolume;
        audioSource.PlayDelayed(delay);
        // 鳴り終わるまで残す
        Destroy(audioSource, delay + voice.length);

        if (index == systemVoiceName[actorIndex].voiceName.Length - 1)
        {
            // The incremented counter reaches storage through the SaveConfig at the end of
            // titleAnimationStart.
            Config.systemVoiceCounter++;
        }
    }

    /// <summary>
    /// Static, so it outlives any BootMenu instance for the whole run; the logo sequence plays only
    /// the first time the boot screen opens.
    /// </summary>
    private static bool firstLoad = true;

    private IEnumerator titleAnimationStart()
    {
        // Reloaded so that playVoice reads the stored voice counter and volumes.
        Config.LoadConfig();
        gaugeObject.SetActive(false);
        touchLabel.SetActive(false);
        TitleLogo.GetComponent<TweenAlpha>().ResetToBeginning();
        TitleLogo.GetComponent<TweenPosition>().ResetToBeginning();
        if (firstLoad)
        {
            // Cleared before the first yield, so a restart by the skip tap takes the title-only
            // path.
            firstLoad = false;
            ElsanorLogo.gameObject.SetActive(true);
            ValnovanLogo.gameObject.SetActive(true);
            LogoBack.gameObject.SetActive(true);
            NoticeObj.gameObject.SetActive(true);

            // First-run timeline: 1 s pause, the first logo for 2 s plus a 1 s gap, the second
            // logo the same, the notice for 5 s, then a 1 s fade of the fade image to opaque;
            // about 13 s before the title part below.
            yield return new WaitForSeconds(1.0f);

            playVoice(0, 0.2f);

            TweenAlpha.Begin(this.ElsanorLogo.gameObject, 0.5f, 1);
            yield return new WaitForSeconds(2.0f);

            TweenAlpha.Begin(this.ElsanorLogo.gameObject, 0.5f, 0);
            yield return new WaitForSeconds(1.0f);

            playVoice(1, 0.2f);

            TweenAlpha.Begin(this.ValnovanLogo.gameObject, 0.5f, 1);
            yield return new WaitForSeconds(2.0f);

            TweenAlpha.Begin(this.ValnovanLogo.gameObject, 0.5f, 0);
            yield return new WaitForSeconds(1.0f);

            // From here until the title part clears it, a held tap in Update restarts the
            // coroutine. The restart skips the rest, and the fade image becomes opaque at once
            // instead of over 1 s.
            this.enableSkipNotice = true;
            TweenAlpha.Begin(this.NoticeObj.gameObject, 0.5f, 1);
            yield return new WaitForSeconds(5.0f);

            TweenAlpha.Begin(this.FadeOutImg.gameObject, 1.0f, 1);
            yield return new WaitForSeconds(1.0f);


            // The config is saved here, before the title.
            Config.SaveConfig();
        }
        // Reached on every run, first or restarted: the logo objects are hidden and skipping is
        // turned off before the title appears.
        this.ElsanorLogo.gameObject.SetActive(false);
        this.ValnovanLogo.gameObject.SetActive(false);
        this.LogoBack.gameObject.SetActive(false);
        this.NoticeObj.gameObject.SetActive(false);

        this.enableSkipTouch = false;
        this.enableSkipNotice = false;

        // Zero duration makes the fade image opaque at once, covering the title while it is set up
        // behind it.
        TweenAlpha.Begin(this.FadeOutImg.gameObject, 0f, 1);
        yield return new WaitForSeconds(0.5f);
        titleBGM.Play();

        touchLabel.SetActive(true);

        // Reset before playing, so a restarted run replays the logo tweens from their start rather
        // than from where the interrupted run left them.
        TitleLogo.GetComponent<TweenAlpha>().ResetToBeginning();
        TitleLogo.GetComponent<TweenPosition>().ResetToBeginning();

        TitleLogo.GetComponent<TweenAlpha>().PlayForward();
        TitleLogo.GetComponent<TweenPosition>().PlayForward();

        labelFrame.SetActive(true);
        this.apiLabel.enabled = true;
        this.apiLabel.text = VersionCheck.GetAppVersion();

        // Clip 2 completes the actor's set, so playVoice advances the rotation counter here.
        playVoice(2, 1.0f);

        // The fade image clears over 1 s to reveal the title; the coroutine waits only 0.5 s of it
        // before saving.
        TweenAlpha.Begin(this.FadeOutImg.gameObject, 1f, 0);
        yield return new WaitForSeconds(0.5f);
        Config.SaveConfig();


    }

    /// /////////////////////タッチ処理////////////////////////
    #region  Touch

    /// <summary>
    /// ホームボタン押下時のイベント
    /// </summary>
    public void OnClickedHomeButton()
    {
        // isAlreadyTap blocks repeated taps until a decline or a failed login clears it.
        if (isAlreadyTap == false)
        {

            isAlreadyTap = true;

            TweenAlpha.Begin(this.ElsanorLogo.gameObject, 0f, 0);
            TweenAlpha.Begin(this.ValnovanLogo.gameObject, 0f, 0);
            // LogoBack is made transparent here too, unlike InitMenu, which leaves it opaque.
            TweenAlpha.Begin(this.LogoBack.gameObject, 0f, 0);
            TweenAlpha.Begin(this.FadeOutImg.gameObject, 0f, 0);
            StartCoroutine(versionCheck());


        }
    }

    /// <summary>
    /// Runs after the agreement is accepted. With no stored Guid it opens the registration overlay
    /// and goes on only if the user decides. With a Guid it logs in directly. Each refusal or
    /// failed login re-enables the home button.
    /// </summary>
    private IEnumerator SetName()
    {
        if (string.IsNullOrEmpty(MenuDataModel.Instance.Guid))
        {
            yield return UIManager.LoadOverlay("UserRegistrationMenu", "Overlay", (GameObject obj) =>
                {
                    UserRegistrationMenu cs = obj.GetComponent<UserRegistrationMenu>();
                    cs.setDelegate((bool decideFlg) =>
                        {
                            if (decideFlg)
                            {
                                StartCoroutine(sceneChange());
                            }
                            else
                            {
                                this.isAlreadyTap = false;
                                this.buttonMask.SetActive(false);
                                this.buttonMask2.SetActive(false);
                            }
                        });
                }, false);
        }
        else
        {
            yield return StartCoroutine(login());

            // login clears uParam before its request, so a non-null value here means this login
            // returned a user.
            if (ModelManager.UserDataModel.uParam != null)
            {
                StartCoroutine(sceneChange());
            }
            else
            {
                this.isAlreadyTap = false;
                this.buttonMask.SetActive(false);
                this.buttonMask2.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Holds the connecting mask for the whole check, with auto-delete switched off until the end,
    /// then decides between the agreement path and a direct login.
    /// </summary>
    private IEnumerator versionCheck()
    {

        this.buttonMask.SetActive(true);
        this.buttonMask2.SetActive(true);
        MenuDataModel.Instance.IsAutoDeleteConnetingMask = false;
        UIManager.ConnectingMask(true);

        MstHelp[] mstHelp = null;
        int version = 0;

        yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetHelpMaster(2,
            (GetHelpMasterParam res) =>
            {
                mstHelp = res.help_data;
                // The loop keeps the version of the last entry, not the highest: entries with
                // versions 3 then 2 give 2. If the callback does not run or the list is empty,
                // version stays 0.
                foreach (var data in mstHelp)
                {
                    version = data.version;
                }
            }));

        Debug.Log("バージョン確認枠");
        // The agreement is shown for a user without a Guid, or whenever the stored version differs
        // from the help master's, e.g. stored 4 against 5.
        if (string.IsNullOrEmpty(MenuDataModel.Instance.Guid) || Config.version != version)
        {
            if (string.IsNullOrEmpty(MenuDataModel.Instance.Guid))
            {
                // Only a user without a Guid has the config reset, and this happens before the
                // agreement is answered.
                Config.ResetConfig();
            }


            Coroutine setNameCoroutine = null;

            yield return UIManager.LoadOverlay("AgreementMenu", "Overlay", (GameObject obj) =>
                {
                    AgreementMenu cs = obj.GetComponent<AgreementMenu>();
                    cs.setDelegate((bool agreeFlg) =>
                    {
                        if (agreeFlg)
                        {

                            // Only an agreement stores the help version, so a declined one is shown again.
                            Config.version = version;
                            Config.SaveConfig();
                            setNameCoroutine = StartCoroutine(this.SetName());

                        }
                        else
                        {
                            this.isAlreadyTap = false;
                            this.buttonMask.SetActive(false);
                            this.buttonMask2.SetActive(false);
                        }
                    });
                }, false);


            // setNameCoroutine is set only inside the agreement callback; if the user has not
            // answered yet it is null here, and yielding null waits a single frame.
            yield return setNameCoroutine;
        }
        else
        {
            // A known user with a matching version skips the agreement and logs in.
            yield return StartCoroutine(login());

            if (ModelManager.UserDataModel.uParam != null)
            {
                StartCoroutine(sceneChange());
            }
            else
            {
                this.isAlreadyTap = false;
                this.buttonMask.SetActive(false);
                this.buttonMask2.SetActive(false);
            }
        }
        // Restores automatic mask handling and hides the connecting mask.
        MenuDataModel.Instance.IsAutoDeleteConnetingMask = true;
        UIManager.ConnectingMask(false);
        yield break;
    }

    private IEnumerator login()
    {

        UIManager.ConnectingMask(true);

        // Cleared first so callers can tell success by a non-null uParam afterwards.
        ModelManager.UserDataModel.uParam = null;

        yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.Login(MenuDataModel.Instance.Guid,
            (UserParam res) =>
            {
                //ユーザーから招待コードを取得し設定
                if (string.IsNullOrEmpty(Config.inviteCode_For_ContactUs))
                {
                    // Kept from the first successful login only, and saved so the contact mail can
                    // include it later.
                    Config.inviteCode_For_ContactUs = res.invite_code;
                    Config.SaveConfig();
                }

                ModelManager.UserDataModel.uParam = res; 
            }));


        UIManager.ConnectingMask(false);

    }

    /// <summary>
    /// Fetches the item list, then puts Update into gauge mode and hands control to LoadingData,
    /// which moves on to the next scene. The avatar equip dictionary is set from uParam only after
    /// LoadingData returns.
    /// </summary>
    private IEnumerator sceneChange()
    {

        UIManager.ConnectingMask(true);

        //使用アイテムを取得
        yield return ModelManager.SetCoroutine(ModelManager.MenuDataModel.GetItems(
        (GetItemsResponseParam res) =>
        {
            ModelManager.UserDataModel.setItemList(res.items);
            UIManager.ConnectingMask(false);
        }));


        isLoading = true;
        gaugeObject.SetActive(true);
        touchLabel.SetActive(false);
        // Only the percentage label is updated by GaugeCheck; the max label stays blank.
        gaugeMaxLabel.text = string.Empty;

        titleSE.Play();

        yield return StartCoroutine(LoadingData());
        UserDataModel.Instance.SetAvatarEquipDict(ModelManager.UserDataModel.uParam.characters);

    }

    public void OnClickdedInheritanceButton()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Decide);
        UIManager.LoadOverlay("InheritanceMenu", "Overlay", null, false);
    }

    public void OnClickdedOfficialSiteButton()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Decide);
        Application.OpenURL(MainSystem.OFFICIAL_SITE_URL);
    }

    public void OnClickedContactUsButton()
    {
        SoundManager.PlaySEWithSeNo(SeNo.Decide);
        UIManager.LoadOverlay("PopUpSelectMenu", "Overlay", (GameObject obj) =>
        {
            PopUpSelectMenu cs = obj.GetComponent<PopUpSelectMenu>();

            cs.setPopMenu_simple(
                (PopUpSelectMenu.EPopUpEnum answer) =>
                {
                    if (answer == PopUpSelectMenu.EPopUpEnum.YES)
                    {

                        // The body always asks for the inquiry text; when an invite code is
                        // stored, it also adds the code as the user's ID with a note not to delete
                        // it.
                        var tempStr = string.Empty;
                        if (string.IsNullOrEmpty(Config.inviteCode_For_ContactUs))
                        {
                            tempStr += "・お問い合わせ内容" +
                                       "\nこちらにお問い合わせ内容を記入してください";
                        }
                        else
                        {
                            tempStr += "・お問い合わせ内容" +
                                        "\nこちらにお問い合わせ内容を記入してください";
                            tempStr += "\n\n\n\n・あなたのID" +
                                        "\n" + Config.inviteCode_For_ContactUs +
                                       "\n※あなたのIDはお問い合わせの際に必要になりますので" +
                                       "\n削除しないで下さい";
                        }

                        // Sent with a fixed subject; the popup has already confirmed that a mail
                        // app will open.
                        MySocialSystem.e_Mail("support@contact.example", "お問い合わせ", tempStr);
                    }

                }, "お問い合わせをする際、メーラーが起動します\nよろしいですか？", "はい", "いいえ");

        }, false);
    }

    #endregion

    /// //////////////////ゲージ処理////////////////////
    #region  Gauge

    /// <summary>
    /// ゲージ進行を見てロード処理をやっていく
    /// </summary>
    private void GaugeCheck()
    {
        // Every flag is polled fresh each frame, so the target fraction follows whatever the
        // managers currently report.
        isFinished[(int)LoadItem.Effect] = EffectManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Sound] = SoundManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Factory] = FactoryAssetManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Material] = MaterialManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Recipe] = RecipeManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Avatar] = AvatarPartsManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Actor] = ActorManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Genie] = GenieMasterManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Enemy] = EnemyParamManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Tips] = TipsManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Common] = UIManager.Instance.FinishLoading;
        isFinished[(int)LoadItem.Skill] = AttackDataManager.Instance.FinishLoadingList;
        // マスタ檄重なのでListだけ読んでおく

        int finishCount = 0;
        for (int item = 0; item < (int)LoadItem.MAX; item++)
        {
            if (isFinished[item])
            {
                ++finishCount;
            }
        }
        // Example: 9 of 12 items finished gives 0.75.
        float pct = finishCount / (float)LoadItem.MAX;

        // Moves halfway to the target each frame: from 0 toward 0.75 it shows 0.375, then 0.5625.
        // It can approach 1.0 only when all 12 items are done.
        nowPct = Mathf.Lerp(nowPct, pct, 0.5f);
        gaugeSprite.fillAmount = nowPct;
        // The cast truncates, so 0.999 reads as 99%.
        nowGaugeLabel.text = (int)(nowPct * 100) + "%";
    }

    /// <summary>
    /// Starts one load for each LoadItem entry that GaugeCheck polls; the skill data starts only
    /// its list, matching FinishLoadingList there.
    /// </summary>
    private void StartLoadingAll()
    {
        UIManager.Instance.StartLoading();
        EffectManager.Instance.StartLoading();
        SoundManager.Instance.StartLoading();
        FactoryAssetManager.Instance.StartLoading();
        MaterialManager.Instance.StartLoading();
        RecipeManager.Instance.StartLoading();
        AvatarPartsManager.Instance.StartLoading();
        ActorManager.Instance.StartLoading();
        GenieMasterManager.Instance.StartLoading();
        EnemyParamManager.Instance.StartLoading();
        TipsManager.Instance.StartLoading();
        AttackDataManager.Instance.StartLoadingList();
    }
    #endregion
    /// <summary>
    /// データのロード処理
    /// マスタチェック、アセットの読み込みなどをしながらプログレスバーを動かす
    /// </summary>
    private IEnumerator LoadingData()
    {
        this.isLoading = true;
        bool wait = true;
        // wait is cleared when loadMasterData finishes, which also ends the yielded Coroutine; the
        // loop below still checks it.
        yield return getMaster(() =>
        {
            UIManager.ConnectingMask(false);
            wait = false;
        });

        // The managers start only after master data have loaded.
        StartLoadingAll();
        yield return StartCoroutine(AssetBundleManager.CheckManagerLoaded());

        //ゲームデータのload
        ModelManager.Instance.gameDataModel.LoadGameDataModel();
        ModelManager.Instance.menuDataModel.LoadDataModel();
        Debug.Log("Finish Loading ************ ");

        // tutorial
        TutorialManager.Initialize();
        // Exits only once GaugeCheck has eased the gauge to 1.0, which needs every LoadItem
        // finished.
        while (wait || nowPct < 1.0f)
        {
            yield return null;
        }

        gaugeObject.SetActive(false);
        // Tutorial players are routed by TutorialManager; others get their story open data built
        // before the next menu loads.
        if (TutorialManager.IsTutorial)
        {
            TutorialManager.NextScene();
        }
        else
        {
            yield return StartCoroutine(DungeonMenu.CreateStoryOpenData());
            UIManager.NextScene((this.isDebugMode ? "DebugMenu" : "HomeMenu"));
        }
        this.isDebugMode = false;
    }

    /// //////////////////マスタ通信////////////////////

    /// <summary>
    /// json、htmlのmd5をチェックしてtrue、false返す
    /// </summary>
    /// <param name="s">Raw JSON or HTML string</param>
    /// <param name="md5">md5</param>
    /// <returns></returns>
    private static bool md5Check(string s, string md5)
    {
        if (s == null)
        {
            // A null string matches only a null hash.
            return md5 == null;
        }

        using (MD5 md5Hash = MD5.Create())
        {
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(s));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // Two lowercase hex digits per byte, so 16 bytes give 32 characters, e.g. 0x0a
                // becomes "0a"; Equals is case-sensitive, so an uppercase hash would not match.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString().Equals(md5);
        }
    }

    /// <summary>
    /// Parses the master JSON only when its hash matches; on a mismatch it logs a warning and
    /// returns an empty array, so callers can iterate without a null check.
    /// </summary>
    public static T[] toMasterArray<T>(MasterParam param)
    {
        if (md5Check(param.json, param.hash))
        {
            return APIBase.ToObject<MasterData<T>>(param.json).data;
        }
        Debug.LogWarning("マスタデータが破損しています。");
        return new T[0];
    }

    /// <summary>
    /// Returns the Coroutine so callers such as LoadingData can yield on the whole master load.
    /// </summary>
    public static Coroutine getMaster(Action onCompleted)
    {
        return ModelManager.SetCoroutine(loadMasterData(onCompleted));
    }

    private static IEnumerator loadMasterData(Action onCompleted)
    {
        yield return ModelManager.SetCoroutine(ModelManager.MasterDataModel.Load());

        // onCompleted is optional and runs only after MasterDataModel.Load has finished.
        if (onCompleted != null)
            onCompleted();
    }

    /// <summary>
    /// No touch表示アニメーション
    /// </summary>
    private IEnumerator touchMessageAnimation()
    {
        // One cycle at default speeds: 1 s hidden at normal scale, a fade-in over 0.5 s within a 1
        // s wait, then a fade-out while growing to tartgetScale over 1 s; 3 s in all.
        while (!endFlg)
        {

            TweenAlpha.Begin(animationObj, 0, 0);
            TweenScale.Begin(animationObj, 0, Vector3.one);
            yield return new WaitForSeconds(speed1);

            TweenAlpha.Begin(animationObj, speed2, 1f);
            yield return new WaitForSeconds(speed2_2);

            TweenAlpha.Begin(animationObj, speed3, 0f);
            TweenScale.Begin(animationObj, speed3, tartgetScale);
            yield return new WaitForSeconds(speed3);
        }
    }

    /// <summary>
    /// Clears the locally stored user. It saves a UserData with a null guid, drops uParam, resets
    /// menu data and overwrites the three story progress lists with empty ones. It then resets and
    /// saves the tutorial and config state and deletes the Guid.
    /// </summary>
    public void deleteData()
    {
        UserData data = new UserData();
        data.guid = null;
        MenuDataModel.Instance.SaveData<UserData>("UserData", ref data);
        ModelManager.UserDataModel.uParam = null;
        MenuDataModel.Instance.resetData();


        var storyList = new List<StoryOpenData>();
        var subSectionList = new List<SubSectionOpenData>();
        var subStoryList = new List<SubStoryOpenData>();

        ModelManager.MenuDataModel.SaveData<List<StoryOpenData>>("StoryOpenData", ref storyList);
        // The sub-section list is stored under "SubStoryOpenData" and the sub-story list under
        // "SideStoryOpenData"; the code that reads them has to use the same keys.
        ModelManager.MenuDataModel.SaveData<List<SubSectionOpenData>>("SubStoryOpenData", ref subSectionList);
        ModelManager.MenuDataModel.SaveData<List<SubStoryOpenData>>("SideStoryOpenData", ref subStoryList);

        //Modelはクリアしないで残したままでいくよーーーーー！！！！

        TutorialManager.Reset();

        Config.ResetConfig();
        Config.SaveConfig();

        ModelManager.MenuDataModel.DeleteGuid();
    }
}
