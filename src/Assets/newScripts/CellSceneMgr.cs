/*
 * Tracks which themed scene an endless run is in and moves to the next one after each boss fight.
 * Awake publishes the component as the static Instance, Start copies the per-scene distances from
 * SceneDis, and the Enable*Scene methods pick the starting theme, set the menu selection and set
 * the height of the object tagged StartPt. StartSceneCalc launches the CalcSenceTime coroutine.
 * Once the player's SingleDistance reaches the current target, that coroutine raises the static
 * BossStart flag and shows the warning; after BossEnd becomes true, it moves to the next of four
 * scenes, sets the next target, unlocks the scene in SPPrefs and pushes the NPC blood and prop
 * distances ahead. The static boss flags are shared with ChangleBossMgr, and ResetSceneType stops
 * the coroutines and clears the flags between runs.
 */
using UnityEngine;
using System.Collections;

public class CellSceneMgr : MonoBehaviour
{
	/// <summary>
	/// Set back to 0 on every scene switch and by ResetSceneType.
	/// </summary>
	private float TimeCnt ;
    public SceneType mCurrentScene = SceneType.RESIDENTIAL;
    /// <summary>
    /// Static, and set to the scene being left each time CalcSenceTime switches scenes.
    /// </summary>
    public static SceneType mLastScene = SceneType.RESIDENTIAL;
	
    /// <summary>
    /// Defaults until Start overwrites the forest, residential, mountain and Iceland values from
    /// SceneDis; CaveDis is not reassigned in this class.
    /// </summary>
    int ForestDis = 30;
    int ResidentialDis = 30;
    int MountDis = 30;
    int CaveDis = 1000;
    int IcelandDis = 30;



    /// <summary>
    /// Index of the active scene, 0 to 3; static, seeded by StartSceneCalc and set back to 0 when
    /// CalcSenceTime enters its CG/WJ loop.
    /// </summary>
    private static int SceneIndex = 0;
    public static CellSceneMgr Instance;
    public bool WCrossFlag = false;
    /// <summary>
    /// Set true on every scene switch and cleared by ResetSceneType.
    /// </summary>
    public static bool CaveStartOrEnd = false;
    public static bool CaveStart = false;
    /// <summary>
    /// Shared boss-cycle flags: BossStart is raised when the warning is shown, BossEnd must become
    /// true before the scene advances, and both are cleared after the advance, on enable and on
    /// reset.
    /// </summary>
    public static bool BossStart = false;
    public static bool BossEnd = false;
    public static int BossTrans = 0;
    [SerializeField]
    public double SceneIdCnt;
    public static int lastroadIndex = -1;
    void Awake()
    {

        // Assigned in Awake, so other components can reach it from their own Start.
        Instance = this;
    }

	void Start ()
    {
        // Scene1 to Scene4 distances go to forest, residential, mountain and Iceland, the same
        // order as the cases in CalcSenceTime.
        ForestDis = SceneDis.Scene1Dis;
        ResidentialDis = SceneDis.Scene2Dis;
        MountDis = SceneDis.Scene3Dis;
        IcelandDis = SceneDis.Scene4Dis;
	}



    void OnEnable()
    {

        // Clears boss state each time the component is enabled, so a new run does not inherit a
        // pending or finished boss.
        BossEnd = false;
        BossStart = false;
        BossTrans = 0;
    }

    public void EnableTutorial()
    {
        mCurrentScene = SceneType.Tutorial;
    }

    /// <summary>
    /// Selects FOREST with the Graveyard menu selection and drops StartPt to local y 0.
    /// </summary>
    public void EnableChinaScene()
    {
        MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.Graveyard;
        mCurrentScene = SceneType.FOREST;
        var startPt = GameObject.FindWithTag("StartPt");
        var pos = startPt.transform.localPosition;
        // Only y changes; the start point keeps its x and z.
        pos.y = 0;
        startPt.transform.localPosition = pos;
    }

    public void EnableCityScene()
    {
        mCurrentScene = SceneType.RESIDENTIAL;
        MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.City;
        var startPt = GameObject.FindWithTag("StartPt");
        var pos = startPt.transform.localPosition;
        pos.y = 0;
        startPt.transform.localPosition = pos;
    }

    /// <summary>
    /// Maps to MOUNT with the Desert selection; unlike the other scenes it raises StartPt to y = 3.
    /// </summary>
    public void EnableDesertScene()
    {
        mCurrentScene = SceneType.MOUNT;
        var startPt = GameObject.FindWithTag("StartPt");
        var pos = startPt.transform.localPosition;
        pos.y = 3;
        startPt.transform.localPosition = pos;

        mCurrentScene = SceneType.MOUNT;
        MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.Desert;
    }

    public void EnableIcelandScene()
    {
        mCurrentScene = SceneType.Iceland;
        var startPt = GameObject.FindWithTag("StartPt");
        var pos = startPt.transform.localPosition;
        pos.y = 0;
        startPt.transform.localPosition = pos;

        mCurrentScene = SceneType.Iceland;
        MainMenu.Instance.CurrentSelectSceneType = UnlockSceneType.Iceland;
    }

    public void ResetSceneType()
    {
        // Stops any running scene loop before clearing cave, road and boss state, so an old
        // coroutine cannot advance scenes after the reset.
        StopAllCoroutines();
        StopCoroutine("CalcSenceTime");
        CaveStartOrEnd = false;
        CaveStart=false;
        // -1 means no road index has been recorded yet.
        lastroadIndex = -1;
        this.TimeCnt= 0;
        BossEnd = false;
        BossStart = false;
        BossTrans = 0;
    }

    //start  from 0
    public void StartSceneCalc(int startId)
    {
        // Scene tracking is skipped entirely during the tutorial, or when the AfterTutorial pref
        // is 1.
        if (TutorialMgr.Instance.IsTutorial|| SPPrefs.GetInt("AfterTutorial", 0) == 1)
        {
            return;
        }
        SceneIndex = startId;
        BossTrans = 0;
        // Stops any earlier loop first, so two CalcSenceTime coroutines never run side by side.
        StopAllCoroutines();
        // In CG mode nothing starts here. Other modes start CalcSenceTime by name, which is what
        // lets StopCoroutine("CalcSenceTime") find it.
        if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {
           
        }
        else
        {
            StartCoroutine("CalcSenceTime");
            
        }
        
    }

    /// <summary>
    /// Shows the boss warning once per cycle; it does nothing while a boss has started or ended and
    /// has not yet been cleared.
    /// </summary>
    public void ShowCgBoss()
    {
        if (!BossStart && !BossEnd)
        {
            BossStart = true;
            BossEnd = false;
            BossHpUI.Instance.showWarn();
        }
    }

    /// <summary>
    /// Loop for CG/WJ modes without distance targets. Each frame it raises the warning if no boss
    /// is active. Once BossEnd is seen, it clears both flags, records the distance and moves the
    /// spawn distances ahead.
    /// </summary>
    IEnumerator CalcSenceTimeForCg()
    {
        if (MainMenu.Instance._CurrentModel == GameMode.CG|| MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            while (true)
            {
                // While the game is paused, the loop only waits a frame.
                if (GameManger._CurrentGameState == GameState.GamePause)
                {
                    yield return 1;
                    continue;
                }
                yield return 1;
                 
                    if (!BossStart && !BossEnd)
                    {
                        BossStart = true;
                        BossEnd = false;
                        BossHpUI.Instance.showWarn();
                    }
                
               


                if (BossEnd) //BOSS运动结束
                {
                    BossEnd = false;
                    BossStart = false;
                    PlayerDataMgr.LastSceneDistance = (int)PlayerDataMgr.SingleDistance;
                    System.GC.Collect();
                    
                    BossHpUI.Instance.HideWarn();
                    // Example: at SingleDistance 12000, the next blood pickup distance becomes
                    // 15000 and the next prop distance 13500.
                    NpcLoadMgrMD.BloodDis = PlayerDataMgr.SingleDistance+3000;
                    NpcLoadMgrMD.PropDis = PlayerDataMgr.SingleDistance + 1500;
                }


            }
        }
        
    }

	/// <summary>
	/// Waits frame by frame while the mode is Normal; only CG and WJ modes then reach the scene
	/// loop.
	/// </summary>
	IEnumerator CalcSenceTime () {
        while (MainMenu.Instance._CurrentModel == GameMode.Normal)
        {
            yield return 1;
        }
        if (MainMenu.Instance._CurrentModel == GameMode.CG|| MainMenu.Instance._CurrentModel == GameMode.WJ)
        { 
            int targetDis = SceneDis.Scene4Dis;

            // The first boss is due when the total distance reaches Scene1Dis.
            int currentTarget = SceneDis.Scene1Dis;

            SceneIndex = 0;

            SceneIdCnt = 0;
            // When CurrentSceneId is above 3, the coroutine waits one frame before spawning the
            // bear.
            if (PlayerManager.CurrentSceneId > 3)
            {
                yield return true;
            }
            BearMgr.Instance.SpwanBear();
            while (true)
            {
                if (GameManger._CurrentGameState == GameState.GamePause)
                {
                    yield return 1;
                    continue;
                }
                yield return 1;

                // Nothing happens until the distance reaches currentTarget; from then on, every
                // frame checks the boss flags.
                if (PlayerDataMgr.SingleDistance >= currentTarget)
                {
                    // The first frame past the target raises BossStart and the warning; while
                    // BossStart stays true, the warning does not repeat.
                    if (!BossStart&&!BossEnd)
                    {
                        BossStart = true;
                        BossEnd = false;
                        BossHpUI.Instance.showWarn();
                    }
                    

                    if (BossEnd) //BOSS运动结束
                    {



                        mLastScene = mCurrentScene;

                        SceneIdCnt++;
                        // Pre-increment then wrap: from index 3 it becomes 4, and 4 % 4 gives 0,
                        // which is back to forest.
                        SceneIndex = (++SceneIndex) % 4;
                        Debug.LogError("SceneIndex=" + SceneIndex);
                        switch (SceneIndex)
                        {
                            case 0: CaveStartOrEnd = true;
                               
                                // Targets are relative to the current distance. With Scene1Dis
                                // 2000 and SingleDistance 9500, the next boss is due at 11500.
                                currentTarget = SceneDis.Scene1Dis+ (int)PlayerDataMgr.SingleDistance;
                                TimeCnt = 0;
                                mCurrentScene = SceneType.FOREST;
                                CaveStartOrEnd = true;
                                break;
                            case 1: CaveStartOrEnd = true;
                                
                                currentTarget = SceneDis.Scene2Dis+ (int)PlayerDataMgr.SingleDistance; ;
                                mCurrentScene = SceneType.RESIDENTIAL;
                                CaveStartOrEnd = true;
                                TimeCnt = 0;
                                // Cases 1 to 3 also mark City, Desert or Iceland as active in the
                                // player data; the forest case does not.
                                PlayerDataMgr.Instance.SetSceneActiveState(UnlockSceneType.City, 1);
                                break;
                            case 2: CaveStartOrEnd = true;
                                
                                currentTarget = SceneDis.Scene3Dis + (int)PlayerDataMgr.SingleDistance;
                                mCurrentScene = SceneType.MOUNT;
                                TimeCnt = 0;
                                CaveStartOrEnd = true;
                                PlayerDataMgr.Instance.SetSceneActiveState(UnlockSceneType.Desert, 1);
                                break;
                            case 3: CaveStartOrEnd = true;
                                PlayerDataMgr.Instance.SetSceneActiveState(UnlockSceneType.Iceland, 1);
                                currentTarget = SceneDis.Scene4Dis+ (int)PlayerDataMgr.SingleDistance; ;
                                mCurrentScene = SceneType.Iceland;
                                TimeCnt = 0;
                                CaveStartOrEnd = true;
                                break;
                        }
                        // Clearing both flags lets the next target raise a new boss warning.
                        BossEnd = false;
                        BossStart = false;
                        PlayerDataMgr.LastSceneDistance = (int)PlayerDataMgr.SingleDistance;

                        Debug.LogError("currentTarget====" + currentTarget + "||mCurrentScene=" + mCurrentScene + "||SceneIndex =" + SceneIndex);

                        // Persists the newly reached index as unlocked, e.g. index 2 writes
                        // Scene2Lock = 1.
                        UnlockScene(SceneIndex);
                        System.GC.Collect();
                        BossHpUI.Instance.HideWarn();
                        // Moves blood pickups 3000 and props 1500 beyond the current distance.
                        NpcLoadMgrMD.BloodDis = PlayerDataMgr.SingleDistance+3000;
                        NpcLoadMgrMD.PropDis = PlayerDataMgr.SingleDistance+1500;
                    }
                    
                }

            }
    
        }
	}


    /// <summary>
    /// Writes 1 under "Scene" + ID + "Lock" and saves at once; ID 3 gives the key Scene3Lock.
    /// </summary>
    public void UnlockScene(int ID)
    {
        string key = "Scene"+ID.ToString()+"Lock";
        SPPrefs.SetInt(key, 1);
        SPPrefs.Save();
    }
}
