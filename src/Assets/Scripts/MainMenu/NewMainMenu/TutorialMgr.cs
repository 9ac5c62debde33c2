/*
 * Runs a first-run tutorial as a linear state machine. NextStep moves _CurrentState to the next
 * declared TutorialState, and UpdateMachine runs that state's action: main-menu steps show hint
 * screens through ShowUIText and the UIHintTa tween callback ChangeText, and in-game steps build
 * tutorial road segments through CellMgr. Menu steps move on when coroutines here or other
 * components call NextStep, while later in-game steps also queue a delayed praise banner. SPPrefs
 * flags "Tutorial", "TutorialAgain" and "AfterTutorial" are rewritten in Awake and by the end,
 * skip, reward and repeat paths to decide whether the next load starts in tutorial mode. Separate
 * guides for upgrading and for the boss share the static Instance and HasShow.
 */
using System.Collections;
using UnityEngine;

public class TutorialMgr : MonoBehaviour
{
    /// <summary>
    /// The declared order is the tutorial sequence, because NextStep advances with ++. Inserting or
    /// reordering entries changes the flow. Menu steps run from WelcomeToZombieWorld to StartGame,
    /// and in-game steps from LeftToAvoid to StartAdventure.
    /// </summary>
    public enum TutorialState
    {
        WelcomeToZombieWorld,
        ToStartGame,
        ChooseScene,
        ChooseSceneOk,
        ChooseGuanQia,
        Rank,
        ChooseCharacter,
        ChooseCharacterOk,
        ChoosePet,
        ChoosePetOk,
        ChooseTool,
        ChooseToolOk,
        StartGame,
        LeftToAvoid,
        RightToAvoid,
        Infect4Zombies,
        SlideAgainToClose,
        Jump,
        UsePowerUp,
        userPet,
        StartAdventure,
        /// <summary>
        /// NextStep stops advancing once this value is reached. UpdateMachine has no case for it or
        /// for the entry after it, so arriving here runs nothing.
        /// </summary>
        End,
        /// <summary>
        /// Lies past End, so NextStep never reaches it; only SetStep can set it.
        /// </summary>
        RPZhengDian,
    }

    /// <summary>
    /// Setting this field directly runs nothing. The step's action runs only when UpdateMachine is
    /// called, through SetStep, NextStep, EnterIntoTutorial or StartTutorialRoad.
    /// </summary>
    public TutorialState _CurrentState;
    public bool IsTutorial;
    [SerializeField] private UILabel TutorialHint;
    [SerializeField] private UILabel TutorialUILableHint;
    [SerializeField] private UISprite Arrow;

    [SerializeField] private TweenAlpha NtfTw;
    [SerializeField] private TweenAlpha NtfTw2;

    [SerializeField] private GameObject UIntfRoot;

    [SerializeField] private TweenAlpha UIHintTa;
    /// <summary>
    /// Text staged by ShowUIText and waitForSelectSceneEnd. ChangeText copies it into
    /// TutorialUILableHint once the UIHintTa forward run finishes.
    /// </summary>
    [SerializeField] private string TempText = string.Empty;

    /// <summary>
    /// A single reusable callback added to UIHintTa.onFinished. Its methodName is flipped between
    /// "ChangeText" and "Donothing", so the same delegate either swaps the text or does nothing
    /// when the tween ends.
    /// </summary>
    private EventDelegate evtForUihint = new EventDelegate();

    [SerializeField] private GameObject _Mask;

    /// <summary>
    /// Starts false in tutorial mode and becomes true in DisableHint, five seconds after the
    /// completion banner appears.
    /// </summary>
    [HideInInspector] public bool CanCalcHP;

    /// <summary>
    /// Distance captured by EndTutorial from PlayerDataMgr.SingleDistance, truncated to an int, at
    /// the moment the tutorial ends.
    /// </summary>
    [HideInInspector] public int TutorialDis;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened TutorialMgr is the one reached through
    /// Instance.
    /// </summary>
    public static TutorialMgr Instance = null;

    /// <summary>
    /// Counts praise banners shown by WaitForShowFinished. Values 0, 1 and 2 pick distinct
    /// messages, and later values keep the default. EnterIntoTutorial resets it.
    /// </summary>
    private int HintStep = 0;

    /// <summary>
    /// True only while the UI hint overlay from WaitForShoWUIHint is up; HideUiHint clears it.
    /// </summary>
    public bool StopTime;

    [SerializeField] private GameObject HintBtn;

    //for boss
    public GameObject TtBossCamobj;

    public GameObject TtBossUiobj;
    public bool TtBoss;

    [SerializeField] private GameObject MissleHintTTobj;
    [SerializeField] private GameObject LqHintTTObj;
    [SerializeField] private GameObject UIMissleHintTTobj;
    [SerializeField] private GameObject UILqHintTTObj;

    //for UI Tutorial
    [SerializeField] private GameObject UITutorialStart;
    [SerializeField] private GameObject UITutorialEnd;
    [SerializeField] private GameObject UIRewardGems;
    public Transform FintgerPt1;
    public Transform FintgerPt2;

    /// <summary>
    /// False during a tutorial run from EnterIntoTutorial. It becomes true after skipping,
    /// collecting the reward, reaching StartAdventure, or when Awake finds tutorial mode off.
    /// </summary>
    [SerializeField] public bool canUseTool;

    //坐骑升级
    public GameObject PalneUpgradeSt1;
    public GameObject PalneUpgradeSt0;
    public GameObject UpgradeBack;
    public bool ZhongdianShow;
    public GameObject TtZhongdianObj;
    public GameObject JiexueHint;

    public SkillItem FastMeatItem;

    /// <summary>
    /// Static and shared by every TutorialMgr. It is set while the upgrade guide is open and
    /// cleared by Awake and EndUpgradeTt.
    /// </summary>
    public static bool HasShow;

    private void Awake()
    {
        // The "Tutorial" flag is rebuilt from "TutorialAgain" on every load: 0 forces tutorial
        // mode on, any other value forces it off. Until QuitReward, SkipTutorial or TutorialAgain
        // stores 1, each launch starts in tutorial mode.
        if (SPPrefs.GetInt("TutorialAgain",0)==0) {
            SPPrefs.SetInt("Tutorial",0);
            SPPrefs.SetInt("AfterTutorial", 0);
        }
        else {
            SPPrefs.SetInt("Tutorial", 1);
            SPPrefs.SetInt("AfterTutorial", 0);
        }
        Instance = this;
        // This reads back the value just written, so the branch follows TutorialAgain exactly. In
        // tutorial mode, first-run flags are reset and the hint root is moved to x 465.5, the same
        // x that ChooseTool restores later.
        if (SPPrefs.GetInt("Tutorial", 0) == 0)
        {
            IsTutorial = true;
            CanCalcHP = false;
            StopTime = false;
            SPPrefs.SetInt("FirstTimeJL", 1);
            SPPrefs.SetInt("IsFirstTimeIn", 0);
            SPPrefs.SetInt("IsFirstUpgrade", 0);
            SPPrefs.SetInt("InfinitPlay", 0);
            SPPrefs.SetString("IsBuyNewerBigGift", "0");
            Vector3 LpV = UIntfRoot.transform.localPosition;
            LpV.x = 465.5f;
            UIntfRoot.transform.localPosition = LpV;
        }
        else {
            CanCalcHP = true;
            IsTutorial = false;
            canUseTool = true;
        }
        SPPrefs.SetInt("AfterTutorial", 0);
        ZhongdianShow = false;
        // Points the shared callback at ChangeText on this component before any ShowUIText call
        // adds it to the tween.
        evtForUihint.target = this;
        evtForUihint.methodName = "ChangeText";
        NtfTw2.gameObject.SetActive(false);
        NtfTw.gameObject.SetActive(false);
        HintBtn.SetActive(false);
        HasShow = false;
    }

    public void FastAddHelth() {
    }
    public void EnterIntoUpgradeTt() {
        // Does nothing while the VIP or introduce panels report HasShow. UpgradeStep1 follows
        // after 2 seconds via Invoke, which counts scaled time, so it would not fire while
        // Time.timeScale is 0.
        if (VIPMgr.Instance.HasShow || introduceMgr.HasShow) { return; }
        UpgradeBack.SetActive(true);
        PalneUpgradeSt0.SetActive(true);
        HasShow = true;
        this.Invoke("UpgradeStep1", 2.0f);
    }
    private void UpgradeStep1() {
        PalneUpgradeSt1.SetActive(true);
        MainMenu.Instance.TTRoleUpgrade.SetActive(true);
        PalneUpgradeSt0.SetActive(false);
    }
    /// <summary>
    /// Steps 2 to 4 are public and are called from outside in that order. Each one hides the
    /// previous panel and shows the next.
    /// </summary>
    public void TTUpgradeStep2() {
        PalneUpgradeSt1.SetActive(false);
        UpgradeBack.SetActive(false);
        MainMenu.Instance.TTRoleUpgrade.SetActive(false);
        RoleUpgradePetMgr.Instance.PanelTtUpgradeObj.SetActive(true);
    }
    public void TTUpgradeStep3() {
        RoleUpgradePetMgr.Instance.PanelTtUpgradeObj.SetActive(false);
        RoleUpgradePetMgr.Instance.PanelTtUpgradeObj2.SetActive(true);
    }
    /// <summary>
    /// Hides both earlier panels, so it still works if step 3 was never shown. Two seconds later
    /// EndUpgradeTt closes the last panel and stores IsFirstUpgrade 1, which Awake resets to 0 only
    /// in tutorial mode.
    /// </summary>
    public void TTUpgradeStep4() {
        RoleUpgradePetMgr.Instance.PanelTtUpgradeObj.SetActive(false);
        RoleUpgradePetMgr.Instance.PanelTtUpgradeObj2.SetActive(false);
        RoleUpgradePetMgr.Instance.PanelTtUpgradeObj3.SetActive(true);
        this.Invoke("EndUpgradeTt",2f);
    }
    private void EndUpgradeTt() {
        RoleUpgradePetMgr.Instance.PanelTtUpgradeObj3.SetActive(false);
        SPPrefs.SetInt("IsFirstUpgrade", 1);
        HasShow = false;
    }
    public void ShowTtReward() {
        UIRewardGems.SetActive(true);
        SPPrefs.SetInt("AfterTutorial", 0);
    }
    /// <summary>
    /// Each call grants 10 gems and refreshes the counters. It then writes TutorialAgain 1, so the
    /// next Awake treats the tutorial as done.
    /// </summary>
    public void QuitReward() {
        UIRewardGems.SetActive(false);
        PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, 10);
        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
        SPPrefs.SetInt("TutorialAgain", 1);
        NetWorkMgr.Instance.SignIn();
        canUseTool = true;
    }
    /// <summary>
    /// Freezes the run by zeroing the player's forward speed and setting GamePause. It then shows
    /// exactly one hint pair: the missile hints in any scene except RESIDENTIAL, and the Lq hints
    /// in RESIDENTIAL.
    /// </summary>
    private void ShowTtBos() {
        TtBoss = true;
        TtBossCamobj.SetActive(true);
        TtBossUiobj.SetActive(true);
        PlayerCtr.Instance.ForwardSpeed = 0f;
        GameManger._CurrentGameState = GameState.GamePause;
        if (CellSceneMgr.Instance.mCurrentScene != SceneType.RESIDENTIAL)
        {
            UIMissleHintTTobj.SetActive(true);
            MissleHintTTobj.SetActive(true);
            UILqHintTTObj.SetActive(false);
            LqHintTTObj.SetActive(false);
        }
        else {
            UIMissleHintTTobj.SetActive(false);
            MissleHintTTobj.SetActive(false);
            UILqHintTTObj.SetActive(true);
            LqHintTTObj.SetActive(true);
        }
    }
    /// <summary>
    /// Sets GameRunning and hides the boss camera and UI objects.
    /// </summary>
    public void ClosettBoss() {
        TtBoss = false;
        TtBossCamobj.SetActive(false);
        TtBossUiobj.SetActive(false);
        GameManger._CurrentGameState = GameState.GameRunning;
    }
    //第一次滑动 选择场景关卡
    private void ChooseSceneOk()
    {
        ShowUIText();
    }

    private void ChooseGuanQia()
    {
    }

    private void ShowRankTT()
    {
        ShowUIText();
    }

    private void ChooseCharacterOk()
    {
        ShowUIText();
    }

    private void ChoosePet()
    {
        ShowUIText();
    }

    private void ChoosePetOk()
    {
        ShowUIText();
    }

    //第三次滑动 选择道具
    public void ChooseTool()
    {
        ShowUIText();
    }

    public void ChooseToolOk()
    {
        ShowUIText();
    }

    public void TutorialStartGame()
    {
        ShowUIText();
    }


    /// <summary>
    /// Runs the action for _CurrentState once, so it must be called after every state change. Menu
    /// states all funnel into ShowUIText, and in-game states build their road. From
    /// SlideAgainToClose to userPet, the current banner is hidden and the 1.5 s praise coroutine is
    /// started before the next road is built.
    /// </summary>
    private void UpdateMachine()
    {
        switch (_CurrentState)
        {
            case TutorialState.WelcomeToZombieWorld:
                WelCome(); //歡迎進入遊戲
                break;
            case TutorialState.ToStartGame:
                ToStartGame(); //去往排行榜
                break;
            case TutorialState.ChooseScene:
                ChooseScene(); //选场景
                break;
            case TutorialState.ChooseSceneOk:
                ChooseSceneOk();
                break;
            case TutorialState.ChooseGuanQia:
                ChooseGuanQia();
                break;
            case TutorialState.Rank:
                ShowRankTT();
                break;
            case TutorialState.ChooseCharacter:
                ChooseCharacter();
                break;
            case TutorialState.ChooseCharacterOk:
                ChooseCharacterOk();
                break;
            case TutorialState.ChoosePet:
                ChoosePet(); //选坐骑
                break;
            case TutorialState.ChoosePetOk:
                ChoosePetOk();
                break;
            case TutorialState.ChooseTool:
                ChooseTool(); //选道具
                break;
            case TutorialState.ChooseToolOk:
                ChooseToolOk();
                break;
            case TutorialState.StartGame:
                TutorialStartGame(); //开始游戏
                break;

            case TutorialState.LeftToAvoid:
                AvoidL();
                break;
            case TutorialState.RightToAvoid:
                AvoidR();
                break;
            case TutorialState.Infect4Zombies:
                InfectZombie();
                break;
            case TutorialState.SlideAgainToClose:
                HideText();
                StartCoroutine("WaitForShowFinished");
                SlidToClose();
                break;
            case TutorialState.Jump:
                HideText();
                StartCoroutine("WaitForShowFinished");
                TutorialJump();
                HPAndRMove.Instance.TtKHFinger.SetActive(false);
                break;
            case TutorialState.UsePowerUp:
                HideText();
                StartCoroutine("WaitForShowFinished");
                UsePowerUp();
                HPAndRMove.Instance.TtKHFinger.SetActive(false);
                break;
            case TutorialState.userPet:
                HideText();
                StartCoroutine("WaitForShowFinished");
                UsePet();
                break;
            // EndTutorial runs first. The completion banner follows 1.5 seconds later through the
            // parameterless ShowText.
            case TutorialState.StartAdventure:
                EndTutorial();
                StartCoroutine("WiatForShowFinishedTutorial");
                break;
        }
    }

    /// <summary>
    /// Waits 1.5 seconds of scaled time. ShowText then shows the StartAdventure banner, adds HP and
    /// starts DisableHint.
    /// </summary>
    private IEnumerator WiatForShowFinishedTutorial()
    {
        yield return new WaitForSeconds(1.5f);
        ShowText();
    }

    /// <summary>
    /// Stops every coroutine started on this component, including pending praise banners,
    /// DisableHint and the UI hint waits. It then hides both banners and stores AfterTutorial 1.
    /// </summary>
    public void PauseBack()
    {
        StopAllCoroutines();
        NtfTw.gameObject.SetActive(false);
        NtfTw2.gameObject.SetActive(false);
        SPPrefs.SetInt("AfterTutorial",1);
    }

    /// <summary>
    /// Picks a message by HintStep, increments it, and restarts the banner from the beginning.
    /// Example: on the fourth call HintStep is 3, so the default text is used and HintStep becomes
    /// 4.
    /// </summary>
    private IEnumerator WaitForShowFinished()
    {
        yield return new WaitForSeconds(1.5f);
        string LText = "太棒了!让我们开始下一步教程吧!";
        switch (HintStep)
        {
            case 0:
                LText = "太棒了!让我们开始下一步新手教程吧!";
                break;
            case 2:
                LText = "做得不错!让我们进入下一步新手教程吧!";
                break;
            case 1:
                LText = "哇!漂亮!让我们进入下一步新手教程吧!";
                break;
        }
        HintStep++;
        Instance.ShowText(LText, true);
    }

    #region 与UI挂钩的

    /// <summary>
    /// Called through evtForUihint when UIHintTa finishes playing forward. It copies TempText and
    /// retargets the delegate to Donothing so the reverse run's finish does not re-enter. It then
    /// plays the tween back and performs the state's follow-up action.
    /// </summary>
    private void ChangeText()
    {
        TutorialUILableHint.text = TempText;
        evtForUihint.methodName = "Donothing";
        UIHintTa.PlayReverse();
        switch (_CurrentState)
        {
            case TutorialState.ToStartGame:
                ShowArrow();
                MainMenu.Instance.AttachStartBtnForTutorial();
                break;
            case TutorialState.ChooseScene:

                break;
            // ChooseSceneOk moves on only here. After the text swap, the level picker is shown and
            // NextStep moves to ChooseGuanQia, whose handlers do nothing, so the flow waits there
            // for another NextStep.
            case TutorialState.ChooseSceneOk:
                MiniMapSelect.Instance.ShowTutorialGuanQia();
                NextStep();
                break;
            case TutorialState.ChooseGuanQia:

                break;
            case TutorialState.ChooseCharacter:
                // Integer division, so a depth of 45 becomes 4.
                RolePetMgr.Instance.roleObj.GetComponent<UIPanel>().depth = RolePetMgr.Instance.roleObj.GetComponent<UIPanel>().depth/10;
                ShowArrow();
                MainMenu.Instance.AttachStartBtnForTutorial();
                TweenCam.Instance._uicam.enabled = true;
                break;
            case TutorialState.ChooseCharacterOk:
                RolePetMgr.Instance.HideTutorialCharacterSelect();
                TweenCam.Instance._uicam.enabled = true;
                RolePetMgr.Instance.ShowPetSelectMenu();
                break;
            case TutorialState.ChoosePet:

                break;
            case TutorialState.ChoosePetOk:
                MainMenu.Instance.AttachStartBtnForTutorialPt2();
                ShowArrow2();
                RolePetMgr.Instance.HideTutorialPetSelect();
                break;
            case TutorialState.ChooseToolOk:
                ShowArrow2();
                PropMgr.Instance.HideTutorialToolEquip();
                MainMenu.Instance.AttachStartBtnForTutorialPt2();
                TweenCam.Instance._uicam.enabled = true;
                break;
        }
    }

    private void Donothing()
    {
    }

    /// <summary>
    /// Activates the hint root and sets it up for the current state. Text changes in two ways:
    /// direct assignment to TutorialUILableHint, or staging in TempText and playing UIHintTa
    /// forward so ChangeText swaps it when the tween ends. Where onFinished is cleared first, the
    /// shared delegate ends up in the list only once.
    /// </summary>
    public void ShowUIText()
    {
        UIntfRoot.gameObject.SetActive(true);
        switch (_CurrentState)
        {
            case TutorialState.WelcomeToZombieWorld:
                // Clears any leftover callback. WaitForWelcomEnd then shows the welcome text and
                // advances after 1.5 seconds.
                UIHintTa.onFinished.Clear();
                StartCoroutine("WaitForWelcomEnd");
                break;
            case TutorialState.ToStartGame:
                UIHintTa.onFinished.Clear();
                TempText = "点击\"无尽\"按钮进入排行榜!";
                evtForUihint.methodName = "ChangeText";
                UIHintTa.onFinished.Add(evtForUihint);
                UIHintTa.PlayForward();
                break;
            case TutorialState.Rank:
                MainMenu.Instance.DestroyTempStartBtn();
                TutorialUILableHint.text = "在这里你可以看到在朋友圈以及世界排行！";
                RankMgr.Instance.ShowRankTT();
                break;
            case TutorialState.ChooseScene:
                HideArrow();
                MainMenu.Instance.DestroyTempStartBtn();
                TutorialUILableHint.text = "在这里你可以选择不同的场景,体验未征服的神秘境地！";
                MapSelect.Instance.ShowTutorialSceneSelect();
                break;
            case TutorialState.ChooseSceneOk:
                UIHintTa.onFinished.Clear();
                TempText = "在这里你可以选择不同的关卡,闯关成功即可获得相应[112233]评星[-]和[990011]奖励[-]!";
                evtForUihint.methodName = "ChangeText";
                UIHintTa.onFinished.Add(evtForUihint);
                UIHintTa.PlayForward();
                break;
            case TutorialState.ChooseGuanQia:
                break;
            case TutorialState.ChooseCharacter:
                HideArrow();
                TutorialUILableHint.text = "在这里你可以选择不同的角色,体验每种角色超爽的专有技能!";
                RolePetMgr.Instance.ShowTutorialCharacterSelect();
                break;
            case TutorialState.ChooseCharacterOk:
                UIHintTa.onFinished.Clear();
                TempText = "点击\"坐骑\"按钮进入坐骑选择！";
                evtForUihint.methodName = "ChangeText";
                UIHintTa.onFinished.Add(evtForUihint);
                UIHintTa.PlayForward();
                // Sets the use count of PetAnimalType.Three to 1 at this step.
                PlayerDataMgr.Instance.SetPetUseTimes(PetAnimalType.Three, 1);
                break;
            case TutorialState.ChoosePet:
                HideArrow();
                MainMenu.Instance.DestroyTempStartBtn();
                TutorialUILableHint.text = "在这里你可以选择不同坐骑,体验快人一步!";
                RolePetMgr.Instance.ShowTutorialPetSelect();
                RolePetMgr.Instance.HidePetSelectMenu();
                // Moves the hint root to x 0 for the pet screen; ChooseTool moves it back to
                // 465.5.
                Vector3 lpv = UIntfRoot.transform.localPosition;
                lpv.x = 0f;
                UIntfRoot.transform.localPosition = lpv;
                break;
            case TutorialState.ChoosePetOk:
                TempText = "点击\"下一步\"按钮进入道具选择！";
                evtForUihint.methodName = "ChangeText";
                UIHintTa.onFinished.Add(evtForUihint);
                UIHintTa.PlayForward();
                break;
            case TutorialState.ChooseTool:
                HideArrow();
                MainMenu.Instance.DestroyTempStartBtn();
                TutorialUILableHint.text = "在这里你可以选择不同的道具,帮你度过游戏难关!";
                PropMgr.Instance.ShowTutorialToolEquip();
                lpv = UIntfRoot.transform.localPosition;
                lpv.x = 465.5f;
                UIntfRoot.transform.localPosition = lpv;
                break;
            case TutorialState.ChooseToolOk:
                UIHintTa.onFinished.Clear();
                TempText = "恭喜您装备成功,点击\"开始\"进入游戏!";
                evtForUihint.methodName = "ChangeText";
                UIHintTa.onFinished.Add(evtForUihint);
                UIHintTa.PlayForward();
                PropMgr.Instance.ShowTutorialStartBtn();
                break;
            case TutorialState.StartGame:
                // Hides the root and arrow. NextStep then advances to LeftToAvoid, which builds
                // the first avoidance road at once, and only after that is the temporary start
                // button destroyed.
                UIntfRoot.gameObject.SetActive(false);
                HideArrow();
                NextStep();
                MainMenu.Instance.DestroyTempStartBtn();
                break;
        }
    }

    /// <summary>
    /// After 3 seconds it stages a prompt for ChooseScene or ChooseCharacter. In any other state
    /// TempText keeps its previous value, but the tween still plays and ChangeText still fires.
    /// </summary>
    private IEnumerator waitForSelectSceneEnd()
    {
        yield return new WaitForSeconds(3f);
        UIHintTa.onFinished.Clear();
        switch (_CurrentState)
        {
            case TutorialState.ChooseScene:
                TempText = "点击准备进入角色选择！";
                break;
            case TutorialState.ChooseCharacter:
                TempText = "点击\"闯关\"按钮进入道具选择！";
                break;
        }
        evtForUihint.methodName = "ChangeText";
        UIHintTa.onFinished.Add(evtForUihint);
        UIHintTa.PlayForward();
    }

    /// <summary>
    /// Shows the welcome label, then after 1.5 seconds advances to ToStartGame, whose ShowUIText
    /// stages the next prompt.
    /// </summary>
    private IEnumerator WaitForWelcomEnd()
    {
        TutorialUILableHint.text = "欢迎来到新手教程!";
        yield return new WaitForSeconds(1.5f);
        NextStep();
    }

    public void ShowWelcom()
    {
        // Restarts the NtfTw fade from its beginning, shows the in-game welcome and begins the
        // timed UI hint sequence.
        NtfTw.gameObject.SetActive(true);
        NtfTw.ResetToBeginning();
        TutorialHint.gameObject.SetActive(true);
        TutorialUILableHint.text = "欢迎来到\"幽月墓地\".首先介绍下UI界面！";
        NtfTw.PlayForward();
        StartCoroutine("WaitForShoWUIHint");
    }

    /// <summary>
    /// Resets PowerUIMove, waits 0.5 s of scaled time and sets StopTime. It then counts 2 s with
    /// Time.realtimeSinceStartup, so this wait ends even if game time is slowed or stopped,
    /// yielding one frame per loop. Finally it swaps to NtfTw2 and shows the TLUI and HP hints and
    /// HintBtn.
    /// </summary>
    private IEnumerator WaitForShoWUIHint()
    {
        PowerUIMove.Instance.ResetToStartState();
        yield return new WaitForSeconds(0.5f);
        StopTime = true;
        float end = Time.realtimeSinceStartup + 2.0f;
        while (Time.realtimeSinceStartup < end)
        {
            yield return 1;
        }
        NtfTw.gameObject.SetActive(false);
        NtfTw2.gameObject.SetActive(true);
        TLUI.Instance.ShowUiHintForTutorial();
        PlayerHPMgr.Instance.ShowUihintForTutorial();
        HintBtn.SetActive(true);
    }

    /// <summary>
    /// Undoes the overlay from WaitForShoWUIHint, clears StopTime, and replays NtfTw from the start
    /// with a follow-on message.
    /// </summary>
    public void HideUiHint()
    {
        NtfTw2.gameObject.SetActive(false);
        TLUI.Instance.HideHintForTutorial();
        PlayerHPMgr.Instance.HideUiHintForTutorial();
        StopTime = false;
        HintBtn.SetActive(false);
        NtfTw.ResetToBeginning();
        TutorialHint.gameObject.SetActive(true);
        TutorialHint.text = "下面进入下一步新手教程!";
        NtfTw.gameObject.SetActive(true);
        NtfTw.PlayForward();
    }
    #endregion

    #region 嵌入ingame

    /// <summary>
    /// Resets NtfTw to its start and sets the in-game banner for the current state.
    /// WelcomeToZombieWorld writes the UI label rather than TutorialHint. StartAdventure also
    /// starts DisableHint, adds 1000 HP and re-enables tools, and End shows nothing new.
    /// </summary>
    public void ShowText()
    {
        NtfTw.gameObject.SetActive(true);
        NtfTw.ResetToBeginning();
        TutorialHint.gameObject.SetActive(true);
        switch (_CurrentState)
        {
            case TutorialState.WelcomeToZombieWorld:
                TutorialUILableHint.text = "欢迎来到新手教程";
                NtfTw.PlayForward();
                break;
            case TutorialState.LeftToAvoid:
                NtfTw.PlayForward();
                TutorialHint.text = "向左移动躲避障碍物";
                break;
            case TutorialState.RightToAvoid:
                NtfTw.PlayForward();
                TutorialHint.text = "向右移动躲避障碍物";
                break;
            case TutorialState.Infect4Zombies:
                NtfTw.PlayForward();
                TutorialHint.text = "感染超过一个人类";
                break;
            case TutorialState.SlideAgainToClose:
                NtfTw.PlayForward();
                TutorialHint.text = "再次点击\"收放\"按钮合并僵尸队伍";
                break;
            case TutorialState.StartAdventure:
                NtfTw.PlayForward();
                TutorialHint.text = "恭喜您完成教程,您将获得一次免费“接力”,开始体验奇幻之旅!";
                StartCoroutine("DisableHint");
                PlayerHPMgr.Instance.AddHp(1000);
                canUseTool = true;
                break;
            case TutorialState.End:
                break;
        }
    }

    public void HideText()
    {
        NtfTw.PlayReverse();
    }

    //临时显示的。
    public void ShowText(string Text, bool NeedRest = false)
    {
        if (NeedRest) {
            NtfTw.ResetToBeginning();
        }
        TutorialHint.gameObject.SetActive(true);
        TutorialHint.text = Text;
        NtfTw.PlayForward();
    }

    /// <summary>
    /// Five seconds after the completion banner, it hides the banner, enables HP calculation,
    /// reveals the power UI and starts scene calculation at 0. Ten seconds later it recycles all
    /// tutorial cells. Both waits use scaled time, and PauseBack cancels them.
    /// </summary>
    private IEnumerator DisableHint()
    {
        yield return new WaitForSeconds(5f);
        NtfTw.PlayReverse();
        CanCalcHP = true;
        PowerUIMove.Instance.MoveToBeSeen();
        CellSceneMgr.Instance.StartSceneCalc(0);
        yield return new WaitForSeconds(10f);
        CellMgr.Instance.RecycleAllTutorialCell();
    }
    #endregion

    /// <summary>
    /// Jumps straight to any state, including RPZhengDian, and runs its action, bypassing the
    /// one-step order NextStep keeps.
    /// </summary>
    public void SetStep(TutorialState state) //for quik test.
    {
        _CurrentState = state;
        UpdateMachine();
        Debug.LogError("Curent Step ==" + _CurrentState);
    }

    /// <summary>
    /// Advances by one declared value and runs it. Once the state is End or later, calls are
    /// ignored. Example: from StartAdventure it moves to End, UpdateMachine finds no case, and
    /// further calls change nothing.
    /// </summary>
    public void NextStep()
    {
        if (_CurrentState < TutorialState.End)
        {
            _CurrentState++;
            UpdateMachine();
            Debug.LogError("Curent Step ==" + _CurrentState);
        }
    }

    public void FailedStep()
    {

    }


    private void WelCome()
    {
        ShowUIText();
    }

    private void ToStartGame()
    {
        ShowUIText();
    }

    private void ChooseScene()
    {
        ShowUIText();
    }

    private void ChooseCharacter()
    {
        ShowUIText();
    }

    /// <summary>
    /// Builds only the welcome road; _CurrentState is left unchanged.
    /// </summary>
    public void StartGame()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.WelcomRoad);
    }

    /// <summary>
    /// Each in-game step builds its road segment and then calls RecycleTutorialCell, the same pair
    /// of calls used by the other road builders below.
    /// </summary>
    private void AvoidL()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.LA);
        CellMgr.Instance.RecycleTutorialCell();
    }

    private void AvoidR()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.RA);
        CellMgr.Instance.RecycleTutorialCell();
    }

    private void InfectZombie()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.ZombieRoad);
        CellMgr.Instance.RecycleTutorialCell();
    }

    private void ResetState()
    {
    }

    private void SlidToOpen()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.TouchScreenRoad2);
        CellMgr.Instance.RecycleTutorialCell();
    }

    private void SlidToClose()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.TouchScreenRoad1);
        CellMgr.Instance.RecycleTutorialCell();
    }

    private void UsePet()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.PetRoad);
        CellMgr.Instance.RecycleTutorialCell();
    }

    private void UsePowerUp()
    {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.PowerUpRoad);
        CellMgr.Instance.RecycleTutorialCell();
    }

    public void TutorialJump() {
        CellMgr.Instance.CreateTutorialRoad(TutorialRoadsType.JumpRoad);
        CellMgr.Instance.RecycleTutorialCell();
    }

    /// <summary>
    /// Persists Tutorial 1 and leaves tutorial mode, scheduling tutorial cell recycling in 5
    /// seconds. It prepares normal play by storing the last distance, zeroing scene distance,
    /// setting level 1, enabling the China scene and generating cell data with both true and false.
    /// TutorialDis captures the same distance.
    /// </summary>
    private void EndTutorial()
    {
        SPPrefs.SetInt("Tutorial", 1);
        IsTutorial = false;
        Invoke("delayCleartutorialCell",5.0f);
        PlayerDataMgr.LastSceneDistance = (int) (PlayerDataMgr.SingleDistance);
        PlayerDataMgr.SceneDistance = 0;
        GameManger.Instance.GameLevel = 1;
        CellSceneMgr.Instance.EnableChinaScene();
        CellMgr.Instance.GenerateCellMsg(true);
        CellMgr.Instance.GenerateCellMsg(false);
        HPAndRMove.Instance.TtKHFinger.SetActive(false);
        TutorialDis = (int)PlayerDataMgr.SingleDistance;
        RolePetMgr.Instance.DesRolePanole();
        PropMgr.Instance.DestoryTtPanel();
    }

    private void delayCleartutorialCell()
    {
        CellMgr.Instance.RecycleTutorialCell();
    }

    private void GenerateToturialRoad(TutorialRoadsType type)
    {
        CellMgr.Instance.CreateTutorialRoad(type);
    }

    /// <summary>
    /// Copies FintgerPt1's local position onto the arrow's parent; ShowArrow2 does the same with
    /// FintgerPt2. These are local coordinates, so the arrow lines up only if both parents share a
    /// frame.
    /// </summary>
    public void ShowArrow()
    {
        Arrow.gameObject.SetActive(true);
        Arrow.transform.parent.localPosition = FintgerPt1.transform.localPosition;
    }

    public void ShowArrow2()
    {
        Arrow.gameObject.SetActive(true);
        Arrow.transform.parent.localPosition = FintgerPt2.transform.localPosition;
    }

    public void HideArrow()
    {
        Arrow.gameObject.SetActive(false);
    }

    public void StartTutorial()
    {
        UITutorialStart.SetActive(true);
    }

    //防止ai尸群先进入ui导致输了
    private IEnumerator DelayShowTutorialFinished()
    {
        while (AIMgr.Instance.FastRun.enabled)
        {
            yield return 1;
        }
        yield return 100;
        EndTutorialIngameUI();
    }

    public void EndTutorialIngameUI()
    {
        // Shows the end panel with its scale tween restarted, then pauses by setting GamePause and
        // Time.timeScale 0; QuitTutorial restores a time scale of 1.
        UITutorialEnd.SetActive(true);
        UITutorialEnd.GetComponent<TweenScale>().ResetToBeginning();
        UITutorialEnd.GetComponent<TweenScale>().PlayForward();
        GameManger._CurrentGameState = GameState.GamePause;
        Time.timeScale = 0;
    }

    public void QuitTutorial()
    {
        Debug.LogError("Quit----------");
        // Resets the player position and restarts through GameOver.Again with IsBack set, then
        // restores the time scale and hides the end panel.
        PlayerManager.Instance.ResetPlayerPos();
        GameOver.IsBack = true;
        GameOver.Instance.Again();
        Time.timeScale = 1;
        UITutorialEnd.SetActive(false);
    }

    public void EnterIntoTutorial()
    {
        // Starts a fresh run: WelcomeToZombieWorld leads to ShowUIText, then WaitForWelcomEnd,
        // then after 1.5 s NextStep to ToStartGame, whose ChangeText shows the arrow and attaches
        // the start button. HintStep is zeroed so praise messages start from the first one.
        UITutorialStart.SetActive(false);
        HintStep = 0;
        _CurrentState = TutorialState.WelcomeToZombieWorld;
        UpdateMachine();
        canUseTool = false;
        ZhongdianShow = false;
    }

    public void SkipTutorial()
    {
        // Writes the same end-of-tutorial prefs as QuitReward and EndTutorial, so the next Awake
        // starts outside tutorial mode, and also signs in.
        UITutorialStart.SetActive(false);
        SPPrefs.SetInt("Tutorial", 1);
        SPPrefs.SetInt("AfterTutorial", 0);
        IsTutorial = false;
        canUseTool = true;
        ZhongdianShow = false;
        NetWorkMgr.Instance.SignIn();
        SPPrefs.SetInt("TutorialAgain", 1);
    }

    public void StartTutorialRoad()
    {
        // Jumps to StartGame. Its ShowUIText hides the menu hints and calls NextStep, which starts
        // the LeftToAvoid road.
        _CurrentState = TutorialState.StartGame;
        UpdateMachine();
    }

    //for boss
    public void ShowBossTutorial()
    {
        ShowTtBos();
    }

    public void TutorialAgain()
    {

        // Writes TutorialAgain 1 and Tutorial 0, switches the scene to Tutorial and sets StartGame
        // without running UpdateMachine, so the step acts only when something like
        // StartTutorialRoad runs it. Because TutorialAgain is now 1, the next Awake rewrites
        // Tutorial to 1.
        IsTutorial = true;
        SPPrefs.SetInt("TutorialAgain", 1);
        SPPrefs.SetInt("Tutorial", 0);
        SPPrefs.SetInt("AfterTutorial", 0);
        CellSceneMgr.Instance.mCurrentScene = SceneType.Tutorial;
        CellSceneMgr.CaveStartOrEnd = false;
        _CurrentState = TutorialState.StartGame;
    }

    public void StopTutorial()
    {
        // Hides both banners only; the state and any running coroutines are left as they are.
        NtfTw.gameObject.SetActive(false);
        NtfTw2.gameObject.SetActive(false);
    }
}
