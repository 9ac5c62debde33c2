/*
 * Runs the robot boss fight. OnEnable sets hit points from the game mode and scene count. Attack
 * starts AttackAnim, which drops the robot in, may start the side spawner, and then loops through
 * laser, missile, triple-laser and missile attacks every two to four seconds. Outside callers
 * lower HP through Attacked, which updates the HP bar and spawns a pickup at HP 6. At zero HP it
 * runs BossDestroy, which marks the boss as ended, reports to the mode's boss manager and destroys
 * the robot. Instance is set in Awake, and ZombieBomb compares it with null to tell whether the
 * robot is gone.
 */
using UnityEngine;
using System.Collections;
public class RobotMgr : MonoBehaviour
{
    /// <summary>
    /// AttackAnim casts a random 0 to 3 to this enum, and its switch then uses each value only as
    /// the current step of a fixed four-step cycle.
    /// </summary>
    private enum AttackType
    {
        laser,
        Missile,
        Laser3,
        Missile2,
    }

    /// <summary>
    /// Assigned in Awake, so the most recently awakened robot is the one other scripts reach.
    /// </summary>
    public  static RobotMgr Instance;
    public  Animation Anim;
    public  GameObject MissileObj;
    public  GameObject LaserObj;
    [SerializeField]
    GameObject FirePosL;
    [SerializeField]
    GameObject FirePosR;
    [SerializeField]
    public GameObject RobotBody;
    [SerializeField]
    GameObject DestroyEff;
    [SerializeField]
    GameObject RobotRender;
    [SerializeField]
    GameObject FalloffEff;
    [SerializeField]
    public GameObject OnFireEff;
    [SerializeField]
    GameObject Laser3Obj;
    /// <summary>
    /// AttackAnim calls StartAttack on this in Tiaozhan mode, and in CG or WJ mode only from scene
    /// count 8 on.
    /// </summary>
    public RobotLagout ChangleLagCtr;
    /// <summary>
    /// This starting value is replaced by a random one in AttackAnim before the attack switch first
    /// reads it.
    /// </summary>
    AttackType _At = AttackType.Missile;

    /// <summary>
    /// Defaults to 8. OnEnable overwrites it for Tiaozhan, CG and WJ; any other mode keeps the
    /// previous value.
    /// </summary>
    private  int RobotHp = 8;
    /// <summary>
    /// Keeps BossDestroy from starting again when Attacked is called while HP is already at or
    /// below zero.
    /// </summary>
    bool HasDestroy = false;
    void Awake()
    {
        Instance = this;
        HasDestroy = false;
    }

    void OnEnable()
    {
        // CG and WJ share the same table: scene count 0 to 3 gives 8 HP, 4 to 7 gives 10, 8 to 11
        // gives 12, and 12 or more gives 14.
        if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {
            if (CellSceneMgr.Instance.SceneIdCnt >= 12)
            {
                RobotHp = 12 + 2;
            }
            else if (CellSceneMgr.Instance.SceneIdCnt >= 8)
            {
                RobotHp = 8 + 4;
            }
            else if (CellSceneMgr.Instance.SceneIdCnt >= 4)
            {
                RobotHp = 3 + 2 + 5;
            }
            else
            {
                RobotHp = 8;
            }
        }
        else
        {
            if (MainMenu.Instance._CurrentModel == GameMode.Tiaozhan)
            {
                RobotHp = 8;
            }
            else if (MainMenu.Instance._CurrentModel == GameMode.WJ)
            {
                if (CellSceneMgr.Instance.SceneIdCnt >= 12)
                {
                    RobotHp = 12 + 2;
                }
                else if (CellSceneMgr.Instance.SceneIdCnt >= 8)
                {
                    RobotHp = 8 + 4;
                }
                else if (CellSceneMgr.Instance.SceneIdCnt >= 4)
                {
                    RobotHp = 3 + 2 + 5;
                }
                else
                {
                    RobotHp = 8;
                }
            }
        }
    }

    public void Attack()
    {
        StopAllCoroutines();
        StartCoroutine("AttackAnim");
        // Sets the RobotMove speed on the component's own Animation before AttackAnim plays that
        // clip, so the later playback runs at 0.07 speed.
        animation["RobotMove"].speed = 0.07f;
        HasDestroy = false;
    }

    /// <summary>
    /// ID 1 drives LaserObj and ID 3 drives Laser3Obj. The sequence waits 1 s, plays Laser with run
    /// queued after it, fires 1.8 s later, and switches the beam off 3 s after that, for 5.8 s in
    /// total.
    /// </summary>
    IEnumerator ShowLaser(int ID = 1)
    {
        yield return new WaitForSeconds(1f);
        Anim.CrossFadeQueued("Laser", 0.3f, QueueMode.PlayNow);
        Anim.CrossFadeQueued("run", 0.3f, QueueMode.CompleteOthers);
        yield return new WaitForSeconds(0.8f + 1);
        FireLaser(ID);
        yield return new WaitForSeconds(3f);
        if (ID == 1)
        {
            LaserObj.SetActive(false);
        }
        else if (ID == 3)
        {
            Laser3Obj.SetActive(false);
        }
    }

    public void Laser()
    {
        // Uses the string form of StartCoroutine, so the StopAllCoroutines in Attack or
        // ResetBossRobot also cancels a running laser.
        StartCoroutine("ShowLaser", 1);
    }

    public void Attacked()
    {
        // Each hit removes exactly one point. Starting from 8, the second hit reaches 6 and the
        // eighth reaches 0.
        RobotHp--;
        if (RobotHp <= 0)
        {
            if (HasDestroy)
            {
                return;
            }else{
                StartCoroutine("BossDestroy");
                if (MainMenu.Instance._CurrentModel == GameMode.CG)
                {
                    ChallengeTaskMgr.HasEndTheBoss = true;
                }
            }

        }
        else
        {
            ShowHarm();
            // Only the exact value 6 matches, and HP drops by one per hit, so the pickup spawns
            // once per fight (in CG or WJ mode, and only when GameManger's delayed-delete queue is
            // empty).
            if (RobotHp == 6)
            {
                if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
                {
                    if (GameManger.Instance.NeedDeletDelayObjQue.Count <= 0)
                    {
                        GameObject obj = Instantiate(BossMgr.Instance.BossGiveHObj) as GameObject;
                        // Places the pickup 250 units ahead of the player along the player's
                        // forward direction.
                        obj.transform.position = PlayerManager.Instance.transform.position + PlayerManager.Instance.transform.forward * 250;
                        obj.transform.parent = GameManger.Instance.transform;
                        // Queues the pickup for GameManger's delayed removal. While anything is
                        // still queued, the Count check above skips spawning another one.
                        GameManger.Instance.NeedDeletDelayObjQue.Enqueue(obj);
                        GameManger.Instance.StartDelayDeletRoadObj();
                        obj.transform.localScale = Vector3.one * 12;
                    }
                }
            }
        }
    }
    void ShowHarm()
    {
        Debug.LogError("RobotHp =" + RobotHp);
        BossHpUI.Instance.ShowBossHp(RobotHp, BossType.Robot);
      
    }
    /// <summary>
    /// Tears the robot down without a kill: shows DestroyEff, destroys the object after 1 s, clears
    /// the boss flags and hides the HP bar. Unlike BossDestroy, it leaves BossEnd false and does
    /// not report the kill.
    /// </summary>
    public void ResetBossRobot()
    {
        StopAllCoroutines();
        DestroyEff.SetActive(true);
        Destroy(gameObject, 1f);
        CellSceneMgr.BossEnd = false;
        CellSceneMgr.BossStart = false;
        CellSceneMgr.BossTrans = 0;
        RobotHp = 8;
        BossHpUI.Instance.HideBossHp();
    }
    /// <summary>
    /// HasDestroy is set before anything else so that further Attacked calls return early.
    /// Destruction is scheduled 0.1 s ahead, and the one-frame yield defers the rest of the work to
    /// the next frame.
    /// </summary>
    IEnumerator BossDestroy()
    {
        HasDestroy = true;
        Destroy(gameObject, 0.1f);
        yield return 1;
        CellSceneMgr.BossEnd = true;
        CellSceneMgr.BossStart = false;
        CellSceneMgr.BossTrans = 0;
        if (MainMenu.Instance._CurrentModel == GameMode.Tiaozhan)
        {
            // Tiaozhan mode reports EndBoss(false) to ChangleBossMgr; every other mode reports
            // EndBoss(true) to BossMgr.
            ChangleBossMgr.Instance.EndBoss(false);
        }
        else
        {
            BossMgr.Instance.EndBoss(true);
        }
        // Counts one boss kill per BossDestroy run.
        PlayerDataMgr.SingleBoss++;
        BossHpUI.Instance.HideBossHp();
        if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            if (GameManger.Instance.NeedDeletDelayObjQue.Count <= 0)
            {
                GameObject Zhu = Instantiate(BossMgr.Instance.BossGiveHObj) as GameObject;
                Zhu.transform.position = PlayerManager.Instance.transform.position + PlayerManager.Instance.transform.forward * 250;
                Zhu.transform.parent = GameManger.Instance.transform;
                GameManger.Instance.NeedDeletDelayObjQue.Enqueue(Zhu);
                GameManger.Instance.StartDelayDeletRoadObj();
                Zhu.transform.localScale = Vector3.one * 12;

            }
        }
    }
    void Firemissile()
    {
        StartCoroutine("WaitforShowMissileAttack");
    }

    /// <summary>
    /// Any Id other than 1 enables Laser3Obj and resets its jiguangsanshe clip speed to 1.
    /// </summary>
    void FireLaser(int Id = 1)
    {
        SoundManager.Instance.PlayOneShot(EffectMusicType.ShotLaser, 0);
        if (Id == 1)
        {
            LaserObj.gameObject.SetActive(true);
        }
        else
        {
            Laser3Obj.gameObject.SetActive(true);
            Laser3Obj.animation["jiguangsanshe"].speed = 1f;
        }
    }

    /// <summary>
    /// Runs the drop-in first (jump clip, fall clip at half speed, landing effect, sound and camera
    /// shake after 0.6 s), then the endless attack loop.
    /// </summary>
    IEnumerator AttackAnim()

    {
        RobotBody.SetActive(true);
        Anim.CrossFadeQueued("jumpDown", 0.3f, QueueMode.PlayNow);
        animation.Play("RobotFall");
        animation["RobotFall"].speed = 0.5f;
        yield return new WaitForSeconds(0.6f);
        FalloffEff.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.land, 0);
        CameraShake.Instance.StartShake(2f);
        Anim.CrossFadeQueued("run", 0.3f, QueueMode.CompleteOthers);
        // Integer Random.Range(0, 4) gives 0 to 3, so the robot runs for 3 to 6 s before
        // attacking.
        yield return new WaitForSeconds(3 + Random.Range(0, 4));
        // Picks a random starting step in the four-step attack cycle.
        _At = (AttackType)(Random.Range(0, 100) % 4);
        animation.Play("RobotMove");
        if (MainMenu.Instance._CurrentModel == GameMode.Tiaozhan)
        {
            ChangleLagCtr.StartAttack();
        }
        else if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {
            if (CellSceneMgr.Instance.SceneIdCnt >= 8)
            {
                ChangleLagCtr.StartAttack();
            }
        }
        else if (MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            if (CellSceneMgr.Instance.SceneIdCnt >= 8)
            {
                ChangleLagCtr.StartAttack();
            }
        }
        // Waits one frame per pass, without attacking, during revive, pause or player death, while
        // TouchScreen.CanLRMove is false, or while UnderRunAI is enabled.
        while (gameObject != null)
        {
            if (GameManger._CurrentGameState == GameState.GameRevive || !TouchScreen.CanLRMove)
            {
                yield return 1;
            }
            else
            {
                if (GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie
                || GameManger._CurrentGameState == GameState.GameRevive || AIMgr.Instance.UnderRunAI.enabled == true)
                {
                    yield return 1;
                }
                else
                {
                    // Each case starts one attack and moves to the next step, giving the repeating
                    // order: laser, missile, triple laser, missile.
                    switch (_At)
                    {
                        case AttackType.Missile:
                            Laser();
                            _At = AttackType.laser;
                            break;
                        case AttackType.laser:
                            Firemissile();
                            _At = AttackType.Missile2;
                            break;
                        case AttackType.Missile2:
                            Laser3();
                            _At = AttackType.Laser3;
                            break;
                        case AttackType.Laser3:
                            Firemissile();
                            _At = AttackType.Missile;
                            break;
                    }
                    // Integer Random.Range(-1, 2) gives -1, 0 or 1, so attacks are 2 to 4 s apart.
                    yield return new WaitForSeconds(3 + Random.Range(-1, 2));

                }
            }
        }
    }

    private void Laser3()
    {
        StartCoroutine("ShowLaser", 3);
    }

    /// <summary>
    /// Fires the right missile 0.8 s into the Attack clip and the left one 1 s later. Each missile
    /// is sent DisAbleFall, then StartFly with the current player's transform.
    /// </summary>
    IEnumerator WaitforShowMissileAttack()
    {
        Anim.CrossFadeQueued("Attack", 0.3f, QueueMode.PlayNow);
        yield return new WaitForSeconds(0.8f);
        GameObject fireObjR = Instantiate(MissileObj, FirePosR.transform.position, Quaternion.identity) as GameObject;
        fireObjR.SendMessage("DisAbleFall");

        fireObjR.transform.position = FirePosR.transform.position;
        fireObjR.transform.localEulerAngles = Vector3.zero;
        fireObjR.SendMessage("StartFly", PlayerManager.Instance.CurrentPlayerinfo.transform);
        yield return new WaitForSeconds(1);
        GameObject fireObjL = Instantiate(MissileObj, FirePosL.transform.position, Quaternion.identity) as GameObject;
        fireObjL.transform.position = FirePosL.transform.position;
        fireObjL.SendMessage("DisAbleFall");
        fireObjL.transform.localEulerAngles = Vector3.zero;
        fireObjL.SendMessage("StartFly", PlayerManager.Instance.CurrentPlayerinfo.transform);
        Anim.CrossFadeQueued("run", 0.3f, QueueMode.CompleteOthers);
    }
}
