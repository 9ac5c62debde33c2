/*
 * Shows the regular quests as labels in a grid. ShowTask clears the old labels, has the regular
 * quests attach theirs through AttachRegularQuest, and lays out the grid. The list of quests last
 * given is kept for the reward button and for RefreshRegularQuest, which moves finished quests up
 * a level and sets a new group. The main menu's finished count is refreshed after each change.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 任务界面: 常规任务和进度, 主菜单上的已完成任务数
/// </summary>
public class TaskUIMgr : MonoBehaviour
{
    public static TaskUIMgr Instance;

    [SerializeField]
    private GameObject Root;
    [SerializeField]
    private UIGrid QuestGrid;
    [SerializeField]
    private UILabel QuestItem;//一条任务的模板
    private RegularQuest Regular { get { return QuestData.instance.Regular; } }

    private List<UILabel> tempRegular = new List<UILabel>();
    private List<AData> regularQuests = new List<AData>();

    void Awake()
    {
        Instance = this;
    }

    public void ShowTask()
    {
        Root.SetActive(true);
        RemoveTempRegular();
        Regular.AttactRegulerTask();
        RePosNormalQuest();
    }

    /// <summary>
    /// Adds one label per quest without removing earlier ones, so callers clear with
    /// RemoveTempRegular first, as ShowTask does.
    /// </summary>
    public void AttachRegularQuest(List<AData> quests)
    {
        for (int i = 0; i < quests.Count; i++)
        {
            UILabel item = Instantiate(QuestItem) as UILabel;
            QuestGrid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            tempRegular.Add(item);
        }
        UpdateData_Regular(quests);
    }

    public void UpdateData_Regular(List<AData> quests)
    {
        regularQuests = quests;
        for (int i = 0; i < quests.Count && i < tempRegular.Count; i++)
        {
            // Clamped to 100 and truncated: 0.456 shows 45%, and 1.3 shows 100%.
            int percent = Mathf.Min(100, (int)(quests[i].quest.percentageComplished() * 100));
            tempRegular[i].text = quests[i].quest.getSentence() + "  " + percent + "%";
        }
        RefreshTashFinishedNumLabel();
    }

    public void RemoveTempRegular()
    {
        for (int i = 0; i < tempRegular.Count; i++)
        {
            Destroy(tempRegular[i].gameObject);
        }
        tempRegular.Clear();
    }

    public void RePosNormalQuest()
    {
        QuestGrid.Reposition();
    }

    //领取按钮: 三个常规任务都完成了, 领取它们的金币和宝石(领取后换一组)
    public void GetReward()
    {
        int gems = 0, gold = 0;
        foreach (AData q in regularQuests)
        {
            // Any unfinished quest ends the method before anything is paid, and an empty list pays
            // nothing.
            if (q.quest.percentageComplished() < 1) return;
            if ((RewardType)q.quest.RewardType == RewardType.Gems) gems += q.quest.RewardNum; else gold += q.quest.RewardNum;
        }
        if (regularQuests.Count == 0) return;
        RewardMgr.Instance.ShowDubleReward(gems, gold);
        RewardMgr.Instance.AddFinishedEvt();
    }

    //领取奖励后: 三个常规任务都完成了就各升一级、进度清零, 换一组
    public void RefreshRegularQuest()
    {
        for (int i = 0; i < regularQuests.Count; i++)
        {
            if (regularQuests[i].quest.percentageComplished() < 1)
            {
                RefreshTashFinishedNumLabel();
                return;
            }
        }
        // Reached only when every quest in the list is done. Each one's level goes up by one and
        // its saved count returns to 0 before a new group is drawn.
        for (int i = 0; i < regularQuests.Count; i++)
        {
            int index = regularQuests[i].index;
            Regular.SetCurrentLevelindex(index, Regular.GetCurrentLevelIndex(index) + 1);
            QuestData.instance.setValue(index, 0);
        }
        Regular.GetAnotherCuple();
        QuestDataMgr.Instance.GenericQuestBody();
        RefreshTashFinishedNumLabel();
    }

    public void RefreshTashFinishedNumLabel()
    {
        int num = 0;
        for (int i = 0; i < regularQuests.Count; i++)
        {
            if (regularQuests[i].quest.percentageComplished() >= 1)
                num++;
        }
        // The menu count is written only when a FunctionMgr exists.
        if (FunctionMgr.Instance)
            FunctionMgr.Instance.TsakFinisedLab.text = num.ToString();
    }
}
