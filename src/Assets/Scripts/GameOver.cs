/*
 * Runs the end-of-run screen. Depending on the current game mode, it either opens a failure panel
 * or posts the run's gold and gems, fills the result labels, adds the run to the lifetime totals
 * and counts the score up in a coroutine. The count-up ends by showing the bonus figures. Then,
 * either directly or through the finish callback that Start hooks onto Mark_UpTran, it re-enables
 * the UI camera and the play-again button after short delays. The exit methods share one sequence:
 * show the main menu, hide the in-game HUD through makeActivatedBeUnactive, reset the cell, boss,
 * game and player managers, restore Time.timeScale to 1, then possibly open the upgrade tutorial
 * or a gift or VIP popup. Instance is assigned in Awake, so other scripts can reach it only after
 * this object has awoken.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI游戏结束界面控制
/// </summary>
public class GameOver : MonoBehaviour
{
    /// <summary>
    /// Backdrop shown behind both the result panel and the failure panel, and hidden again by
    /// HideTzFailed and DisActiveGameOverUI.
    /// </summary>
    [SerializeField]
    private Transform BackMask;
    /// <summary>
    /// Tween of the main result panel: PlayForward opens it, and PlayReverse with
    /// DisActiveGameOverUI in onFinished closes it.
    /// </summary>
    public TweenScale RootTw;
    /// <summary>
    /// Tween of the panel that ShowTzFailed opens and QuitTzFailed closes.
    /// </summary>
    public TweenScale TZTween;

    public UILabel HighScoreLabel;
    public UILabel SingleScoreLabel;
    public UILabel SingleDisLabel;
    public UILabel SingleZombieLabel;
    public UILabel SingleGemsLabel;
    public UILabel SingleGoldLabel;
    /// <summary>
    /// Shown after the score count-up only when the gold bonus is positive; Mark_UpTran is likewise
    /// shown only when the score bonus is positive.
    /// </summary>
    public GameObject Gold_UpObj;
    public TweenTransform Mark_UpTran;
    public UILabel GoldAdd;
    public UILabel ScoreAdd;
    public UILabel VipScoreAdd;
    public UILabel VipGoldAdd;
    public UIButton PlayAgainBtn;
    /// <summary>
    /// Tween of the second panel opened by afterNewHighScoreUI; its AgainButton is rebound to close
    /// it.
    /// </summary>
    public TweenScale secondTs;
    public UILabel NewHighScoreLab;
    public UIButton AgainButton;
    [SerializeField]
    public bool HasPlayed;
    public static GameOver Instance = null;
    /// <summary>
    /// When true, Again takes its early branch and clears this flag before returning.
    /// </summary>
    public static bool IsBack;
    /// <summary>
    /// Reused by Again and AgainToShop, which reassign its target and method each time before
    /// adding it to RootTw.onFinished.
    /// </summary>
    private EventDelegate Evt = new EventDelegate();
    private EventDelegate eventDele = new EventDelegate();
    private EventDelegate eventTzOver = new EventDelegate();
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // Invoking delayEnableCamera when Mark_UpTran finishes re-enables input after the
        // score-bonus animation; WaitForAddScoreAnim calls delayEnableCamera directly when that
        // tween is not played.
        eventDele.target = this;
        eventDele.methodName = "delayEnableCamera";
        Mark_UpTran.onFinished.Add(eventDele);
    }
    public void PlayGameAgain()
    {
        GameManger.Instance.PlayAgain();
    }

    /// <summary>
    /// 游戏结束显示UI
    /// </summary>
    public void ShowGameOverUI()
    {
        // The boss warning is hidden first so that it does not stay over any of the end panels.
        BossHpUI.Instance.HideWarn();

        // Mode values without a case below do nothing beyond hiding the warning.
        switch(MainMenu.Instance._CurrentModel)
        {
            case GameMode.TZ:
                // This branch posts no gold or gems; ShowTzFailed only adds the run to the
                // lifetime totals.
                ShowTzFailed();
                break;

            case GameMode.WJ:

                // PostData also runs InitPostData, which starts the count-up coroutine;
                // ActiveGameOverUI then opens the result panel.
                PostData();
                ActiveGameOverUI();

                break;

            case GameMode.CG:
                PostData();
                // Data is posted and the labels are filled, but this method does not open the
                // result panel for this mode.
                ChuangGuanOver.Instance.GameOverPost();
                Debug.LogError("Post data=====================");
                break;

        }
    }

    public void ShowTzFailed()
    {
        BackMask.gameObject.SetActive(true);
        RootTw.gameObject.SetActive(false);
        TZTween.gameObject.SetActive(true);
        // Clearing first stops a HideTzFailed callback left by QuitTzFailed from firing when the
        // panel finishes opening.
        TZTween.onFinished.Clear();
        TZTween.PlayForward();

        // The totals are added here because this path skips InitPostData, which does the same
        // accumulation for the other modes.
        PlayerDataMgr.TotalDis += (int)PlayerDataMgr.SingleDistance;
        PlayerDataMgr.TotalZombieNum += PlayerDataMgr.SingleZombieNum;

        PlayerDataMgr.TotaluseTools += PlayerDataMgr.SingleUseTools;

        
        SoundManager.Instance.PlayCgFailedSound();
        SoundManager.Instance.StopBackMusic();
    }


    public void QuitTzFailed()
    {
        // The reverse tween closes the panel, and HideTzFailed runs only once the tween finishes.
        TZTween.onFinished.Clear();
        eventTzOver.target = this;
        eventTzOver.methodName = "HideTzFailed";
        TZTween.onFinished.Add(eventTzOver);
        TZTween.PlayReverse();
    }

    public void TZBacktoMain()
    {
       
        MainMenu.Instance.ActiveMainMenu();

        if (AiYouXiMoreMgr.Instance)
        {
            AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true);
        }

        makeActivatedBeUnactive();

        Debug.LogError("fan hui zhu jie mian!------------");
        FunctionMgr.Instance.ShowFunctionNew();

        SoundManager.Instance.PlayBackMusic(BackMusicType.SceneSelected);
        MainMenu.Instance.SFPageBtn_P_CG.SetActive(false);
        MainMenu.Instance.SFPageBtn_P_TZ.SetActive(false);
        MainMenu.Instance.FPageBtn_P.SetActive(true);
        MainMenu.Instance.CurrentPageIndex = 0;
       

        PlayerHPMgr.Instance.EnableHP();
        CellMgr.Instance.ResetCellMgr();
        BossMgr.Instance.ResetBoss();
        GameManger.Instance.Reset();
        PlayerManager.Instance.ResetPlayer();

        SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
        Time.timeScale = 1;

        // The upgrade tutorial takes priority. If the IsFirstUpgrade pref is still 0 and lifetime
        // kills have reached 20 (for example 18 earlier plus 2 added by ShowTzFailed), the
        // tutorial opens and no popup follows.
        if (SPPrefs.GetInt("IsFirstUpgrade", 0) == 0 && PlayerDataMgr.TotalZombieNum >= 20)
        {
            TutorialMgr.Instance.EnterIntoUpgradeTt();
            return;
        }
        // VIP players get the random gift screen; other players get the VIP offer unless the
        // NoPopWindow pref is nonzero.
        if (PlayerDataMgr.Instance.GetVIPActiveState())
        {
            Gift.Instance.OpenRandomGiftUI(false);
        }
        else if (SPPrefs.GetInt("NoPopWindow", 0) == 0)
        {
            VIPMgr.Instance.OpenVIPUI(false);
        }
    }

    /// <summary>
    /// Reached through TZTween.onFinished after QuitTzFailed. It performs the same return-to-menu
    /// steps as TZBacktoMain and also hides the panel and the backdrop.
    /// </summary>
    public void HideTzFailed()
    {
        MainMenu.Instance.SFPageBtn_P_CG.SetActive(false);
        MainMenu.Instance.SFPageBtn_P_TZ.SetActive(false);
        MainMenu.Instance.FPageBtn_P.SetActive(true);
        MainMenu.Instance.CurrentPageIndex = 0;
        TZTween.gameObject.SetActive(false);
        BackMask.gameObject.SetActive(false);
        MainMenu.Instance.ActiveMainMenu();

        if (AiYouXiMoreMgr.Instance)
        {
            AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true);
        }
        makeActivatedBeUnactive();

        Debug.LogError("fan hui zhu jie mian!------------");
        FunctionMgr.Instance.ShowFunctionNew();

        SoundManager.Instance.PlayBackMusic(BackMusicType.SceneSelected);

        PlayerHPMgr.Instance.EnableHP();
        CellMgr.Instance.ResetCellMgr();
        BossMgr.Instance.ResetBoss();
        GameManger.Instance.Reset();
        PlayerManager.Instance.ResetPlayer();

        SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
        Time.timeScale = 1;

        if (SPPrefs.GetInt("IsFirstUpgrade", 0) == 0 && PlayerDataMgr.TotalZombieNum >= 20)
        {
            TutorialMgr.Instance.EnterIntoUpgradeTt();
            return;
        }
        if (PlayerDataMgr.Instance.GetVIPActiveState())
        {
            Gift.Instance.OpenRandomGiftUI(false);
        }
        else if (SPPrefs.GetInt("NoPopWindow", 0) == 0)
        {
            VIPMgr.Instance.OpenVIPUI(false);
        }
    }

    /// <summary>
    /// 在游戏结束UI点击了再玩按钮
    /// </summary>
    public void PlayGame()
    {
        //______________________保证跑步动作不加载__________________
        PlayerCtr.Instance.ForwardSpeed = 0f;
        // Time is restored to normal speed before a run starts, because the end screens may leave
        // it changed.
        Time.timeScale = 1f;
        // A stored value of 1 lets a run start without any hearts left.
        int InfinitPlay = SPPrefs.GetInt("InfinitPlay", 0);

        // With no hearts and the pref not set to 1, no run starts and only an error is logged; the
        // tutorial check below still runs.
        if (PlayerDataMgr.PlayerHearts > 0 || InfinitPlay == 1)
        {
            OfflineReward.Instance.ReduceOneHeart();
            OfflineReward.Instance.FreshPlayTimes();

            //第一次玩游戏时要显示摇杆恢复动态
            if (!HasPlayed)
            {
                // Only the first successful start goes through GameManger.PlayGame; every later
                // start uses PlayAgain.
                GameManger.Instance.PlayGame();
                HasPlayed = true;
            }
            else
            {
                PlayGameAgain();
            }
            //_____根据道具状态 设置技能的状态
            JieliSkill.Instance.ChangeToNormalSkill();
        }
        else
        {
            Debug.LogError("heart < =0");
        }
        if (TutorialMgr.Instance.IsTutorial)
        {
            TutorialMgr.Instance.ShowWelcom();
        }

    }

    /// <summary>
    /// 根据数据刷新UILabel
    /// </summary>
    public void InitPostData()
    {
        SaveStaticData();

        // This shows the stored best before the bonus is added; WaitForAddScoreAnim re-reads it at
        // the end.
        HighScoreLabel.text = PlayerDataMgr.Instance.GetHighestScore().ToString();

        SingleScoreLabel.text = PlayerDataMgr.SingleScore.ToString();
        SingleZombieLabel.text = PlayerDataMgr.SingleZombieNum.ToString();
        SingleGoldLabel.text = PlayerDataMgr.SingleGold.ToString();

        // The distance is truncated by the int cast, so 123.9 shows as 123; the same truncation is
        // applied to the totals and the per-scene record.
        SingleDisLabel.text = ((int)PlayerDataMgr.SingleDistance).ToString();
        SingleGemsLabel.text = PlayerDataMgr.SingleGems.ToString();

        if (PlayerDataMgr.Instance.GetVIPActiveState())
        {
            // These are fixed label texts; the multipliers actually applied come from
            // PlayerManager.ScoreAddtive and GoldAddtive in WaitForAddScoreAnim.
            VipGoldAdd.text = "+10%";
            VipScoreAdd.text = "+10%";
        }
        else
        {
            VipGoldAdd.text = "+0%";
            VipScoreAdd.text = "+0%";
        }

        PlayerDataMgr.TotalDis += (int)PlayerDataMgr.SingleDistance;
        PlayerDataMgr.TotalZombieNum += PlayerDataMgr.SingleZombieNum;

        PlayerDataMgr.TotaluseTools += PlayerDataMgr.SingleUseTools;

        // The pref key holds the scene id, so scene 3 uses "Scene3Dis".
        string DisStr = "Scene" + PlayerManager.CurrentSceneId.ToString() + "Dis";



        int SceneDis = SPPrefs.GetInt(DisStr, 0);

        // The per-scene best is written only when this run's truncated distance exceeds it; the
        // missing-key default of 0 means the first positive distance is stored.
        if (SceneDis < (int)PlayerDataMgr.SingleDistance)
        {
            Debug.LogError("DisStr --------- =" + DisStr);

            SPPrefs.SetInt(DisStr, (int)PlayerDataMgr.SingleDistance);
        }


        // Quests are checked after the lifetime totals above are updated.
        QuestData.instance.CheckQuests();

        // The coroutine is started by name, so it can also be stopped by that name string.
        StartCoroutine("WaitForAddScoreAnim");
    }

    private void SaveStaticData() { }
    private IEnumerator WaitForAddScoreAnim()
    {
        int wait = 0;

        // The button stays disabled until delayEnableClick re-enables it after the bonus display.
        PlayAgainBtn.isEnabled = false;

        // Each kill adds 150 to the base before the multiplier. For example, a score of 1000 with
        // 4 kills and a multiplier of 0.1 gives (1000 + 600) × 0.1 = 160.
        int scoreAddNum = (int)((PlayerDataMgr.SingleScore + PlayerDataMgr.SingleZombieNum * 150) * PlayerManager.ScoreAddtive);
        // The gold bonus is truncated the same way, so any product below 1 gives 0 and the gold
        // display is skipped.
        int goldAddNum = (int)(PlayerDataMgr.SingleGold * PlayerManager.GoldAddtive);

        int StartNum=1;
        // Each step adds a thirteenth of the score, with a minimum of 1. For 1000 the step is 76,
        // so the count runs 77, 153 and up to 1065 after 14 steps; a score of 0 ends after one
        // step.
        int AddPer = Mathf.Max(1, PlayerDataMgr.SingleScore / 13);

        do
        {
            // Every fourth step (wait values 0, 4, 8 and so on) adds a short timed wait, and every
            // step yields at least one frame.
            if (wait++ % 4 == 0)
            {
                yield return new WaitForSeconds(0.001f);
            }
            StartNum += AddPer;
          
            if (StartNum < PlayerDataMgr.SingleScore)
            {
                string score = StartNum.ToString();
                // Values of three digits or fewer are not written during the count-up. Only one
                // comma is inserted, before the last three digits: 12345 shows as "12,345" and
                // 1234567 as "1234,567".
                if (score.Length > 3)
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.AppendFormat("{0},{1}", score.Substring(0, score.Length - 3), score.Substring(score.Length - 3, 3));
                    SingleScoreLabel.text = sb.ToString();
                }
            }

            yield return null;

        } while (StartNum < PlayerDataMgr.SingleScore);


        // The exact final score is written after the loop, because the last step usually
        // overshoots it.
        string scoreValue = PlayerDataMgr.SingleScore.ToString();
        if (scoreValue.Length > 3)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendFormat("{0},{1}", scoreValue.Substring(0, scoreValue.Length - 3), scoreValue.Substring(scoreValue.Length - 3, 3));
            scoreValue = sb.ToString();
        }
        SingleScoreLabel.text = scoreValue;

        yield return new WaitForSeconds(0.5f);

        if (goldAddNum > 0)
        {
            Gold_UpObj.SetActive(true);
            GoldAdd.text = goldAddNum.ToString();
        }


        // When the tween plays, its finish callback from Start calls delayEnableCamera; otherwise
        // it is called here, so the button is re-enabled on both paths.
        if (scoreAddNum > 0)
        {
            Mark_UpTran.gameObject.SetActive(true);
            ScoreAdd.text = scoreAddNum.ToString();
            Mark_UpTran.ResetToBeginning();
            Mark_UpTran.PlayForward();
        }
        else
        {
            delayEnableCamera();
        }

        // The bonus is added after the label shows the pre-bonus score, so later readers of
        // SingleScore see the total.
        PlayerDataMgr.SingleScore += scoreAddNum;

        HighScoreLabel.text = PlayerDataMgr.Instance.GetHighestScore().ToString();
    }
    private void delayEnableCamera()
    {
        StartCoroutine("delayEnableClick");
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so these 0.1 and 0.2 second delays depend on Time.timeScale
    /// being nonzero.
    /// </summary>
    private IEnumerator delayEnableClick()
    {
        yield return new WaitForSeconds(0.1f);
        UICameraController.Instance.ActiveUICamera();
        yield return new WaitForSeconds(0.2f);
        PlayAgainBtn.isEnabled = true;
    }

    /// <summary>
    /// 更新高分榜
    /// </summary>
    public void ActiveGameOverUI()
    {
        BackMask.gameObject.SetActive(true);

  
          // UpdateHighScore sends this run's figures to the network manager as the panel opens.
          RootTw.gameObject.SetActive(true);
          UpdateHighScore();
          // Clearing first stops a DisActiveGameOverUI callback left by an earlier close from
          // firing right after the panel opens.
          RootTw.onFinished.Clear();
          RootTw.PlayForward();


    }

    public void PostData()
    {
        // Gold and gems are posted as the raw run values before InitPostData refreshes the labels
        // and starts the bonus count-up.
        PlayerDataMgr.Instance.Postdata(Datatype.Gold, PlayerDataMgr.SingleGold);
        PlayerDataMgr.Instance.Postdata(Datatype.Gems, PlayerDataMgr.SingleGems);
        Debug.LogError("Post data=====================Gold ==="+ PlayerDataMgr.SingleGold+"||"+ PlayerDataMgr.SingleGems);
        InitPostData();
    }

    /// <summary>
    /// UI点击回到主页按钮
    /// </summary>
    public void AgainToShop()
    {
        System.GC.Collect();
        BossHpUI.Instance.HideWarn();
        MainMenu.Instance.ActiveMainMenu();
        if (AiYouXiMoreMgr.Instance)
        {
            AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true);
        }
        makeActivatedBeUnactive();
        // This exit opens the prop screen instead of the function screen or the popups used by the
        // other exits.
        PropMgr.Instance.OpenPropUI();
        CellMgr.Instance.ResetCellMgr();
        BossMgr.Instance.ResetBoss();
        PlayerManager.Instance.ResetPlayer();
        GameManger.Instance.Reset();
        Evt.methodName = "DisActiveGameOverUI";
        Evt.target = this;
        RootTw.onFinished.Clear();
        // The panel closes through its reverse tween, and DisActiveGameOverUI hides everything
        // when the tween finishes.
        RootTw.onFinished.Add(Evt);
        RootTw.PlayReverse();
        Mark_UpTran.gameObject.SetActive(false);
        SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
    }
    private void makeActivatedBeUnactive()
    {
        // These calls hide the in-game HUD objects and disable touch input, so touches on the menu
        // do not reach the player controls.
        BLLMove.Instance.SetGameObjectState(false);
        HPAndRMove.Instance.SetGameObjectState(false);
        HP.Instance.SetGameObjectState(false);
        PlayerMgrToParticle.Instance.SetGameObjectState(false);
        Power.Instance.SetGameObjectState(false);
        RTUI.Instance.SetGameObjectState(false);
        TLUI.Instance.SetGameObjectState(false);
        UISKY.Instance.SetGameObjectState(false);
        TouchScreen.Instance.enabled = false;
    }
    /// <summary>
    /// 结束界面响应再次游戏
    /// </summary>
    public void Again()
    {
        System.GC.Collect();
        // Both spawn distances are zeroed so that the next run's spawning starts from 0.
        NpcLoadMgrMD.PropDis = 0;
        NpcLoadMgrMD.BloodDis = 0;
        BossHpUI.Instance.HideWarn();

        if (PayMgr.Instance.SDKType == BillSDKType.AYX)
        {
            AiYouXiMoreMgr.Instance.ActiveAYXM();
            AiYouXiMoreMgr.Instance.ActiveLable(BillSDKType.AYX);
        }
        // This branch does the same resets but does not reverse RootTw. Its upgrade-tutorial check
        // sits inside the AfterTutorial test, whereas the main path checks it first for every
        // player.
        if (IsBack)
        {

            MainMenu.Instance.SFPageBtn_P_CG.SetActive(false);
            MainMenu.Instance.SFPageBtn_P_TZ.SetActive(false);
            MainMenu.Instance.FPageBtn_P.SetActive(true);
            MainMenu.Instance.CurrentPageIndex = 0;
            Debug.LogError("Again --------------------------------------");
            MainMenu.Instance.ActiveMainMenu();

            if (AiYouXiMoreMgr.Instance)
            {
                AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true);
            }
            makeActivatedBeUnactive();
            FunctionMgr.Instance.ShowFunctionNew();
            SoundManager.Instance.PlayBackMusic(BackMusicType.SceneSelected);
            PlayerHPMgr.Instance.EnableHP();
            CellMgr.Instance.ResetCellMgr();
            BossMgr.Instance.ResetBoss();
            GameManger.Instance.Reset();
            PlayerManager.Instance.ResetPlayer();
            SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
            Time.timeScale = 1;

            // While the AfterTutorial pref is 0, the player gets the upgrade tutorial or a popup;
            // once it is set, the tutorial reward is shown instead.
            if (SPPrefs.GetInt("AfterTutorial", 0) == 0)
            {
                if (SPPrefs.GetInt("IsFirstUpgrade", 0) == 0 && PlayerDataMgr.TotalZombieNum >= 20)
                {
                    TutorialMgr.Instance.EnterIntoUpgradeTt();
                }
                else
                {
                    if (PlayerDataMgr.Instance.GetVIPActiveState())
                    {
                        Gift.Instance.OpenRandomGiftUI(true);
                    }
                    else if (SPPrefs.GetInt("NoPopWindow", 0) == 0)
                    {
                        VIPMgr.Instance.OpenVIPUI(true);
                    }
                }
            }
            else
            {
                TutorialMgr.Instance.ShowTtReward();
            }
            // Clearing the flag sends the next call through the main path.
            IsBack = false;
            return;
        }
        Evt.methodName = "DisActiveGameOverUI";
        Evt.target = this;
        RootTw.onFinished.Clear();
        RootTw.onFinished.Add(Evt);
        RootTw.PlayReverse();
        Mark_UpTran.gameObject.SetActive(false);
        MainMenu.Instance.ActiveMainMenu();
        if (AiYouXiMoreMgr.Instance)
        {
            AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true);
        }
        makeActivatedBeUnactive();
        //_______________________返回后显示功能块___________
    
        FunctionMgr.Instance.ShowFunctionNew();

        SoundManager.Instance.PlayBackMusic(BackMusicType.SceneSelected);

        PlayerHPMgr.Instance.EnableHP();
        CellMgr.Instance.ResetCellMgr();
        BossMgr.Instance.ResetBoss();
        GameManger.Instance.Reset();
        PlayerManager.Instance.ResetPlayer();

        SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
        Time.timeScale = 1;

        // The upgrade tutorial returns early here, so it also skips the AfterTutorial branch
        // below.
        if (SPPrefs.GetInt("IsFirstUpgrade", 0) == 0 && PlayerDataMgr.TotalZombieNum >= 20)
        {
            TutorialMgr.Instance.EnterIntoUpgradeTt();
            return;
        }
      
       
        Debug.LogError("1111111111111111XXXXXXXXXXXX000000000000000");

        if (SPPrefs.GetInt("AfterTutorial", 0) == 0)
        {
            if (PlayerDataMgr.Instance.GetVIPActiveState())
            {
                Gift.Instance.OpenRandomGiftUI(true);
            }
            else if (SPPrefs.GetInt("NoPopWindow", 0) == 0)
            {
                VIPMgr.Instance.OpenVIPUI(true);
            }
        }
        else
        {
            TutorialMgr.Instance.ShowTtReward();
        }
        if (RewardMgr.Instance.Rootobj.activeSelf) { return; }

    }

    public void CgPlayNext()
    {
        System.GC.Collect();
        NpcLoadMgrMD.PropDis = 0;
        NpcLoadMgrMD.BloodDis = 0;
        BossHpUI.Instance.HideWarn();
        MainMenu.Instance.ActiveMainMenu();
        // Unlike CgPlayAgain, which calls ShowTools, this path opens the mini-map selection; both
        // set the mode back to CG and raise the same four selection flags.
        MiniMapSelect.Instance.ShowMiniMap();
        MainMenu.Instance._CurrentModel = GameMode.CG;

        MainMenu.IsSceneSelect = true;
        MainMenu.IsMapSelect = true;
        MainMenu.IsDisplayRolePet = true;
        MainMenu.IsDisplayProp = true;
        makeActivatedBeUnactive();
        PlayerHPMgr.Instance.EnableHP();
        CellMgr.Instance.ResetCellMgr();
        BossMgr.Instance.ResetBoss();
        GameManger.Instance.Reset();
        PlayerManager.Instance.ResetPlayer();
        SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
        Time.timeScale = 1;
    }
    public void CgPlayAgain()
    {
        System.GC.Collect();
        NpcLoadMgrMD.PropDis = 0;
        NpcLoadMgrMD.BloodDis = 0;
        BossHpUI.Instance.HideWarn();
        MainMenu.Instance.ActiveMainMenu();

        MainMenu.Instance.ShowTools();

        MainMenu.Instance._CurrentModel = GameMode.CG;
        MainMenu.IsSceneSelect = true;
        MainMenu.IsMapSelect = true;
        MainMenu.IsDisplayRolePet = true;
        MainMenu.IsDisplayProp = true;
        makeActivatedBeUnactive();
        PlayerHPMgr.Instance.EnableHP();
        CellMgr.Instance.ResetCellMgr();
        BossMgr.Instance.ResetBoss();
        GameManger.Instance.Reset();
        PlayerManager.Instance.ResetPlayer();
        SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
        Time.timeScale = 1;

    }



    private void newHighScoreUI()
    {
        afterNewHighScoreUI();
    }
    private void afterNewHighScoreUI()
    {
        secondTs.gameObject.SetActive(true);
        secondTs.onFinished.Clear();

        // A new delegate replaces every AgainButton click handler, so the button now closes this
        // panel.
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "beforeCloseNewHighScoreUI";
        AgainButton.onClick.Clear();
        AgainButton.onClick.Add(ed);

        secondTs.PlayForward();
    }

    private void beforeCloseNewHighScoreUI()
    {
        closeNewHighScoreUI();
    }
    private void closeNewHighScoreUI()
    {
        
        EventDelegate ed = new EventDelegate();
        ed.target = this;
        ed.methodName = "DisActiveGameOverUI";
        // DisActiveGameOverUI runs only after the reverse tween of the second panel finishes,
        // while the menu resets below run at once.
        secondTs.onFinished.Clear();
        secondTs.onFinished.Add(ed);
        secondTs.PlayReverse();
        BossHpUI.Instance.HideWarn();
        MainMenu.Instance.ActiveMainMenu();
        if (AiYouXiMoreMgr.Instance)
        {
            AiYouXiMoreMgr.Instance.ButtonMgr.SetActive(true);
        }
        makeActivatedBeUnactive();
        BossHpUI.Instance.HideWarn();
        FunctionMgr.Instance.ShowFunctionNew();
        SoundManager.Instance.PlayBackMusic(BackMusicType.SceneSelected);
        PlayerHPMgr.Instance.EnableHP();
        CellMgr.Instance.ResetCellMgr();
        BossMgr.Instance.ResetBoss();
        GameManger.Instance.Reset();
        PlayerManager.Instance.ResetPlayer();

        SoundManager.Instance.PlayBackMusic(BackMusicType.GameLaunch);
        Time.timeScale = 1;

        if (SPPrefs.GetInt("IsFirstUpgrade", 0) == 0 && PlayerDataMgr.TotalZombieNum >= 20)
        {
            TutorialMgr.Instance.EnterIntoUpgradeTt();
            return;
        }

        // When the reward root is active, the gift and VIP popups and the tutorial reward are not
        // shown.
        if (RewardMgr.Instance.Rootobj.activeSelf) { return; }
        if (SPPrefs.GetInt("AfterTutorial", 0) == 0)
        {
            if (PlayerDataMgr.Instance.GetVIPActiveState())
            {
                Gift.Instance.OpenRandomGiftUI(true);
            }
            else if (SPPrefs.GetInt("NoPopWindow", 0) == 0)
            {
                VIPMgr.Instance.OpenVIPUI(true);
            }
        }
        else
        {
            TutorialMgr.Instance.ShowTtReward();
        }
       
        
    }
    /// <summary>
    /// This is the final step after the close tweens. It hides the bonus tween, the result panel,
    /// the backdrop and the second panel if open, and resets the main-menu page buttons.
    /// </summary>
    public void DisActiveGameOverUI()
    {
        Mark_UpTran.gameObject.SetActive(false);
        RootTw.gameObject.SetActive(false);
        BackMask.gameObject.SetActive(false);
        if (secondTs.gameObject.activeSelf)
            secondTs.gameObject.SetActive(false);

        MainMenu.Instance.SFPageBtn_P_CG.SetActive(false);
        MainMenu.Instance.SFPageBtn_P_TZ.SetActive(false);
        MainMenu.Instance.FPageBtn_P.SetActive(true);
    }


    /// <summary>
    /// 更新最高分数
    /// </summary>
    public void UpdateHighScore()
    {
        string HighScoreNew = PlayerDataMgr.Instance.GetHighestScore().ToString();
        string DisNew = ((int)PlayerDataMgr.SingleDistance).ToString();

        // The third argument is built from SingleGold.
        string GemNew = PlayerDataMgr.SingleGold.ToString();

        // The VIP state is sent as the text "1" or "0", and every argument passed to
        // UpdateHightScore is a string.
        string FlagStr = PlayerDataMgr.Instance.GetVIPActiveState() ? "1" : "0";

        string killStr = PlayerDataMgr.SingleZombieNum.ToString();

        NetWorkMgr.Instance.UpdateHightScore(HighScoreNew, DisNew, GemNew, FlagStr, killStr);
    }
}
