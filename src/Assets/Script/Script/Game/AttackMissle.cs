/*
 * A trigger pickup that, when a player- or zombie-layer collider touches it, fires a homing
 * missile at the current boss, explodes on arrival and takes one point of boss HP. Fire swaps
 * ToolsMissle for RAttackMissle, picks TestTarget from whichever boss manager singletons exist,
 * and starts FireAnimXX. FireAnimXX climbs briefly, then steers at the target and calls Explor,
 * which shows the effects and routes damage through ChangleBossMgr in TZ mode or BossMgr
 * otherwise. Separately, Update tears the object down through DelayForDestroy once no boss manager
 * exists or the game is over.
 */
using UnityEngine;
using System.Collections;

public class AttackMissle : MonoBehaviour
{
    [SerializeField]
    private Animation mAnim;
    [SerializeField]
    private Transform TestTarget;
    [SerializeField]
    private GameObject ExplorEff;
    [SerializeField]
    private GameObject MissleObj;
    [SerializeField]
    private GameObject SmookEff;
    [SerializeField]
    private GameObject ToolsMissle;
    [SerializeField]
    private GameObject RAttackMissle;

    /// <summary>
    /// Set at the start of DelayForDestroy so Update starts that coroutine only once, even during
    /// its random wait.
    /// </summary>
    private bool Destroied = false;
    /// <summary>
    /// Becomes true on the first qualifying trigger, so Fire runs at most once per enable.
    /// </summary>
    private bool Locked;

    public GameObject CoinObj;   //挑战赛奖励发射上升的金币

    void OnEnable()
    {
        // Re-arms the trigger each time the object is enabled.
        Locked = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == GameLayer.PlayerLayer || other.gameObject.layer == GameLayer.ZombieLayer)
        {
            if (!Locked)
            {
                Locked = true;
                Fire();
            }
        }
    }

    void Update()
    {
        if (GetBossExit() && !Destroied)
        {
            DestroySlef();
        }
        else if (GameManger._CurrentGameState == GameState.GameOver && !Destroied)
        {
            DestroySlef();
        }
    }

    bool GetBossExit()
    {
        // True only when all four boss manager instances are null.
        if (PlaneMgr.Instance == null && IronManMgr.Instance == null && RobotMgr.Instance == null && TankMgr.Instance == null)
        {
            return true;
        }
        return false;
    }

    public void Fire()
    {
        //发射特效
        ToolsMissle.SetActive(false);
        RAttackMissle.SetActive(true);

        // The checks run in order and each overwrites TestTarget, so IronMan wins over Tank and
        // Tank wins over Plane when several exist.
        if (PlaneMgr.Instance != null && PlaneMgr.Instance.PlaneBody != null)
        {
            TestTarget = PlaneMgr.Instance.PlaneBody.transform;
        }

        if (TankMgr.Instance != null)
        {
            TestTarget = TankMgr.Instance.transform;
        }

        if (IronManMgr.Instance != null)
        {
            if (IronManMgr.Instance.AttackIronMan() != null)
            {
                // Aims at the transform of the attacked Iron Man's SkinnedMeshRenderer child, not
                // at its root.
                TestTarget = IronManMgr.Instance.AttackIronMan().transform.GetComponentInChildren<SkinnedMeshRenderer>().transform;
            }
            else
            {
                // Leaves without firing; Locked is already true, so this missile will not fire
                // again until it is re-enabled.
                return;
            }
        }

        // With no boss target and no inspector-assigned TestTarget, nothing is launched and no
        // sound plays.
        if (TestTarget != null)
        {
            StartCoroutine("FireAnimXX", TestTarget);
            SoundManager.Instance.PlayOneShot(EffectMusicType.ShotMissile, 0);
        }
    }

    void DestroySlef()
    {
        StartCoroutine("DelayForDestroy");
    }

    IEnumerator DelayForDestroy()
    {
        Destroied = true;
        // The random 0–0.5 s delay staggers the explosions when several missiles are torn down in
        // the same frame.
        yield return new WaitForSeconds(Random.Range(0f, 0.5f));
        ExplorEff.SetActive(true);
        this.MissleObj.SetActive(false);
        this.gameObject.AddComponent<DestorySelf>().DelayTime = 2f;

        if (SmookEff == null)
        {
            SmookEff = PlaneMgr.Instance.SmookEff;
        }

        // In CG or WJ mode a coin is spawned under the grandparent and scaled by the parent's y
        // scale to keep its size; with a parent y scale of 2 the coin's local scale doubles.
        if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            GameObject Coin = GameObject.Instantiate(CoinObj, transform.position, Quaternion.identity) as GameObject;
            Coin.transform.parent = transform.parent.parent;
            Coin.transform.localScale *= transform.parent.localScale.y;
        }

        Destroy(gameObject, 1f);
    }

    /// <summary>
    /// Builds a one-second clip at runtime: local y rises 0→25→22, and local z goes 0→5·Dis/14→Dis
    /// (Dis 140 gives 50 at 0.5 s), with AdjustDir fired at 0.5 s and Explor at 1 s.
    /// </summary>
    void SetAminSurve(float Dis, float Hight = 25)
    {
        AnimationCurve RoatCurveX = new AnimationCurve();
        RoatCurveX.AddKey(0f, 0f);
        RoatCurveX.AddKey(0.5f, 25f);
        RoatCurveX.AddKey(1f, 22f);

        AnimationCurve RoatCurveY = new AnimationCurve();
        RoatCurveY.AddKey(0f, 0f);
        RoatCurveY.AddKey(0.5f, 5f * Dis / 14);
        RoatCurveY.AddKey(1f, Dis);

        AnimationCurve RoatCurveZ = new AnimationCurve();
        RoatCurveZ.AddKey(0f, 0f);
        RoatCurveZ.AddKey(0.5f, 20f * Random.Range(-1f, 1f));
        RoatCurveZ.AddKey(1f, 0);

        AnimationClip clip = new AnimationClip();
        clip.SetCurve("Anim", typeof(Transform), "localPosition.y", RoatCurveX);
        clip.SetCurve("Anim", typeof(Transform), "localPosition.z", RoatCurveY);

        AnimationEvent RotateEvent = new AnimationEvent();
        RotateEvent.functionName = "AdjustDir";
        RotateEvent.time = 0.5f;
        clip.AddEvent(RotateEvent);

        AnimationEvent ExplorEvent = new AnimationEvent();
        ExplorEvent.functionName = "Explor";
        ExplorEvent.time = 1f;
        clip.AddEvent(ExplorEvent);

        mAnim.AddClip(clip, "PlayerFire");

        float speedTime = 1f;
        // Playback speed follows the player only above 30: ForwardSpeed 45 gives 0.5, 90 gives
        // 1.0, and anything at or below 30 keeps 1.
        if (PlayerCtr.Instance.ForwardSpeed > 30)
        {
            speedTime = PlayerCtr.Instance.ForwardSpeed / 90f;
        }

        mAnim["PlayerFire"].speed = 1f * speedTime;
        mAnim.Play("PlayerFire");
    }

    void AdjustDir()
    {

    }

    /// <summary>
    /// Reached at the end of FireAnimXX; it places the explosion where the missile is, then applies
    /// the hit to the boss.
    /// </summary>
    void Explor()
    {
        ExplorEff.transform.position = MissleObj.transform.position;
        ExplorEff.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect, 0);
        CameraShake.Instance.StartShake(2f);
        MissleObj.SetActive(false);
        this.gameObject.AddComponent<DestorySelf>().DelayTime = 2f;

        // In TZ mode the hit counts only while the game is running; in other modes BossMgr takes
        // it in any state.
        if (MainMenu.Instance._CurrentModel == GameMode.TZ)
        {
            if (GameManger._CurrentGameState == GameState.GameRunning)
            {
                if (ChangleBossMgr.Instance._CurrentBossType == BossType.Plane)
                {
                    if (PlaneMgr.Instance && PlaneMgr.Instance.OnFireEff)
                    {
                        PlaneMgr.Instance.OnFireEff.SetActive(true);
                    }
                }
                else if (ChangleBossMgr.Instance._CurrentBossType == BossType.Tank)
                {
                    if (TankMgr.Instance != null)
                    {
                        TankMgr.Instance.OnAttack();
                    }
                }

                ChangleBossMgr.Instance.BossReduceHP();
            }
        }
        else
        {
            if (BossMgr.Instance._CurrentBossType == BossType.Plane)
            {
                if (PlaneMgr.Instance && PlaneMgr.Instance.OnFireEff)
                {
                    PlaneMgr.Instance.OnFireEff.SetActive(true);
                }
            }
            else if (BossMgr.Instance._CurrentBossType == BossType.Tank)
            {
                if (TankMgr.Instance != null)
                {
                    TankMgr.Instance.OnAttack();
                }
            }

            BossMgr.Instance.BossReduceHP();
        }

        Destroy(gameObject, 2f);
    }

    //发射炮弹的轨迹动画
    IEnumerator FireAnimXX(Transform Target)
    {
        // Shared by both loops, but only the climb loop reads it, ending after about 0.25 s.
        float _start = 0f;
        this.MissleObj.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
        while (_start < 0.25f)
        {
            _start += Time.deltaTime;
            // The direction is up plus the player's forward and is not normalized, so a level
            // forward gives about 141 units/s instead of 100.
            this.MissleObj.transform.Translate((Vector3.up + PlayerManager.Instance.transform.forward) * Time.deltaTime * 100, Space.World);
            yield return 1;
        }

        this.MissleObj.transform.GetChild(0).localEulerAngles = new Vector3(180, 180, 0);

        // Homes at 200 units/s toward a point 5 units above the target until within 10 units; if
        // the target is destroyed the loop ends and Explor still runs.
        while (Target && Vector3.Distance(this.MissleObj.transform.position, Target.transform.position) > 10)
        {
            _start += Time.deltaTime;
            this.MissleObj.transform.LookAt(Target.position + Vector3.up * 5);
            this.MissleObj.transform.Translate(this.MissleObj.transform.forward * Time.deltaTime * 200, Space.World);
            yield return 1;
        }
        Explor();
    }

    IEnumerator FireAnim(Transform Target)
    {
        // A point 110 units ahead of the target along its forward.
        Vector3 forward = Target.position + Target.forward * 110;

        Vector3 Tempforward = forward;
        Tempforward.y = forward.y;

        float dis = Vector3.Distance(transform.position, forward);
        MissleObj.animation.Play("RotatePlane");
        MissleObj.animation["RotatePlane"].speed = 0.8f;
        yield return 1;
    }
}
