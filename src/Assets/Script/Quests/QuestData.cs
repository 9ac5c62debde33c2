/*
 * Holds the saved count of each of 57 quests. They are loaded at Awake from one "#"-joined prefs
 * string and written back whole on every setValue. Start builds the regular and weekly quests and
 * then QuestDataMgr's body, and CheckQuests asks both quest sets to check completion.
 */
using UnityEngine;

/// <summary>
/// 任务进度: 每个任务最近的数值(存档), 周任务的状态; 开局建立常规/周任务, 结算时检查
/// </summary>
public class QuestData : MonoBehaviour
{
    public static QuestData instance;

    public int[] iAllQuests;
    public int[] iCurIndex;
    public bool isWeeklyQuestDone;
    public bool isWeeklyRewarded;

    public RegularQuest Regular;
    [SerializeField]
    private WeeklyQuest Weekly;

    void Awake()
    {
        instance = this;
        iAllQuests = new int[57];
        iCurIndex = new int[4];
        // Missing or unreadable entries stay 0 and extra ones are ignored, so a shorter save
        // starts the remaining quests from zero.
        string[] saved = SPPrefs.GetString("QuestData", "").Split('#');
        for (int i = 0; i < iAllQuests.Length && i < saved.Length; i++)
        {
            int.TryParse(saved[i], out iAllQuests[i]);
        }
    }

    void Start()
    {
        Regular.InitRegularQuest();
        Weekly.InitWeeklyQuest();
        QuestDataMgr.Instance.GenericQuestBody();
    }

    public void setValue(int index, int value)
    {
        iAllQuests[index] = value;
        SPPrefs.SetString("QuestData", string.Join("#", iAllQuests));
    }

    public void CheckQuests()
    {
        Regular.CheckQuestDone();
        Weekly.CheckWeeklyQuest();
    }
}
