/*
 * Runs the boss phase: ShowBoss stops the AI spawners, plays the transform effect and creates the
 * boss for the current scene, recording _CurrentBossType. BossReduceHP and ResetBoss both branch
 * on that type, so it must be set before hits land and is cleared to None by ResetBoss. EndBoss
 * hides the boss UI and runs BossEndEff, which restores the player's look and followers. The other
 * methods deal fixed 150-point hits to the player or play death effects that end the game.
 */
using UnityEngine;
using System.Collections;

public class BossMgr : MonoBehaviour
{
    public static BossMgr Instance;
    public GameObject Bosstrigger;
    public GameObject BossPlane;
    public GameObject BossRobot;
    public GameObject BossTank;
    public GameObject BossIronManMgr;
    public GameObject TransEff;
    /// <summary>
    /// When false, BossEndEff plays the transform effect again and re-shows the following zombies.
    /// </summary>
    [HideInInspector]
    public bool hasMagicChange = false;

    [SerializeField]
    private GameObject ZombieBombObj;
    [SerializeField]
    private GameObject LaserDieEff;
    [SerializeField]
    private GameObject TankBulletEff;
    public bool BossShow = false;
    public BossType _CurrentBossType;
    [SerializeField]
    public GameObject LQPoofEff;
    public AudioListener MainAudioListener;

    public GameObject ZombieLandPoof;

    public GameObject BossGiveHObj;
    void Start()
    {
        Instance = this;
        BossShow = false;
    }

    public void CreateZombieBomb()
    {
        // The integer Random.Range gives −5 to 4, so the bomb appears 4 units left to 5 units
        // right of the player and 10 units behind on world z.
        GameObject BombObj = GameObject.Instantiate(ZombieBombObj, PlayerManager.Instance.CurrentPlayerinfo.transform.position - new Vector3(Random.Range(-5, 5), 0, 10), Quaternion.identity) as GameObject;
        BombObj.SetActive(true);
        BombObj.transform.parent = PlayerManager.Instance.transform;
        if (RobotMgr.Instance != null && RobotMgr.Instance.RobotBody != null)
        {
            BombObj.SendMessage("StartAction", RobotMgr.Instance.RobotBody.transform);
        }
    }
    /// <summary>
    /// 进入Boss模式
    /// </summary>
    public void ShowBoss()
    {
        HPAndRMove.Instance.ShowBossMask();
        BossShow = true;
        PlayerCtr.Instance.ForwardSpeed = 70.0f;

        //----------停止所有刷怪---------------------------
        if (AIMgr.Instance.MultiBodyAI.enabled)
        {
            AIMgr.Instance.MultiBodyAI.gameObject.SendMessage("ForceStop");
        }

        if (AIMgr.Instance.FeibiaoAI.enabled)
        {
            AIMgr.Instance.FeibiaoAI.gameObject.SendMessage("ForceStop");
        }

        AIMgr.Instance.gameObject.BroadcastMessage("ForceStop", SendMessageOptions.DontRequireReceiver);

        MagicChangeForPlayer();

        // Any other scene creates no boss and leaves _CurrentBossType unchanged, yet ShowBossInfo
        // is still called with it.
        switch (CellSceneMgr.Instance.mCurrentScene)
        {
            case SceneType.RESIDENTIAL:
                EnableRobot();
                // The type is set at once, though the robot appears only after the 2-second delay
                // in DelayShowRobot.
                _CurrentBossType = BossType.Robot;
                break;

            case SceneType.MOUNT:
                EnableIronMan();
                _CurrentBossType = BossType.IronMan;
                break;
            case SceneType.FOREST:
                GameObject PlaneObj = Instantiate(BossPlane) as GameObject;
                PlaneObj.transform.parent = PlayerManager.Instance.transform;
                PlaneObj.transform.localPosition = Vector3.zero;
                PlaneObj.transform.localScale = Vector3.one;
                PlaneObj.transform.localRotation = Quaternion.identity;
                // PlaneMgr.Instance is used right after Instantiate, so it must already be
                // assigned by then; EnableIronMan relies on the same for IronManMgr.
                PlaneMgr.Instance.Attack();
                _CurrentBossType = BossType.Plane;
                break;
            case SceneType.Iceland:
                EnableTank();
                _CurrentBossType = BossType.Tank;
                break;
        }
        BossHpUI.Instance.ShowBossInfo(_CurrentBossType);
    }

    void EnableRobot()
    {
        StartCoroutine("DelayShowRobot");
    }

    void EnableIronMan()
    {
        GameObject IronObj = GameObject.Instantiate(BossIronManMgr, PlayerManager.Instance.transform.position, Quaternion.identity) as GameObject;
        IronObj.transform.parent = PlayerManager.Instance.transform;
        IronObj.transform.localPosition = Vector3.zero + new Vector3(0, 0, 0);
        IronObj.transform.localRotation = Quaternion.identity;
        IronObj.transform.localScale = Vector3.one;
        IronManMgr.Instance.StartAttack();
    }

    public void StartCntForAddMeat()
    {
        
    }

    private void ShowMeat()
    {
    }

    void EnableTank()
    {
        GameObject TankObj = GameObject.Instantiate(BossTank) as GameObject;
        TankObj.transform.parent = PlayerManager.Instance.transform;
        // The tank is placed 510 units ahead of the player object; the robot is placed 200 ahead.
        TankObj.transform.localPosition = Vector3.zero + new Vector3(0, 0, 510);
        TankObj.transform.localScale = Vector3.one;
        TankObj.transform.localRotation = Quaternion.identity;
    }

    IEnumerator DelayShowRobot()
    {
        yield return new WaitForSeconds(2f);
        GameObject BossRobotobj = GameObject.Instantiate(BossRobot) as GameObject;
        BossRobotobj.transform.parent = PlayerManager.Instance.transform;
        BossRobotobj.transform.localScale = Vector3.one;
        BossRobotobj.transform.localRotation = Quaternion.identity;
        BossRobotobj.transform.localPosition = Vector3.zero + new Vector3(0, 0, 200);
        RobotMgr.Instance.Attack();
    }

    /// <summary>
    /// 结束BOSS
    /// </summary>
    /// <param name="ShowFallowZombie">是否需要显示僵尸跟随</param>
    public void EndBoss(bool ShowFallowZombie = false)
    {
        HPAndRMove.Instance.HideBossMask();
        BossHpUI.Instance.HideBossHp();
        StartCoroutine("BossEndEff");
        // The cast drops the fraction, so 1234.9 is stored as 1234.
        PlayerDataMgr.LastSceneDistance = (int)PlayerDataMgr.SingleDistance;
    }

    IEnumerator BossEndEff()
    {
        BossShow = false;
        // The CG branch does nothing here; every other mode shows the power UI again.
        if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {

        }
        else                                                //无尽模式下出现下一场景,同时OPEN收回
        {
            PowerUIMove.Instance.MoveToBeSeen();
        }

        if (!hasMagicChange)
        {
            //----人没有改变,当出现Boss后恢复成人---------------
            GameObject Eff = GameObject.Instantiate(TransEff) as GameObject;
            Eff.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
            Eff.transform.localPosition = Vector3.zero;
            Eff.SetActive(false);
            Eff.SetActive(true);
            yield return 1;
            if (!PlayerManager.Instance.ShowZombieFallow())
            {
                Debug.LogError("Show Success!");
            }
        }

        // Because of short-circuiting, ShowZombieFallow is called here only for the Turtle
        // character and only when all three AIs are disabled.
        if (PlayerManager.Instance.CurrentPlayer == Characters.Turtle && !AIMgr.Instance.FeibiaoAI.enabled && !AIMgr.Instance.MultiBodyAI.enabled && !AIMgr.Instance.FastRun.enabled && PlayerManager.Instance.ShowZombieFallow())
        {
            Debug.LogError("Show Success!");
        }
    }

    public void ResetBoss()
    {
        CellSceneMgr.Instance.ResetSceneType();
        ChangleBossMgr.Instance.ResetBoss();
        TweenCam.Instance.ChangeCameAngle(false);
        BossHpUI.Instance.HideBossHp();
        // Curves are re-enabled only in the death-run or running states.
        if (GameManger._CurrentGameState == GameState.GmaeDeathRun || GameManger._CurrentGameState == GameState.GameRunning)
        {
            CurveChange.Instance.EnableCurve();
        }
        BossShow = false;
        PowerUIMove.Instance.MoveToBeSeen();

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
            // For None or any other type, every existing boss manager is reset.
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

        // These static flags are cleared after the boss-specific resets; the type becomes None, so
        // a later ResetBoss takes the default branch.
        CellSceneMgr.BossEnd = false;
        CellSceneMgr.BossStart = false;
        CellSceneMgr.BossTrans = 0;
        _CurrentBossType = BossType.None;
        Debug.LogError("ResetBoss --------22222222222222---------------------!");
    }

    public void TankbulletHit()
    {
        // The tank bullet and laser both take a fixed 150 HP and increase AttackedCnt by one.
        PlayerHPMgr.Instance.ReduceHp(150);
        UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position, 150, false);
        AttackedNum.AttackedCnt++;
    }

    IEnumerator tankbulletHarm()
    {
        GameObject TankbulletEff = GameObject.Instantiate(TankBulletEff, PlayerManager.Instance.CurrentPlayerinfo.transform.position + new Vector3(0, 5, 0), Quaternion.identity) as GameObject;
        TankbulletEff.SetActive(true);
        TankbulletEff.AddComponent<DestorySelf>().DelayTime = 1f;
        TankbulletEff.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect, 0);
        CameraShake.Instance.StartShake(2f);
        yield return new WaitForSeconds(0.1f);
        // Hides the player's "Quad" child, moves the effect under PlayerManager, then ends the
        // game.
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        TankbulletEff.transform.parent = PlayerManager.Instance.transform;
        GameManger.Instance.ChangeGameState(GameState.GameOver);
    }

    public void BossReduceHP()
    {
        switch (_CurrentBossType)
        {
            case BossType.Plane:
                // The pre-decrement counts the hit before the check: HP 1 becomes 0 and destroys
                // the plane, and HP 7 becomes 6 and triggers ShowJR.
                if (--PlaneMgr.Instance.PlaneHp <= 0)
                {
                    BossHpUI.Instance.ShowBossHp(PlaneMgr.Instance.PlaneHp, BossType.Plane);
                    CellSceneMgr.BossEnd = false;
                    PlaneMgr.Instance.BossDestroy();

                    //----------------------挑战赛杀死Boss,任务加1-----------------------------
                    if (MainMenu.Instance._CurrentModel == GameMode.CG)
                    {
                        ChallengeTaskMgr.HasEndTheBoss = true;
                    }
                }
                else
                {
                    if (PlaneMgr.Instance.PlaneHp == 6)  //剩6点时，喊话
                    {
                        PlaneMgr.Instance.ShowJR();
                    }
                    BossHpUI.Instance.ShowBossHp(PlaneMgr.Instance.PlaneHp, BossType.Plane);
                }
                break;
            case BossType.Tank:
                // Unlike the plane, the tank's HP bar is not updated on the killing hit, only on
                // the hits before it.
                if (--TankMgr.Instance.tankHp <= 0)
                {
                    CellSceneMgr.BossEnd = false;
                    if (TankMgr.Instance)
                    {
                        TankMgr.Instance.BossDestroyed();
                    }

                    if (MainMenu.Instance._CurrentModel == GameMode.CG)
                    {
                        ChallengeTaskMgr.HasEndTheBoss = true;
                    }
                }
                else
                {
                    BossHpUI.Instance.ShowBossHp(TankMgr.Instance.tankHp, BossType.Tank);
                    if (TankMgr.Instance.tankHp == 6)  //剩6点时，喊话
                    {
                        TankMgr.Instance.ShowJR();
                    }
                }
                break;
            // No HP is taken here for the robot.
            case BossType.Robot:
                //--------Boss机器人交给机器人控制--------

                break;
            case BossType.IronMan:
                if (IronManMgr.Instance != null)
                {
                    IronManMgr.Instance.OnAttacked();
                }
                break;
        }
    }

    /// <summary>
    /// 受到激光伤害
    /// </summary>
    public void LaserHarm()
    {
        PlayerHPMgr.Instance.ReduceHp(150);

        UIMgr.Instance.ShowZombieDamage(PlayerManager.Instance.CurrentPlayerinfo.transform.position, 150, false);

        AttackedNum.AttackedCnt++;
    }

    IEnumerator LaserShow()
    {
        yield return new WaitForSeconds(0.1f);
        GameObject LaserEff = GameObject.Instantiate(LaserDieEff, PlayerManager.Instance.CurrentPlayerinfo.transform.position + new Vector3(0, 4f, 0), Quaternion.identity) as GameObject;
        LaserEff.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        // The laser death mirrors tankbulletHarm: it waits, hides "Quad", reparents the effect and
        // ends the game.
        PlayerManager.Instance.CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        LaserEff.transform.parent = PlayerManager.Instance.transform;
        GameManger.Instance.ChangeGameState(GameState.GameOver);
    }

    void MagicChangeForPlayer()
    {
        StartCoroutine("EnterBossEff");
    }

    IEnumerator EnterBossEff()
    {
        // Calls BossClose before the 0.1 s wait; the transform effect is then attached to the
        // current player.
        TouchScreen.Instance.BossClose();
        yield return new WaitForSeconds(0.1f);
        GameObject Eff = GameObject.Instantiate(TransEff) as GameObject;
        Eff.transform.parent = PlayerManager.Instance.CurrentPlayerinfo.transform;
        Eff.transform.localPosition = Vector3.zero;
        // Followers are hidden while the game is running, or in any other state only when
        // TutorialMgr.TtBoss is set.
        if (GameManger._CurrentGameState == GameState.GameRunning)
        {
            if (PlayerManager.Instance.HideZombieFallow())
            {
                Debug.LogError("Hide Success!!!!");
            }
        }
        else
        {
            if (TutorialMgr.Instance.TtBoss)
            {
                if (PlayerManager.Instance.HideZombieFallow())
                {
                    Debug.LogError("Hide Success!!!!");
                }
            }
        }
    }
}
