/*
 * Drives a tank boss. Start sets its HP from the game mode and scene count. Each frame the tank
 * aims its muzzle just ahead of the current player and moves toward the player while its local z
 * is above 220. If the tank is seen above z 260, a 5-second on-screen countdown runs, then Attack
 * fires every 0.8 s while the game state allows it. BossDestroyed plays three explosions, ends the
 * boss through the mode's boss manager and may spawn a reward object. ResetTank removes the tank
 * without that ending.
 */
using UnityEngine;
using System.Collections;

public class TankMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it refers to the most recently started tank and is null before any
    /// Start has run.
    /// </summary>
    public static TankMgr Instance;

    [SerializeField]
    GameObject FirePos;
    [SerializeField]
    GameObject Muzzle;
    [SerializeField]
    Animation Am;
    [SerializeField]
    GameObject FireObj;
    [SerializeField]
    GameObject FireEff;
    [SerializeField]
    GameObject TestTarget;
    [SerializeField]
    public GameObject TankBeforeFireEff;
    /// <summary>
    /// Becomes true only after the tank has been seen beyond local z 260. Until then TankFire
    /// returns without firing.
    /// </summary>
    bool canFire = false;
    [SerializeField]
    GameObject TankBody;
    [SerializeField]
    GameObject Onfire;
    [SerializeField]
    GameObject DestroyEff;
    /// <summary>
    /// Start sets this from the mode and scene count, and ResetTank puts it back to 8.
    /// </summary>
    [HideInInspector]
    public int tankHp = 8;
    /// <summary>
    /// Guards the countdown coroutine so it starts at most once per tank.
    /// </summary>
    bool IsReady = false;

    public ChangleLagTk lagCtr;
    /// <summary>
    /// Set half a second into Destroyed. From then on TankFire, RotateToTarget, OnAttack and
    /// BossDestroyed all return at once.
    /// </summary>
    public bool hasDestroyed = false;
    void Start()
    {
        Instance = this;
        // In CG or WJ, HP scales with SceneIdCnt. For example, 13 gives 14, 9 gives 12, 5 gives 10
        // and 3 gives 8. Every other mode uses 8.
        if (MainMenu.Instance._CurrentModel == GameMode.CG||MainMenu.Instance._CurrentModel==GameMode.WJ)
        {

            if (CellSceneMgr.Instance.SceneIdCnt >= 12)
            {
                tankHp = 14;

            }
            else if (CellSceneMgr.Instance.SceneIdCnt >= 8)
            {

                tankHp = 12;
            }
            else if (CellSceneMgr.Instance.SceneIdCnt >= 4)
            {
                tankHp = 10;
            }
            else
            {
                tankHp = 8;
            }
        }
        else
        {
            tankHp = 8;
        }
        hasDestroyed = false;
    }
    public void ShowJR()
    {
        // Spawns only in CG or WJ, and only when the delayed-delete queue is empty, so no copy
        // spawns while an earlier queued object remains.
        if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            if (GameManger.Instance.NeedDeletDelayObjQue.Count == 0)
            {
                GameObject obj = Instantiate(BossMgr.Instance.BossGiveHObj) as GameObject;
                obj.transform.position = PlayerManager.Instance.transform.position + PlayerManager.Instance.transform.forward * 250;
                obj.transform.parent = GameManger.Instance.transform;
                GameManger.Instance.NeedDeletDelayObjQue.Enqueue(obj);
                GameManger.Instance.StartDelayDeletRoadObj();
                // Scale is set after parenting, so 12 is relative to the GameManger transform.
                obj.transform.localScale = Vector3.one * 12;
            }
        }

    }
    void Update()
    {
        if (PlayerManager.Instance.CurrentPlayerinfo.transform != null)
        {
            RotateToTarget(PlayerManager.Instance.CurrentPlayerinfo.transform);
        }
        // While local z is above 220, the tank steps along its own -z axis at 45 units per second.
        // The countdown starts only on a frame where z is above 260, so a tank first seen at or
        // below 260 never fires.
        if (transform.localPosition.z > 220)
        {

            transform.Translate(new Vector3(0, 0, -1) * Time.deltaTime * 45);
            if (transform.localPosition.z > 260)
            {
                canFire = true;
                if (canFire && !IsReady)
                {
                    IsReady = true;
                    StartCoroutine("TimeCntToFire");
                }
            }
        }
    }
    IEnumerator TimeCntToFire()
    {
        float Start = 0;
        while (Start < 5)
        {
            Start += Time.deltaTime;

            UIMgr.Instance.TimeCntLabel.gameObject.SetActive(true);
            // The label shows 5 minus whole elapsed seconds. For example, 0.4 s shows 5, 2.3 s
            // shows 3, and 4.9 s shows 1. The label is hidden when the loop ends.
            UIMgr.Instance.TimeCntLabel.text = (5 - Mathf.FloorToInt(Start)).ToString();
            yield return 1;
        }
        UIMgr.Instance.TimeCntLabel.gameObject.SetActive(false);
        StartCoroutine("Attack");
        yield break;
    }
    public void OnAttack()
    {
        if (hasDestroyed)
        {
            return;
        }
        Onfire.SetActive(true);
    }
    void OnEnable()
    {

        // Runs the tankMove clip at half speed each time the tank is enabled.
        Am["tankMove"].speed = 0.5f;
    }
    public void ResetTank()
    {

        // Removes the tank without the destruction sequence. The boss flags are cleared and the HP
        // UI is hidden, but hasDestroyed is not set and no EndBoss call is made.
        StopAllCoroutines();
        DestroyEff.SetActive(true);
        Destroy(gameObject, 1f);
        CellSceneMgr.BossEnd = false;
        CellSceneMgr.BossStart = false;
        CellSceneMgr.BossTrans = 0;
        tankHp = 8;
        BossHpUI.Instance.HideBossHp();
    }

    //坦克爆炸动画
    public void BossDestroyed()
    {
        // hasDestroyed is only set 0.5 s into Destroyed. A second call inside that window stops
        // the running sequence and starts it over.
        if (hasDestroyed)
        {
            return;
        }

        StopAllCoroutines();
        StartCoroutine("Destroyed");
    }
    IEnumerator Destroyed()
    {
        DestroyEff.SetActive(true);
        CameraShake.Instance.StartShake(2.0f);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect);
        yield return new WaitForSeconds(0.5f);
        CameraShake.Instance.StartShake(2.0f);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect);
        // Set after the second blast, which freezes aiming and firing for the rest of the
        // sequence.
        hasDestroyed = true;
        yield return new WaitForSeconds(0.5f);
        CameraShake.Instance.StartShake(2.0f);
        SoundManager.Instance.PlayOneShot(EffectMusicType.BombEffect);
        CellSceneMgr.BossEnd = true;
        CellSceneMgr.BossStart = false;
        CellSceneMgr.BossTrans = 0;
        // TrainingGround ends the boss through ChangleBossMgr with false. Every other mode uses
        // BossMgr with true.
        if (MainMenu.Instance._CurrentModel == GameMode.TrainingGround)
        {
            ChangleBossMgr.Instance.EndBoss(false);
        }
        else
        {
            BossMgr.Instance.EndBoss(true);
        }
        // The body is removed at 0.7 s and the whole object at 2 s, after the three 0.5-second
        // spaced blasts have played.
        Destroy(TankBody, 0.7f); 
        Destroy(gameObject, 2f);

        Debug.LogError("BossEnd----------------------");
        PlayerDataMgr.SingleBoss ++;
        BossHpUI.Instance.HideBossHp();

        // Uses the same reward spawn as ShowJR: 250 units ahead of the player, scale 12 under
        // GameManger, and only when the queue is empty.
        if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            if (GameManger.Instance.NeedDeletDelayObjQue.Count == 0)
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

    //坦克开火
    public void TankFire()
    {

        if (hasDestroyed)
        {
            return;
        }
        if (!canFire)
        {
            return;
        }

        // Turning the effect off and on re-triggers it for every shot, even if it is still active
        // from the last one.
        FireEff.SetActive(false);
        FireEff.SetActive(true);

        GameObject fireball = Instantiate(FireObj, FirePos.transform.position, FirePos.transform.rotation) as GameObject;
        // The spawned fireball gets a DestorySelf component with DelayTime set to 5.
        fireball.AddComponent<DestorySelf>().DelayTime = 5;
        fireball.SetActive(true);
        SoundManager.Instance.PlayOneShot(EffectMusicType.ShotLaser);
    }

    //开始坦克攻击
    IEnumerator Attack()
    {
        // lagCtr.StartAttack always runs in TrainingGround. In CG or WJ it runs only from
        // SceneIdCnt 8 upward.
        if (MainMenu.Instance._CurrentModel == GameMode.TrainingGround)
        {
            lagCtr.StartAttack();
        }
        else if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            if (CellSceneMgr.Instance.SceneIdCnt >= 8)
            {
                lagCtr.StartAttack();
            }
        }
        // The loop ends only on GameOver or GameStop. In every other state it keeps polling.
        while (GameManger._CurrentGameState != GameState.GameOver && GameManger._CurrentGameState != GameState.GameStop && gameObject != null)
        {
            // Reviving, an enabled UnderRunAI, a left/right movement lock, pause or player death
            // each make the loop wait one frame. Otherwise it fires and waits 0.8 s.
            if (GameManger._CurrentGameState == GameState.GameRevive || AIMgr.Instance.UnderRunAI.enabled || !TouchScreen.CanLRMove)
            {
                yield return 1;
            }
            else
            {
                if (GameManger._CurrentGameState == GameState.GamePause || GameManger._CurrentGameState == GameState.PlayerDie || GameManger._CurrentGameState == GameState.GameRevive || AIMgr.Instance.UnderRunAI.enabled)
                {
                    yield return 1;
                }
                else
                {
                    TankFire();
                    yield return new WaitForSeconds(0.8f);

                }
            }
        }
    }
    void RotateToTarget(Transform target)
    {

        if (hasDestroyed)
        {
            return;
        }
        if (target == null || Muzzle == null)
        {
            return;
        }

        var oldRotation = Muzzle.transform.localEulerAngles;
        // Aims at a point ahead of the target, scaled by ForwardSpeed / 90. At speed 90 the point
        // is 70 units ahead, and at speed 0 it is the target's own position.
        Muzzle.transform.LookAt(target.position + target.forward * 70 * (PlayerCtr.Instance.ForwardSpeed / 90));
        float targetY = Muzzle.transform.localEulerAngles.y;
        float speed = Time.deltaTime * 100;
        // Finally move towards that offsetted direction!
        float newy = Mathf.MoveTowardsAngle(oldRotation.y, targetY, speed);
        Muzzle.transform.localEulerAngles = new Vector3(oldRotation.x, newy, oldRotation.z);
    }

}
