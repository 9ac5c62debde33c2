/*
 * Runs the challenge boss encounters. It spawns one of four boss types around the player, passes
 * hits to the active boss's manager, applies boss damage to the player and tears everything down
 * on reset. ShowBoss switches the camera, sets forward speed to 70, spawns the chosen boss and
 * shows its HP panel; BossReduceHP lowers the matching manager's hp and destroys the boss at zero.
 * It shares the static BossStart, BossEnd and BossTrans flags with CellSceneMgr, setting them in
 * startChangle and clearing them in ResetBoss. ResetBoss also returns the boss type to Plane and
 * BossId to 0.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 挑战Boss管理器
/// </summary>
public class ChangleBossMgr : MonoBehaviour
{
    /// <summary>
    /// Set back to 0 by ResetBoss.
    /// </summary>
    public int BossId = 0;

    public static ChangleBossMgr Instance;
    public GameObject BossPlane;
    public GameObject BossRobot;
    public GameObject BossTank;
    public GameObject BossIronManMgr;

    [SerializeField]
    private GameObject ZombieBombObj;
    [SerializeField]
    public GameObject LQPoofEff;
    [SerializeField]
    private GameObject LaserDieEff;
    [SerializeField]
    private GameObject TankBulletEff;
    public bool BossShow = false;

    /// <summary>
    /// Selects which boss manager receives hits and resets; starts as Plane in Start and after
    /// every ResetBoss.
    /// </summary>
    public BossType _CurrentBossType;
    private void Start()
    {
        Instance = this;
        _CurrentBossType = BossType.Plane;
    }

    public void CreateZombieBomb()
    {
        // Spawned 10 units behind the player on z, with an x offset from integer Random.Range,
        // i.e. -5 to 4.
        GameObject bomb = Instantiate(ZombieBombObj, PlayerManager.Instance.CurrentPlayerinfo.transform.position - new Vector3(Random.Range(-5, 5), 0, 10), Quaternion.identity) as GameObject;

        bomb.SetActive(true);
        bomb.transform.parent = PlayerManager.Instance.transform;
        // The bomb gets a StartAction message with the robot body's transform only when a robot
        // body exists.
        if (RobotMgr.Instance != null && RobotMgr.Instance.RobotBody != null)
        {
            bomb.SendMessage("StartAction", RobotMgr.Instance.RobotBody.transform);
        }
    }
    /// <summary>
    /// 开始挑战
    /// </summary>
    public void startChangle()
    {
        // Marks a boss cycle as started, so CellSceneMgr's loops do not raise another warning.
        CellSceneMgr.BossStart = true;
        CellSceneMgr.BossEnd = false;
    }
    public void ShowBoss()
    {
        // Started by name; the boss appears one frame later.
        StartCoroutine("DelayToShowBoss");
    }
    IEnumerator DelayToShowBoss()
    {
        yield return 1;
        // Both branches show the current boss type, whatever the challenge mode.
        if (ChangleMgr.Instance._CurrentMode == ChangleMode.Gems)
        {
            ShowBoss(_CurrentBossType);
        }
        else
        {
            ShowBoss(_CurrentBossType);
        }
        
    }

    /// <summary>
    /// 显示Boss
    /// </summary>
    public void ShowBoss(BossType type)
    {
        // Stays true until EndBoss or ResetBoss clears it.
        BossShow = true;
        //摄像机飞跃
        TweenCam.Instance.AssginCam();
        
        TweenCam.Instance.ChangeCameAngle(true);
        PlayerCtr.Instance.ForwardSpeed = 70;

        switch (type)
        {
            case BossType.Robot:
                EnableRobot();

                _CurrentBossType = BossType.Robot;
                break;
            case BossType.IronMan:
                EnableIronMan();
                _CurrentBossType = BossType.IronMan;
                break;
            case BossType.Plane:
                // The plane is placed at the player manager's origin, and PlaneMgr.Instance.Attack
                // is called right after it is instantiated.
                GameObject bossObj = Instantiate(BossPlane) as GameObject;
                bossObj.transform.parent = PlayerManager.Instance.transform;
                bossObj.transform.localPosition = Vector3.zero;
                bossObj.transform.localRotation = Quaternion.identity;

                PlaneMgr.Instance.Attack();
                _CurrentBossType = BossType.Plane;
                break;
            case BossType.Tank:
                EnableTank();
                _CurrentBossType = BossType.Tank;
                break;
        }

        // Each case above has already set _CurrentBossType, so the HP panel matches the boss just
        // spawned.
        PowerUIMove.Instance.MoveToNoSeen();
        BossHpUI.Instance.ShowBossInfo(_CurrentBossType);
        
    }
   



    private void EnableRobot()
    {
        // The robot appears two seconds later, through DelayShowRobot.
        StartCoroutine("DelayShowRobot");
        
    }

    private void EnableIronMan()
    {
        GameObject bossObj = Instantiate(BossIronManMgr, PlayerManager.Instance.transform.position, Quaternion.identity) as GameObject;
        bossObj.transform.parent = PlayerManager.Instance.transform;
        // The IronMan manager sits at the player manager's origin before StartAttack is called.
        bossObj.transform.localPosition = Vector3.zero+new Vector3(0,0,0);
        bossObj.transform.localRotation = Quaternion.identity;

        IronManMgr.Instance.StartAttack();
    }

    private void EnableTank()
    {
        GameObject bossObj = Instantiate(BossTank) as GameObject;
        bossObj.transform.parent = PlayerManager.Instance.transform;
        // The tank is placed 510 units ahead on the player manager's local z; no attack call is
        // made here.
        bossObj.transform.localPosition = Vector3.zero + new Vector3(0, 0, 510);
        bossObj.transform.localRotation = Quaternion.identity;
    }

    IEnumerator DelayShowRobot()
    {

        yield return new WaitForSeconds(2);
        GameObject BossRobotobj = Instantiate(BossRobot) as GameObject;

        BossRobotobj.transform.parent = PlayerManager.Instance.transform;
        // The robot is placed 200 units ahead on local z before RobotMgr.Instance.Attack is
        // called.
        BossRobotobj.transform.localPosition = Vector3.zero + new Vector3(0, 0, 200);
        BossRobotobj.transform.localRotation = Quaternion.identity;


        RobotMgr.Instance.Attack();
    }

    /// <summary>
    /// Hides the HP panel, clears BossShow and records the distance. In Normal mode, with the game
    /// running, the challenge post appears three seconds later.
    /// </summary>
    public void EndBoss(bool ShowFallowZombie = false)
    {
       
        BossHpUI.Instance.HideBossHp();
        BossEndEff();
        PlayerDataMgr.LastSceneDistance = (int)PlayerDataMgr.SingleDistance;
        if (MainMenu.Instance._CurrentModel ==GameMode.Normal&& GameManger._CurrentGameState == GameState.GameRunning)
        {
            StartCoroutine("WaitForShowChangelPos");
        }
    }

    IEnumerator WaitForShowChangelPos()
    {
        yield return new WaitForSeconds(3);
        ChangelPost.Instance.ShowChanglePost();
    }

    void BossEndEff()
    {
        BossShow = false;
  
    }

    /// <summary>
    /// 重置Boss状态
    /// </summary>
    public void ResetBoss()
    {
        Debug.LogError("reset  Changel -----------------------");
        BossHpUI.Instance.HideBossHp();

        // The curve is re-enabled only while the game is running or in death-run state.
        if (GameManger._CurrentGameState == GameState.GmaeDeathRun ||
            GameManger._CurrentGameState == GameState.GameRunning)
        {
            CurveChange.Instance.EnableCurve();
        }
        

        BossShow = false;
        // Only the active boss's manager is reset; any other type value resets all four managers
        // whose instance exists.
        switch (_CurrentBossType)
        {
            case BossType.Robot:
                if (RobotMgr.Instance != null)
                {
                    RobotMgr.Instance.ResetBossRobot();
                }
                break;
            case BossType.Plane:
                if (PlaneMgr.Instance != null)
                {
                    PlaneMgr.Instance.ResetBossPlane();
                }
                break;
            case BossType.Tank:
                if (TankMgr.Instance != null)
                {
                    TankMgr.Instance.ResetTank();
                }
                break;

            case BossType.IronMan:
                if (IronManMgr.Instance != null)
                {
                    IronManMgr.Instance.ResetIronMan();
                }
                break;

            default:
                if (RobotMgr.Instance != null)
                {
                    RobotMgr.Instance.ResetBossRobot();
                }
                if (PlaneMgr.Instance != null)
                {
                    PlaneMgr.Instance.ResetBossPlane();
                }
                if (TankMgr.Instance != null)
                {
                    TankMgr.Instance.ResetTank();
                }
                if (IronManMgr.Instance != null)
                {
                    IronManMgr.Instance.ResetIronMan();
                }
                break;

        }

        // Clearing the shared flags lets CellSceneMgr start a fresh boss cycle.
        CellSceneMgr.BossEnd = false;
        CellSceneMgr.BossStart = false;
        CellSceneMgr.BossTrans = 0;
        _CurrentBossType = BossType.Plane;
        BossId = 0;
    }


    /// <summary>
    /// A tank bullet hit costs 150 hp, counts as one attack and shows a damage number at the
    /// player.
    /// </summary>
    public void TankbulletHit()
    {

        PlayerHPMgr.Instance.ReduceHp(150);
        AttackedNum.AttackedCnt++;
        UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position, 150, false);

    }

    public void BossReduceHP()
    {
        switch (_CurrentBossType)
        {
            case BossType.Plane:
                // Hits after zero are ignored, so BossDestroy runs only once.
                if (PlaneMgr.Instance.PlaneHp <= 0)
                {
                    return;
                }
                // Pre-decrement: hp 1 becomes 0 and destroys the plane, while hp 3 becomes 2 and
                // only refreshes the panel.
                if (--PlaneMgr.Instance.PlaneHp == 0)
                {
                    BossHpUI.Instance.ShowBossHp(PlaneMgr.Instance.PlaneHp,BossType.Plane);
                    CellSceneMgr.BossEnd = false;
                    PlaneMgr.Instance.BossDestroy();
                }
                else
                {
                    BossHpUI.Instance.ShowBossHp(PlaneMgr.Instance.PlaneHp, BossType.Plane);
                }
                break;
            case BossType.Tank:
                // tankHp 1 drops to 0 and destroys the tank; any higher value only refreshes the
                // tank panel.
                if (--TankMgr.Instance.tankHp <=0)
                {
                    if (PlaneMgr.Instance)
                    {
                        BossHpUI.Instance.ShowBossHp(PlaneMgr.Instance.PlaneHp, BossType.Plane);
                    }
                    CellSceneMgr.BossEnd = false;
                    TankMgr.Instance.BossDestroyed();
                }
                else
                {
                    BossHpUI.Instance.ShowBossHp(TankMgr.Instance.tankHp, BossType.Tank);
                }
                break;
            case BossType.IronMan:
                // IronMan handles its own hp in OnAttacked; a Robot boss type matches no case
                // here.
                if (IronManMgr.Instance != null)
                {
                    IronManMgr.Instance.OnAttacked();
                }
                break;

        }
    }

    /// <summary>
    /// Tank-bullet death sequence: an effect 5 units above the player that destroys itself after 1
    /// second, a bomb sound and a camera shake. After 0.1 s it hides the player's Quad child and
    /// ends the game.
    /// </summary>
    IEnumerator tankbulletHarm()
    {
        GameObject obj = Instantiate(TankBulletEff, PlayerManager.Instance.CurrentPlayerinfo.transform.position + new Vector3(0, 5, 0), Quaternion.identity) as GameObject;
        obj.SetActive(true);
        var des = obj.AddComponent<DestorySelf>();
        des.DelayTime = 1;
        // Parented to the player first so it follows for the first 0.1 s, then moved under the
        // player manager.
        obj.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect);
        
        CameraShake.Instance.StartShake(2);
        yield return new WaitForSeconds(0.1f);
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        obj.transform.parent = PlayerManager.Instance.transform;
        GameManger.Instance.ChangeGameState(GameState.GameOver);
    }

    /// <summary>
    /// Same cost as a tank bullet hit: 150 hp, a damage number and one more attack counted.
    /// </summary>
    public void LaserHarm()
    {
        PlayerHPMgr.Instance.ReduceHp(150);
        UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position, 150, false);
        AttackedNum.AttackedCnt++;
    }

    /// <summary>
    /// Laser death sequence: waits 0.1 s, spawns the effect 4 units above the player, waits another
    /// 0.1 s, hides the Quad child and switches to GameOver.
    /// </summary>
    IEnumerator LaserShow()
    {
        yield return new WaitForSeconds(0.1f);
         GameObject obj = Instantiate(LaserDieEff, PlayerManager.Instance.CurrentPlayerinfo.transform.position + new Vector3(0, 4, 0), Quaternion.identity) as GameObject;
         obj.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        obj.transform.parent = PlayerManager.Instance.transform;
        GameManger.Instance.ChangeGameState(GameState.GameOver);
    }

}
