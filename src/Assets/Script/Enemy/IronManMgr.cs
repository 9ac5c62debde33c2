/*
 * StartAttack sets the boss HP from the mode and SceneIdCnt, may start the LagCtr attack, and runs
 * a coroutine that keeps one Ironman alive at a time. Hits come through OnAttacked and pass to the
 * current Ironman. IronManDie removes it and updates the HP bar; at zero it stops everything,
 * marks the boss over, tells ChangleBossMgr or BossMgr, and may drop a reward. ResetIronMan tears
 * the boss down without ending it.
 */
using UnityEngine;
using System.Collections;

//the IronMan boss: Ironmen fly in one after another at the boss positions; each one downed takes one point of the boss HP
public class IronManMgr : MonoBehaviour
{
    public static IronManMgr Instance;
    public GameObject IronManObj;
    public Transform[] IronManPos;
    public IronManLagOut LagCtr;
    int IronManHp = 5;
    Ironman CurIronMan;

    void Awake()
    {
        Instance = this;
    }

    public Transform RandomGetPos()
    {
        return IronManPos[Random.Range(0, IronManPos.Length)];
    }

    public void StartAttack()
    {
        GameMode mode = MainMenu.Instance._CurrentModel;
        double cnt = CellSceneMgr.Instance.SceneIdCnt;
        bool stage = mode == GameMode.CG || mode == GameMode.WJ;
        // The stage modes are CG and WJ. There a SceneIdCnt of 3 gives 5 HP, 4 to 7 give 6, and 8
        // or more give 7; every other mode gets 5. The lag attack runs in Tiaozhan, or in a stage
        // mode from count 8.
        IronManHp = stage ? (cnt >= 8 ? 7 : cnt >= 4 ? 6 : 5) : 5;
        if (mode == GameMode.Tiaozhan || stage && cnt >= 8)
        {
            LagCtr.StartAttack();
        }
        StartCoroutine("Attack");
    }

    IEnumerator Attack()
    {
        while (IronManHp > 0)
        {
            // A new Ironman comes only after the last one is gone. The coroutine waits one second,
            // spawns at a random position, then waits two seconds before the Ironman turns to fly,
            // unless it was downed in that time.
            if (CurIronMan == null)
            {
                yield return new WaitForSeconds(1f);
                GameObject obj = Instantiate(IronManObj, RandomGetPos().position, transform.rotation) as GameObject;
                obj.transform.parent = transform;
                CurIronMan = obj.GetComponent<Ironman>();
                CurIronMan.SetType((IronManType)Random.Range(0, 4));
                obj.SetActive(true);
                yield return new WaitForSeconds(2f);
                if (CurIronMan != null)
                {
                    CurIronMan.FlyTurn();
                }
            }
            // Waits one frame before checking again.
            yield return 1;
        }
    }

    public Ironman AttackIronMan()
    {
        return CurIronMan;
    }

    public void OnAttacked()
    {
        if (CurIronMan != null)
        {
            CurIronMan.Attacked();
        }
    }

    public void IronManDie()
    {
        // Expects a current Ironman. The HP is lowered before the bar is shown, so 5 HP shows 4
        // after the first one falls.
        CurIronMan.Destroyed();
        CurIronMan = null;
        BossHpUI.Instance.ShowBossHp(--IronManHp, BossType.IronMan);
        if (IronManHp > 0)
        {
            return;
        }
        StopBoss(2f);
        CellSceneMgr.BossEnd = true;
        if (MainMenu.Instance._CurrentModel == GameMode.Tiaozhan)
        {
            ChangleBossMgr.Instance.EndBoss(false);
        }
        else
        {
            BossMgr.Instance.EndBoss(true);
        }
        PlayerDataMgr.SingleBoss++;
        if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {
            ChallengeTaskMgr.HasEndTheBoss = true;
        }
        // The reward object is made only in CG or WJ, and only while the delayed-delete queue is
        // empty. It is placed 250 units ahead of the player, scaled up twelvefold and queued for
        // deletion.
        if ((MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ) && GameManger.Instance.NeedDeletDelayObjQue.Count <= 0)
        {
            GameObject Zhu = Instantiate(BossMgr.Instance.BossGiveHObj) as GameObject;
            Zhu.transform.position = PlayerManager.Instance.transform.position + PlayerManager.Instance.transform.forward * 250;
            Zhu.transform.parent = GameManger.Instance.transform;
            GameManger.Instance.NeedDeletDelayObjQue.Enqueue(Zhu);
            GameManger.Instance.StartDelayDeletRoadObj();
            Zhu.transform.localScale = Vector3.one * 12;
        }
    }

    public void ResetIronMan()
    {
        StopBoss(1f);
        CellSceneMgr.BossEnd = false;
    }

    /// <summary>
    /// Destroys this manager after the delay and clears the boss flags and the HP bar. The
    /// coroutine and the lag attack stop at once.
    /// </summary>
    void StopBoss(float delay)
    {
        StopAllCoroutines();
        LagCtr.StopAttack();
        Destroy(gameObject, delay);
        CellSceneMgr.BossStart = false;
        CellSceneMgr.BossTrans = 0;
        BossHpUI.Instance.HideBossHp();
    }
}
