/*
 * Runs one play session as a singleton: a game-state machine, the per-frame time scale and forward
 * speed, paced destruction of queued road objects, and the coroutines that play the death
 * sequences. ChangeGameState is the entry point for state changes. A GameOver request passes
 * through a 0.5 s Protect latch, a GameStop check, the revive path and the death-run path before
 * the state is stored and UpdateGameStatMachine runs that state's entry action. Update recomputes
 * GameLevel every frame and, only while GameRunning, writes Time.timeScale and the player's speed.
 * Jieli, Revive, DeathRun and PlayerDie share the same sequence of releasing followers, playing
 * the die animation and spawning Tool_Mubei into TempMubei; Reset stops them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;

/// <summary>
/// Held in the static _CurrentGameState. Only GameStart, GameRunning, GameOver and GameRevive have
/// entry actions in UpdateGameStatMachine. GmaeDeathRun is written directly by ChangeGameState, and
/// GameStop makes later GameOver requests return early.
/// </summary>
public enum GameState
{
    GameDefault,
    GameStart,
    GameRunning,
    GameOver,
    GamePause,
    GameRevive,
    GmaeDeathRun,
    GameStop,
    PlayerDie
}

/// <summary>
/// Held in the static _CurrentStepState, which this class only initialises.
/// </summary>
public enum StepState
{
    StepDefault,
    StepNewbiStart,
    StepNewbiChangeRight,
    StepNewbiChangeLeft,
    StepNewbiJump,
    StepNewbiSiDiao,
    StepNewbiXueZhi,
    StepNewbiTiger,
    StepNewbiShield,
    StepNewbiSlowDown,
    StepNewbiStop,
    StepNewbiFinallyShow
}

public class GameManger : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, so it points at the most recently awoken instance; Revive also calls back
    /// through it.
    /// </summary>
    public static GameManger Instance;
    /// <summary>
    /// Written each running frame, 0 while the tutorial's StopTime is set and 1.2 otherwise, then
    /// copied to Time.timeScale.
    /// </summary>
    public float TimeScale;

    public static bool Test = false;


    public static StepState _CurrentStepState = StepState.StepDefault;
    /// <summary>
    /// Holds the Tool_Mubei instance spawned by the death coroutines. DeathRun and PlayerDie spawn
    /// one only when this is null, so an earlier instance is reused. Reset destroys it and clears
    /// the field.
    /// </summary>
    [HideInInspector]
    public GameObject TempMubei;

    public static bool IsNoneNetVersion = false; 

    /// <summary>
    /// Set by SlowDown and cleared at the end of IE_V_Recover; while it is true UpdateSpeed does
    /// not touch ForwardSpeed, so the recovery curve is not overwritten each frame.
    /// </summary>
    public bool IsSlowDown = false;

    /// <summary>
    /// Latch that lets one GameOver through per 0.5 s. It is set on the first request, cleared by
    /// GameOverProtect after 0.5 s, and also cleared by PlayGame and PlayAgain. A GameOver that
    /// arrives while it is set is dropped.
    /// </summary>
    [SerializeField]
    private bool Protect;

    /// <summary>
    /// 1 to 5, recomputed from SceneDistance every frame by UpdateTimeLevel in every game state.
    /// </summary>
    public int GameLevel = 1;

    [HideInInspector]public RunningState runState = RunningState.Default;

    /// <summary>
    /// Filled by EnqueDeletRoadObj and drained by DeletRoadObj at one object per 0.1 s.
    /// </summary>
    public Queue<GameObject> NeedDeletObjQue = new Queue<GameObject>();
    /// <summary>
    /// Drained by DelayDeletRoadObj at one object per 0.1 s, starting 5 s after
    /// StartDelayDeletRoadObj.
    /// </summary>
    public Queue<GameObject> NeedDeletDelayObjQue = new Queue<GameObject>();
    /// <summary>
    /// Static, so its value outlives this component. Change it through ChangeGameState so entry
    /// actions run; only the death-run branch writes it directly.
    /// </summary>
    public static GameState _CurrentGameState = GameState.GameDefault; 
    private void Awake()
    {
        Instance = this;
     
    }

    /// <summary>
    /// Only queues the object; nothing is destroyed until StartDeletRoadObj runs.
    /// </summary>
    public void EnqueDeletRoadObj(GameObject obj)
    {
        NeedDeletObjQue.Enqueue(obj);
    }

    //开始销毁路面物体 在底板销毁的时候调用
    public void StartDeletRoadObj()
    {
        if (this.gameObject != null)
        {
            // Stopping by name before starting keeps a single drain running, because
            // string-started coroutines can only be stopped by the same name.
            StopCoroutine("DeletRoadObj");
            StartCoroutine("DeletRoadObj");
        }
    }

    //开始延迟销毁路面物体 在底板销毁的时候调用
    public void StartDelayDeletRoadObj()
    {
        // Cancelling first means repeated calls restart the 5 s countdown from the last call
        // instead of stacking several drains.
        CancelInvoke("DeletDelayObj");
        Invoke("DeletDelayObj", 5);//延迟5秒再开始销毁 减少障碍爆点造成的卡顿
    }

    private void DeletDelayObj()
    {
        if (this.gameObject != null)
        {
            StopCoroutine("DelayDeletRoadObj");
            StartCoroutine("DelayDeletRoadObj");
        }
    }

    /// <summary>
    /// The loop rechecks Count every pass, so objects queued during the drain are also destroyed.
    /// For example, 20 queued objects take about 2 s of scaled time.
    /// </summary>
    IEnumerator DelayDeletRoadObj()
    {
        while (NeedDeletDelayObjQue.Count > 0)
        {
            UnityEngine.Object.Destroy(NeedDeletDelayObjQue.Dequeue());
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Same pacing as DelayDeletRoadObj but with no initial delay; spreading Destroy calls over
    /// frames avoids destroying a whole batch in one frame.
    /// </summary>
    IEnumerator DeletRoadObj()
    {
        while (NeedDeletObjQue.Count > 0)
        {
            UnityEngine.Object.Destroy(NeedDeletObjQue.Dequeue());
            yield return new WaitForSeconds(0.1f);
        }
    }

	// Use this for initialization
	void Start () 
    {
        // Auto-rotation is limited to the two landscape orientations, so the screen flips between
        // them but never goes portrait.
        Screen.orientation = ScreenOrientation.AutoRotation;

        Screen.autorotateToLandscapeLeft  = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    void Update()
    {
        UpdateTimeLevel();
    }

    /// <summary>
    /// Returns false while any listed AI mode is enabled, the tutorial or its boss is active, or
    /// ForceChangeSpeed is set. Those systems own ForwardSpeed, so UpdateSpeed leaves it alone.
    /// </summary>
    private bool CheckIfCanChangeSpeed()
    {
        bool canChange = true;

        if (AIMgr.Instance.FastWingAI.enabled ||
            AIMgr.Instance.FastRun.enabled ||
            AIMgr.Instance.DeathRunAI.enabled ||
            AIMgr.Instance.UnderRunAI.enabled ||
            TutorialMgr.Instance.IsTutorial ||
            AIMgr.Instance.Rainbow.enabled ||(TutorialMgr.Instance.TtBoss)||
            PlayerManager.Instance.ForceChangeSpeed)
        {
            canChange = false;
        }

        return canChange;
    }

    

    /// <summary>
    /// Both Id branches set -10 and differ only in when recovery starts, 0.1 s for Id 0 and 0.2 s
    /// otherwise. Nothing happens while the Rainbow AI is enabled.
    /// </summary>
    public void SlowDown(int Id = 1)
    {
        if (AIMgr.Instance.Rainbow.enabled)
            return;

        IsSlowDown = true;

        if (Id == 0)
        {
            PlayerCtr.Instance.ForwardSpeed =  -10;
            // Cancelling the pending recovery and stopping any running IE_V_Recover means a second
            // hit restarts from -10 rather than resuming the earlier curve.
            CancelInvoke("Volicity_Recover");
            Invoke("Volicity_Recover", 0.1f);
            StopCoroutine("IE_V_Recover");
        }
        else
        {
            PlayerCtr.Instance.ForwardSpeed = -10;
            CancelInvoke("Volicity_Recover");
            Invoke("Volicity_Recover", 0.2f);
            StopCoroutine("IE_V_Recover");
        }
        
    }

    /// <summary>
    /// Called by name through Invoke from SlowDown.
    /// </summary>
    public void Volicity_Recover()
    {
        StartCoroutine("IE_V_Recover");
    }
    /// <summary>
    /// Jumps to 50, holds 0.5 s, then eases toward 90 for 3 s of scaled time before snapping to 90.
    /// With deltaTime 1/60 the lerp factor is about 0.0017, so 180 frames close only about 26% of
    /// the 40 gap, ending near 60 before the snap. If Time.timeScale is 0, deltaTime is 0 and the
    /// loop waits until time resumes.
    /// </summary>
    IEnumerator IE_V_Recover()
    {
        PlayerCtr.Instance.ForwardSpeed =50;
        yield return new WaitForSeconds(0.5f);
        float Ti = 0;
        while (Ti < 3)
        {
            Ti += Time.deltaTime;
            float v = 0f;
            v = Mathf.Lerp(PlayerCtr.Instance.ForwardSpeed, 90, Time.deltaTime * 0.1f);
            PlayerCtr.Instance.ForwardSpeed = v;
            // Yielding a plain value resumes on the next frame.
            yield return 1;
        }
        PlayerCtr.Instance.ForwardSpeed = 90;
        // From the next running frame UpdateSpeed takes over and applies the distance-based speed.
        IsSlowDown = false;
    }
    

    /// <summary>
    /// Runs each running frame unless another system owns speed or a slowdown is in progress.
    /// </summary>
    private void UpdateSpeed()
    {

        if (CheckIfCanChangeSpeed())
        { 
            if (IsSlowDown)
            {
                return;
            }
            // Adds 2.5 for each full 2500 of SingleDistance. For example, 6000 gives int(2.4)=2
            // and 95, and 12500 gives 102.5, clamped to 100. The cap is reached from 10000.
            float Speed = 90f + (int)(PlayerDataMgr.SingleDistance / 2500f) * 2.5f;

             PlayerCtr.Instance.ForwardSpeed = Mathf.Clamp(Speed,0,100);
           
        }

    }


    /// <summary>
    /// Buckets of 400 in SceneDistance: 950 gives level 3, and anything from 1600 gives 5.
    /// </summary>
    private void UpdateTimeLevel()
    {
        int tnl = 0;
        if(PlayerDataMgr.SceneDistance <400)
        {
            tnl = 1;
        }
        else if(PlayerDataMgr.SceneDistance <800)
        {
            tnl = 2;
        }
        else if(PlayerDataMgr.SceneDistance <1200)
        {
            tnl = 3;
        }       
        else if (PlayerDataMgr.SceneDistance < 1600)
        {
            tnl = 4;
        }
        else 
        {
            tnl = 5;
        }
      
        

        GameLevel = tnl;
        //替身强制暂停
        if (PlayerManager.Instance.ForceChangeSpeed)
        {
            // Holds the player at 0 and skips the time-scale and speed updates below for as long
            // as the flag is set.
            PlayerCtr.Instance.ForwardSpeed = 0;
            return;
        }

        if (_CurrentGameState == GameState.GameRunning)
        {
            // While that slow animation plays, this frame leaves Time.timeScale and ForwardSpeed
            // untouched.
            if(AIMgr.Instance.FeibiaoAI.GetComponent<Feibiao>().mSlowAnim == true)
            {
                return;
            }
            if (TutorialMgr.Instance.StopTime)
            {
                TimeScale = 0f;
            }
            else
            {
                TimeScale = 1.2f;
            }
           

            // Written only in GameRunning; in any other state Time.timeScale keeps its last value.
            Time.timeScale = TimeScale;

            UpdateSpeed();

        }
    }
    
    /// <summary>
    /// 使不活动的物体变得活动起来
    /// </summary>
    private void makeUnactivatedBeActive()
    {
        // Shows the HUD objects, re-enables touch input and turns HP on before the run starts;
        // called by both PlayGame and PlayAgain.
        BLLMove.Instance.SetGameObjectState(true);
        HPAndRMove.Instance.SetGameObjectState(true);
        PowerUIMove.Instance.MoveToNoSeen();
        PlayerMgrToParticle.Instance.SetGameObjectState(true);
        Power.Instance.SetGameObjectState(true);
        RTUI.Instance.SetGameObjectState(true);
        TLUI.Instance.SetGameObjectState(true);
        UISKY.Instance.SetGameObjectState(true);
        TouchScreen.Instance.enabled = true;
        PlayerHPMgr.Instance.EnableHP();
        
        HP.Instance.SetGameObjectState(true);
 
    }

    /// <summary>
    /// PlayAgain runs the same steps in the same order. The state change is followed by clearing
    /// Protect, so a latch armed in the previous run cannot swallow this run's first GameOver.
    /// </summary>
    public void PlayGame()
    {
        roleUseTimesHandle();
        
        Debug.LogError("PlayGame ! ");

        makeUnactivatedBeActive();
        ChangeGameState(GameState.GameStart);
        JieliHint.Instance.InitRoleActiveList();
        ReviveMgr.Instance.InitReviveCase();
        Protect = false;

        


    }
    /// <summary>
    /// Identical to PlayGame.
    /// </summary>
    public void PlayAgain()
    {
        roleUseTimesHandle();

        Debug.LogError("PlayAgain ! ");

        makeUnactivatedBeActive();
        ChangeGameState(GameState.GameStart);
        JieliHint.Instance.InitRoleActiveList();
        ReviveMgr.Instance.InitReviveCase();
        Protect = false;

      
        
    }

    /// <summary>
    /// 角色使用次数
    /// </summary>
    private void roleUseTimesHandle()
        {
            RoleType mRT = RoleType.Normal;
            switch (PlayerManager.Instance.CurrentPlayer)
            {
                case Characters.Normal:
                    mRT = RoleType.Normal;
                    break;
                case Characters.Police:
                    mRT = RoleType.Police;
                    break;
                case Characters.Peri:
                    mRT = RoleType.Peri;
                    break;
                case Characters.Jackson:
                    mRT = RoleType.SantaClaus;
                    break;
                case Characters.Qing:
                    mRT = RoleType.ChinaZombie;
                    break;
            }

            if (SPPrefs.GetInt(mRT.ToString() + "UseState", 0) == 1 && PlayerDataMgr.Instance.GetRoleUseTimes(mRT) > 0)
            {
                PlayerDataMgr.Instance.SetRoleUseTimes(mRT, PlayerDataMgr.Instance.GetRoleUseTimes(mRT) - 1);
            }
    }

    /// <summary>
    /// 宠物使用次数
    /// </summary>
    private void petUseTimesHandle()
    {
        
    }
    /// <summary>
    /// 游戏结束回调
    /// </summary>
    protected void GameOverProtect()
    {
        Protect = false;
    }

    /// <summary>
    /// For GameOver the checks run in order: latch, GameStop, revive, death run. The latch is armed
    /// before the GameStop and revive checks, so even a GameOver rejected there blocks further ones
    /// for 0.5 s.
    /// </summary>
    public void ChangeGameState(GameState NewState)
    {
        if (NewState == GameState.GameOver)
        {
            if (!Protect)
            {
                Protect = true;
            
                Invoke("GameOverProtect",0.5f);
            }
            else
            {
                return;
            }
            if (_CurrentGameState == GameState.GameStop)
            {
                return;
            }
            // When the revive/jieli path accepts, the state is left unchanged and only the hint is
            // hidden.
            if (ReviveMgr.Instance.EnterIntoReviveAndJieli())
            {
                TutorialMgr.Instance.JiexueHint.SetActive(false);
                return;
            }
            
            // A death run needs a DWill or GWill in stock, a positive WillNuminSingleGame, and CG
            // or WJ mode. With a count of 1, the first GameOver becomes a death run and leaves 0;
            // the next GameOver, at least 0.5 s later, reaches EnterGameOver unless revive takes
            // it.
            if ((PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.DWill) > 0 || PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.GWill) > 0)
                && PlayerDataMgr.WillNuminSingleGame > 0 && (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ))
            {
                // Written directly and followed by a return, so UpdateGameStatMachine does not run
                // for this state.
                _CurrentGameState = GameState.GmaeDeathRun;
                PlayerDataMgr.WillNuminSingleGame--;
                EnterDeathRun();
                return;
            }
        }

        // Re-requesting the current state does nothing, so entry actions such as EnableCurve or
        // the PlayerDie coroutine never run twice.
        if (_CurrentGameState == NewState )
        {
            return;
        }

        _CurrentGameState = NewState;
        UpdateGameStatMachine();
    }

    /// <summary>
    /// GameDefault, GamePause, GameStop, GmaeDeathRun and PlayerDie have no entry action here.
    /// </summary>
    private void UpdateGameStatMachine()
    { 
        switch(_CurrentGameState)
        {
            case GameState.GameStart:
                GameStart();
                break;
            case GameState.GameRunning:
                EnterGameRunning();
                break;
            case GameState.GameOver:
                EnterGameOver();
                break;
            case GameState.GamePause:
                break;
            case GameState.GameRevive:
                ReviveMgr.Instance.OpenReviveUI(true);
                break;
            
        }

    }

    /// <summary>
    /// The nested ChangeGameState call makes GameStart a transient state: by the time StartCalcHp
    /// runs, the state is already GameRunning and the curve is enabled.
    /// </summary>
    private void GameStart()
    {
        PlayerManager.Instance.EnablePlayer(PlayerManager.Instance.CurrentPlayer);
        PlayerManager.Instance.CurrentPlayerinfo.transform.GetChild(0).gameObject.SetActive(false);
        ChangeGameState(GameState.GameRunning); 

        PlayerHPMgr.Instance.StartCalcHp();

        StartCoroutine("WaitForGameStart");

    }

    /// <summary>
    /// Waits use scaled time, so at the running time scale of 1.2 the 1 s wait is about 0.83 s of
    /// real time. Started by name, so Reset's StopAllCoroutines cancels it.
    /// </summary>
    IEnumerator WaitForGameStart()
    {
        yield return new WaitForSeconds(1f);
        PlayerCtr.Instance.StartMove();
        yield return new WaitForSeconds(0.1f);
        AIMgr.Instance.EnableAI(PlayerAI.UnderRun, ZombieType.ZombieNormal, Vector3.zero, true);
       
    }
    private void EnterGameRunning()
    {
        CurveChange.Instance.EnableCurve();
       
    }

    public void Enterjieli()
    {
        StartCoroutine("Jieli");
    }

    /// <summary>
    /// Slows the run animation and the player to 30, unless ForceChangeSpeed owns speed, then
    /// releases every occupied ZombiePt slot. After that it plays the die animation, hides Quad,
    /// spawns Tool_Mubei and shows the jieli UI. It does not change the game state, and it always
    /// spawns a new instance into TempMubei.
    /// </summary>
    IEnumerator Jieli()
    { 
        TouchScreen.CanLRMove=false;
        PlayerManager.Instance.CurrentPlayerinfo.anim["Run2"].speed = 0.5f;
       
        bool havefallowZombie = false;

        if (!PlayerManager.Instance.ForceChangeSpeed)
        {
            PlayerCtr.Instance.ForwardSpeed = 30f;
        }

        foreach (Transform ts  in PlayerManager.Instance.CurrentPlayerinfo.ZombiePt)
        {
            if (ts != null)
            {
                if (ts.childCount != 0)
                {
                    // The random pause is per occupied slot; for example, 3 occupied slots add
                    // between 0.15 and 0.6 s.
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.2f));
                    ZombieDie Zd= ts.GetComponentInChildren<ZombieDie>();
                    if (Zd != null)
                    {
                        havefallowZombie = true;
                        //boss关 直接杀掉无法移除的尸体
                        if (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
                        {
                            UnityEngine.Object.Destroy(Zd.gameObject, 0.1f);
                        }
                        else
                        {
                            Zd.ZombieLostFallow(7);
                        }
                    }
                    else
                    {
                        foreach (Transform child in ts)//框子内 
                        {
                            UnityEngine.Object.Destroy(child.gameObject, 0.1f);
                        }
                    }
                   
                }

            }
        }

        // The long pause applies only when a ZombieDie follower was found in a slot.
        if (havefallowZombie)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }
       
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Die");
         // The death sound plays only if Quad is still active at this point.
         if( PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.activeSelf)
         {
          /***********************************  声音控制*********************************/
          SoundManager.Instance.PlayOneShot(EffectMusicType.PlayerDie);
          /***********************************  End  *********************************/
         }
        
        PlayerManager.Instance.CurrentPlayerinfo.anim["Die"].speed = 0.8f;
        
        PlayerCtr.Instance.ForwardSpeed = 0f;
        yield return new WaitForSeconds(2f);
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        
       
        yield return 1;
        // Spawned at the player's position using the PlayerManager rotation; the tween is reset
        // before Play so it starts from the beginning.
        TempMubei =  Instantiate(Resources.Load("Property/Tool_Mubei"), PlayerManager.Instance.CurrentPlayerinfo.transform.position, PlayerManager.Instance.transform.rotation) as GameObject;
        TempMubei.GetComponentInChildren< TweenPosition>().ResetToBeginning();
        TempMubei.GetComponentInChildren<TweenPosition>().Play(true);
        TempMubei.GetComponent<DestorySelf>().DelayTime = 12;
        TempMubei.transform.rotation = PlayerManager.Instance.transform.rotation;
        Debug.LogError("jieli -------------------- Mubei");
        yield return new WaitForSeconds(1.0f);
        PlayerHPMgr.Instance.Reset();
        JieliHint.Instance.Showjieli();
        
    }

    public void EnterRevive()
    {
        StartCoroutine("Revive");
    }

    /// <summary>
    /// Subtracts one from the stored Rebon count, then runs the same release-and-die sequence as
    /// Jieli, with the sound always played. It ends by returning to GameRunning and reviving the
    /// current character. If the state is already GameRunning, that ChangeGameState call does
    /// nothing.
    /// </summary>
    IEnumerator Revive()
    {
        TouchScreen.CanLRMove = false;
        int Cnum = SPPrefs.GetInt(ToolsInshopType.Rebon.ToString(), 0);
        Cnum--;
        SPPrefs.SetInt(ToolsInshopType.Rebon.ToString(),Cnum);
        
        PlayerManager.Instance.CurrentPlayerinfo.anim["Run2"].speed = 0.5f;

        bool havefallowZombie = false;

        if (!PlayerManager.Instance.ForceChangeSpeed)
        {
            PlayerCtr.Instance.ForwardSpeed = 30f;
        }

        foreach (Transform ts  in PlayerManager.Instance.CurrentPlayerinfo.ZombiePt)
        {
            if (ts != null)
            {
                if (ts.childCount != 0)
                {
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.2f));
                    ZombieDie Zd= ts.GetComponentInChildren<ZombieDie>();
                    if (Zd != null)
                    {
                        havefallowZombie = true;
                        if (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
                        {
                            UnityEngine.Object.Destroy(Zd.gameObject, 0.1f);
                        }
                        else
                        {
                            Zd.ZombieLostFallow(7);
                        }
                    }
                    else
                    {
                        foreach (Transform child in ts)//框子内 
                        {
                            UnityEngine.Object.Destroy(child.gameObject,0.1f);
                        }
                    }

                }

            }
        }

        if (havefallowZombie)
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }

     
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Die");
        SoundManager.Instance.PlayOneShot(EffectMusicType.PlayerDie);
        PlayerManager.Instance.CurrentPlayerinfo.anim["Die"].speed = 0.8f;
        PlayerCtr.Instance.ForwardSpeed = 0f;
        yield return new WaitForSeconds(2f);
         PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
         yield return 1;
        TempMubei =  Instantiate(Resources.Load("Property/Tool_Mubei"), PlayerManager.Instance.CurrentPlayerinfo.transform.position, PlayerManager.Instance.transform.rotation) as GameObject;
        TempMubei.GetComponentInChildren<TweenPosition>().ResetToBeginning();
        TempMubei.GetComponentInChildren<TweenPosition>().Play(true);
        TempMubei.GetComponent<DestorySelf>().DelayTime = 12;
        Debug.LogError("Riveve -------------------mubei");
        yield return new WaitForSeconds(1.0f);
        PlayerHPMgr.Instance.Reset();
        GameManger.Instance.ChangeGameState(GameState.GameRunning);
        PlayerManager.Instance.ReviveWithPlayer(PlayerManager.Instance.CurrentPlayer);


    }

    /// <summary>
    /// Reached only through UpdateGameStatMachine. It forces a garbage collection, stops the curve,
    /// and starts PlayerDie, which ends by showing the game-over UI.
    /// </summary>
    private void EnterGameOver()
    {
        TouchScreen.CanLRMove = false;
        System.GC.Collect();
        CurveChange.Instance.StopCurve();
        StartCoroutine("PlayerDie");
        PowerUIMove.Instance.MoveToNoSeen();
    }

    /// <summary>
    /// Called straight from ChangeGameState's death-run branch, so there is no state-machine
    /// dispatch and no forced collection.
    /// </summary>
    public void EnterDeathRun()
    {
        TouchScreen.CanLRMove = false;
        CurveChange.Instance.StopCurve();
        StartCoroutine("DeathRun");
        PowerUIMove.Instance.MoveToNoSeen();
    }

    /// <summary>
    /// Uses the same follower release with a shorter 1 s pause. The die animation plays only if
    /// Quad is visible, and an existing TempMubei is reused. It ends by enabling the DeathRun AI
    /// rather than showing game-over UI.
    /// </summary>
    IEnumerator DeathRun()
    { 
        PlayerManager.Instance.CurrentPlayerinfo.anim["Run2"].speed = 0.5f;

        bool havefallowZombie = false;

        if (!PlayerManager.Instance.ForceChangeSpeed)
        {
            PlayerCtr.Instance.ForwardSpeed = 30f;
        }

        foreach (Transform ts  in PlayerManager.Instance.CurrentPlayerinfo.ZombiePt)
        {
            if (ts != null)
            {
                if (ts.childCount != 0)
                {
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.2f));
                    ZombieDie Zd= ts.GetComponentInChildren<ZombieDie>();
                    if (Zd != null)
                    {
                        havefallowZombie = true;
                        if (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
                        {
                            UnityEngine.Object.Destroy(Zd.gameObject, 0.1f);
                        }
                        else
                        {
                            Zd.ZombieLostFallow(7);
                        }
                    }
                    else
                    {
                        foreach (Transform child in ts)//框子内 
                        {
                            UnityEngine.Object.Destroy(child.gameObject, 0.1f);
                        }
                    }

                }

            }
        }

        if (havefallowZombie)
        {
            yield return new WaitForSeconds(1f);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }
       
        if (PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.activeSelf)
        {
            PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Die");
            SoundManager.Instance.PlayOneShot(EffectMusicType.PlayerDie);
            PlayerManager.Instance.CurrentPlayerinfo.anim["Die"].speed = 1f;
            PlayerCtr.Instance.ForwardSpeed = 0f;
            
            yield return new WaitForSeconds(2.5f);
        }
        // Repeated here because the die branch above is skipped when Quad is already hidden.
        PlayerCtr.Instance.ForwardSpeed = 0f;
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);

        yield return 1;
        if (TempMubei == null)
        {
            TempMubei =  Instantiate(Resources.Load("Property/Tool_Mubei"), PlayerManager.Instance.CurrentPlayerinfo.transform.position, PlayerManager.Instance.transform.rotation) as GameObject;
            TempMubei.GetComponentInChildren<TweenPosition>().ResetToBeginning();
            TempMubei.GetComponentInChildren<TweenPosition>().Play(true);
            TempMubei.GetComponent<DestorySelf>().DelayTime = 12;
            Debug.LogError("Death Run -----------------mubei ");
        }
        
        
        yield return new WaitForSeconds(1f);

        AIMgr.Instance.EnableAI(PlayerAI.DeathRun, ZombieType.ZombieNormal, Vector3.zero, true);
    } 



    /// <summary>
    /// Same follower release as the other sequences, but it also deactivates every non-null slot,
    /// empty or not. The pauses apply only while Quad is visible. It then resets the scene type and
    /// boss, reports the death to PlayerManager, spawns Tool_Mubei only if none exists, and shows
    /// the game-over UI 1 s later.
    /// </summary>
    IEnumerator PlayerDie()
    {
        PlayerManager.Instance.CurrentPlayerinfo.anim["Run2"].speed = 0.5f;

        bool havefallowZombie = false;

        if (!PlayerManager.Instance.ForceChangeSpeed)
        {
            PlayerCtr.Instance.ForwardSpeed = 30f;
        }

        foreach (Transform ts  in PlayerManager.Instance.CurrentPlayerinfo.ZombiePt)
        {
            if (ts != null)
            {
                if (ts.childCount != 0)
                {
                    yield return new WaitForSeconds(UnityEngine.Random.Range(0.05f, 0.2f));
                    ZombieDie Zd= ts.GetComponentInChildren<ZombieDie>();
                    if (Zd != null)
                    {
                        havefallowZombie = true;
                        if (CellSceneMgr.BossStart && !CellSceneMgr.BossEnd)
                        {
                            UnityEngine.Object.Destroy(Zd.gameObject, 0.1f);
                        }
                        else
                        {
                            Zd.ZombieLostFallow(7);
                        }
                    }
                    else
                    {
                        foreach (Transform child in ts)//框子内 
                        {
                            UnityEngine.Object.Destroy(child.gameObject, 0.1f);
                        }
                    }

                }
            }
            if (ts != null) ts.gameObject.SetActive(false);
        }
        if (PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.activeSelf)
        {
            if (havefallowZombie)
            {
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                yield return new WaitForSeconds(0.1f);
            }

        }
       
        PlayerManager.Instance.CurrentPlayerinfo.anim.CrossFade("Die");
        if (PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.activeSelf)
        {
         /***********************************  声音控制*********************************/
         SoundManager.Instance.PlayOneShot(EffectMusicType.PlayerDie);
         /***********************************  End  *********************************/
        }

        PlayerManager.Instance.CurrentPlayerinfo.anim["Die"].speed = 1f;
        PlayerCtr.Instance.ForwardSpeed = 0f
        ;
        CellSceneMgr.Instance.ResetSceneType();
        //等待角色倒地 再显示figerui 避免角色卡顿
        if (PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.activeSelf)
        {
            yield return new WaitForSeconds(2.5f);
        }

        // Both resets run after the fall wait, whether or not that wait occurred.
        BossMgr.Instance.ResetBoss();
        PlayerManager.Instance.PlayerDie();
      

        yield return 1;
        if (TempMubei == null)
        {
            TempMubei =  Instantiate(Resources.Load("Property/Tool_Mubei"), PlayerManager.Instance.CurrentPlayerinfo.transform.position, PlayerManager.Instance.transform.rotation) as GameObject;
            TempMubei.GetComponentInChildren<TweenPosition>().ResetToBeginning();
            TempMubei.GetComponentInChildren<TweenPosition>().Play(true);
            TempMubei.GetComponent<DestorySelf>().DelayTime = 12;
            TempMubei.transform.rotation = PlayerManager.Instance.transform.rotation;
            Debug.LogError("Die------------------------------------- Mu bei2");
            if (PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.activeSelf)
             {
                /***********************************  声音控制*********************************/
                SoundManager.Instance.PlayOneShot(EffectMusicType.PlayerDie);
                /***********************************  End  *********************************/
             }
        }

       
        yield return new WaitForSeconds(1.0f);


        GameOver.Instance.ShowGameOverUI();


    }
    private void ResetDeathRun()
    {
         
    }

    private void ResetPlayerdie()
    {
         
    }

    /// <summary>
    /// StopAllCoroutines ends this component's coroutines, including the drains, speed recovery and
    /// death sequences; Invoke timers are separate and stay scheduled. GameStop has no entry action
    /// but makes later GameOver requests return early. The revive and jieli managers' coroutines
    /// are stopped as well.
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();
        if (TempMubei != null)
        {
            UnityEngine.Object.Destroy(TempMubei, 0.1f);
            TempMubei = null;
        }
        ChangeGameState(GameState.GameStop);
        ReviveMgr.Instance.StopAllCoroutines();
        JieLiMgr.Instance.StopAllCoroutines();
    }


}
