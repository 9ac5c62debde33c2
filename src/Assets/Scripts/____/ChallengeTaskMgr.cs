/*
 * Runs per-map challenge tasks. Start builds a TaskId lookup from ListItem; SetActiveTask shifts
 * two task ids by the selected map, shows their info in slots 1 and 2 and makes them current;
 * Update then checks both every frame and toggles each slot's check mark. Static flags and
 * counters set during play feed the task checks, and ResetChallengeTaskData clears them between
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 单机挑战模式，配置各种挑战任务key-value，调用挑战Id
/// </summary>
public class ChallengeTaskMgr : MonoBehaviour
{
    public static ChallengeTaskMgr Instance;
    //是否到达终点，在进入Cell--RightPath设置
    public static bool HasToTheEnd = false;
    public static bool HasEndTheBoss = false;
    public static bool NeedOccurBear = false;
    
    public List<challengeTaskItem> ListItem = new List<challengeTaskItem>();
    
    /// <summary>
    /// TaskId to item; a repeated TaskId in ListItem makes Add throw during Start.
    /// </summary>
    private Dictionary<int, challengeTaskItem> LocaltaskPool = new Dictionary<int, challengeTaskItem>();
    [SerializeField]
    private List<int> currTasklist = new List<int>(); 
    
	// Use this for initialization
    public static bool IsFirstUse = true;//首次加载
	void Start () 
    {
        Instance = this;
        InitChallengePool();
	}
    //生产挑战任务表~挑战任务中1项从数据表中配置，另外2项从程序直接配置
    private void InitChallengePool()
    {
        for (int i = 0; i < ListItem.Count;i++)
        {
             LocaltaskPool.Add(ListItem[i].TaskId,ListItem[i]);
        }
    }

    //挑战完成后智能方法，通过判断挑战任务类型key，调用不同挑战任务的挑战完成实现.(挑战任务实现了接口方法challengeLogicBase)
    public bool checkTask(int taskId)
    {
        // Unknown ids report not done rather than failing.
        bool v = false;
        if (LocaltaskPool.ContainsKey(taskId))
        {
            v = LocaltaskPool[taskId].CheckTask();            
        }
        return v;
    }

    /// <summary>
    /// Must run before a new attempt, since these statics otherwise carry over from the last run.
    /// </summary>
    public void ResetChallengeTaskData()
    {
        HasToTheEnd = false;
        HasEndTheBoss = false;
        AttackedNum.AttackedCnt = 0;
        TimeCnt.TotalUseTime = 0;
        GameManger.Instance.IsSlowDown = false;
        BearMgr.Instance.ClearPool();       
        BearCnt.BearCntNum = 0;
    }

    /// <summary>
    /// T1 is not used; only T2 and T3 become active, in slots 1 and 2.
    /// </summary>
    public void SetActiveTask(int T1, int T2, int T3)
    {
        TimeCnt.NeedCnt = false;
        NeedOccurBear = false;
        // Each map owns a block of 18 ids. Example: map 3 gives offset 36, so T2 = 5 becomes 41.
        int i = (MapSelect.CurrentSelectMapId - 1) * 18;
        T2 = T2 + i;
        T3 = T3 + i;

        if (LocaltaskPool.ContainsKey(T2))
        {
            LocaltaskPool[T2].ActiveTaskInfo(1);
        }

        if (LocaltaskPool.ContainsKey(T3))
        {
            LocaltaskPool[T3].ActiveTaskInfo(2);
        }

        // Shifted ids are stored even when absent from the pool, in which case their slot simply
        // stays unchecked.
        currTasklist.Clear();
        currTasklist.Add(T2);
        currTasklist.Add(T3);
    }

    //定时检测挑战任务是否挑战完成
    public void Update()
    {
        // List position doubles as the UI slot index, so T2 drives check 0 and T3 check 1.
        for (int i = 0; i < currTasklist.Count; i++)
        {
            bool v = checkTask(currTasklist[i]);
            if (v)
            {
                RTUI.Instance.Showcheck(i);
            }
            else
            {
                RTUI.Instance.HideCheck(i);
            }
        }
    }
}
/// <summary>
/// 成功到达目的地任务
/// </summary>
public class ArriveToTheEnd : challengeLogicBase
{
    public override bool GetTaskdata()
    {
        return ChallengeTaskMgr.HasToTheEnd;
    }
}

    /// <summary>
    /// 被击中的次数
    /// </summary>
    public class AttackedNum: challengeLogicBase
    {
        public int GoalNum = 0;
        [SerializeField]
        private int Attcnt = 0;
        public static  int AttackedCnt = 0;//统计被击中次数

        /// <summary>
        /// Passes while hits stay strictly below GoalNum; with GoalNum 3, two hits pass and three
        /// fail, and a GoalNum of 0 can never pass.
        /// </summary>
        public override bool GetTaskdata()
        {
            Attcnt = AttackedCnt;
            return Attcnt < GoalNum;
        }

        /// <summary>
        /// Id 1 fills the first info label, any other Id the second.
        /// </summary>
        public override void ActiveInfo(int Id)
        {
            RTUI.Instance.SetLabelMode(1);
            if (Id == 1)
            {
                RTUI.Instance.InitInfo1("受击小于", GoalNum, "次");
            }
            else
            {
                RTUI.Instance.InitInfo2("受击小于", GoalNum, "次");
            }
        }
    }


    /// <summary>
    /// 挑战成功结束
    /// </summary>
    public class EndBoss : challengeLogicBase
    {
        /// <summary>
        /// Needs both the boss-end and reached-end flags, which ResetChallengeTaskData clears.
        /// </summary>
        public override bool GetTaskdata()
        {
            return ChallengeTaskMgr.HasEndTheBoss && ChallengeTaskMgr.HasToTheEnd;
        }
    }

    /// <summary>
    /// 感染人数
    /// </summary>
    public class InfectHuMan : challengeLogicBase
    {
        [SerializeField]
        private int InfectNun = 0;

        /// <summary>
        /// Passes once the zombie count reaches InfectNun, inclusive.
        /// </summary>
        public override bool GetTaskdata()
        {
            return PlayerDataMgr .SingleZombieNum >= InfectNun;
        }

        public override void ActiveInfo(int Id)
        {
            RTUI.Instance.SetLabelMode(0);
            if (Id == 1)
            {
                RTUI.Instance.InitInfo1("感染", InfectNun, "人");
            }
            else
            {
                RTUI.Instance.InitInfo2("感染", InfectNun, "人");
            }
        }
    }

    /// <summary>
    /// 跳过障碍的成功次数
    /// </summary>
    public class JumpObs : challengeLogicBase
    {
        public int Goal = 0;
        [SerializeField]
        private int RealSuccessCnt = 0;

        /// <summary>
        /// Always reports not done, whatever Goal holds.
        /// </summary>
        public override bool GetTaskdata()
        {
            return false;
        }

        public override void ActiveInfo(int Id)
        {
            RTUI.Instance.SetLabelMode(2);
            if (Id == 1)
            {
                RTUI.Instance.InitInfo1("通关用时小于", Goal, "秒");
            }
            else
            {
                RTUI.Instance.InitInfo2("通关用时小于", Goal, "秒");
            }
        }
    }

    /// <summary>
    /// 剩余的HP
    /// </summary>
    public class LeftHp : challengeLogicBase
    {
        public int GoalNum = 0;
        [SerializeField]
        private int CurrNum = 0;

        /// <summary>
        /// Reads the static current HP and passes only when it is strictly above GoalNum.
        /// </summary>
        public override bool GetTaskdata()
        {
            CurrNum = PlayerHPMgr.CurrHp;
            return CurrNum > GoalNum;
        }

        public override void ActiveInfo(int Id)
        {
            RTUI.Instance.SetLabelMode(2);
            if (Id == 1)
            {
                RTUI.Instance.InitInfo1("通关血量大于", GoalNum,string.Empty);
            }
            else
            {
                RTUI.Instance.InitInfo2("通关血量大于", GoalNum, string.Empty);
            }
        }
    }
