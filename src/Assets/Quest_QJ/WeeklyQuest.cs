/*
 * Picks three weekly quests from the "weekly" section of a JSON file and tracks each against a
 * baseline taken when the week starts. The selection is kept in SPPrefs as one '#'-separated
 * string. InitWeeklyQuest must run first: it allocates the save arrays that SwitchWeeklyQuest
 * fills, then either restores the saved week or moves to the next entry. CheckWeeklyQuest
 * recomputes progress, marks finished quests inactive and rewrites the save. Progress is always
 * (QuestData.iAllQuests at the quest index − baseline) / goal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WeeklyQuest : MonoBehaviour
{
    /// <summary>
    /// Position plus one gives the weekday number isSameWeek uses: Monday is 1, Sunday is 7.
    /// </summary>
    private string[] weekname = new string[7] {"Monday","Tuesday","Wednesday","Thursday","Friday","Saturday","Sunday"};
    private string quest_url = "JsonFiles/QuestDWQ";
    private AData[] AWeeklyQuest = new AData[3];//3任务
    /// <summary>
    /// Persisted as fourteen '#'-separated fields: the three quests' index and level interleaved,
    /// then date, week_index, three done flags (1 means done) and the three baselines.
    /// </summary>
    private struct WeeklyQuestSave
    {
        public int[] index;
        public int[] level;
        public string date;
        public int week_index;
        public int[] baseline;
    }
    private WeeklyQuestSave save = new WeeklyQuestSave();
    private string savekey = "WeeklyQuest";

    /// <summary>
    /// Starts a new week from JSON entry weekindex+1. It clears QuestData's done and rewarded
    /// flags, records each quest's index, level and baseline, builds the quests, and saves with all
    /// done flags at 0. It needs save.index and save.level to be allocated already.
    /// </summary>
    private void SwitchWeeklyQuest(int weekindex)
    {
        QuestData.instance.isWeeklyQuestDone = false;
        QuestData.instance.isWeeklyRewarded = false;
        int[] indexes = new int[3];
        int[] levels = new int[3];
        save.baseline = new int[3];
        QuestSet QSet = new QuestSet();
        List<object> obj = QSet.loadJsonFile(quest_url, "weekly");
        // Wraps back to week 1 past the end of the list. With 5 entries, weekindex 4 would read
        // entry 5, so it becomes 1 and reads entry 2.
        if (weekindex + 1 >= obj.Count)
        {
            weekindex = 1;
        }
        List<object> obj_ = ((Dictionary<string, object>)obj[weekindex + 1])["quests"] as List<object>;
        int[] iCurVal = QuestDataMgr.Instance.GetDataFromAssignArray();
        for (int i = 0; i < 3; ++i)
        {
            Dictionary<string, object> dic_ = obj_[i] as Dictionary<string, object>;
            indexes[i] = int.Parse(dic_["index"].ToString());
            levels[i] = int.Parse(dic_["level"].ToString());
            save.index[i] = indexes[i];
            save.level[i] = levels[i];
            save.date = DateTime.Now.ToShortDateString();
            save.week_index = weekindex;
            // The baseline for quest i comes from slot i+1 of GetDataFromAssignArray, so that
            // array needs at least four entries.
            save.baseline[i] = iCurVal[i+1];
            AWeeklyQuest[i] = QSet.getQuest(indexes[i], levels[i]);
            // Example: an iAllQuests value of 30, baseline 20 and goal 50 give 0.2.
            AWeeklyQuest[i].quest.setPercentageComplished(((double)QuestData.instance.iAllQuests[save.index[i]] - (double)save.baseline[i]) / AWeeklyQuest[i].quest.getGoal());
        }
        // Slots 1 to 3 of iCurIndex receive the three quest indices; slot 0 is not touched here.
        QuestData.instance.iCurIndex[1] = save.index[0];
        QuestData.instance.iCurIndex[2] = save.index[1];
        QuestData.instance.iCurIndex[3] = save.index[2];
        UIDataMgr _UI = UIDataMgr.instance;
        string[] sentences = new string[] {AWeeklyQuest[0].quest.getSentence(),
                                           AWeeklyQuest[1].quest.getSentence(),
                                           AWeeklyQuest[2].quest.getSentence()};
        int[] currentValues = new int[] {QuestData.instance.iAllQuests[save.index[0]],
                                         QuestData.instance.iAllQuests[save.index[1]],
                                         QuestData.instance.iAllQuests[save.index[2]]};
        int[] goals = new int[]{AWeeklyQuest[0].quest.getGoal(),
                                AWeeklyQuest[1].quest.getGoal(),
                                AWeeklyQuest[2].quest.getGoal()};
        // The date uses the current culture's short format, which Convert.ToDateTime in isSameWeek
        // parses back under the same culture.
        string str = save.index[0] + "#" + save.level[0] + "#"
            + save.index[1] + "#" + save.level[1] + "#"
            + save.index[2] + "#" + save.level[2] + "#"
            + DateTime.Now.ToShortDateString() + "#"
            + save.week_index + "#" + "0" + "#" + "0"+ "#"+"0" + "#"
            + save.baseline[0] + "#" + save.baseline[1] + "#" + save.baseline[2];
        SPPrefs.SetString(savekey, str);
    }
    /// <summary>
    /// True when curdate falls zero to six days after savedate and still inside the same
    /// Monday-to-Sunday week.
    /// </summary>
    private bool isSameWeek(string savedate, string curdate)
    {
        DateTime tsave = Convert.ToDateTime(savedate);
        DateTime tcur = Convert.ToDateTime(curdate);
        TimeSpan ts = tcur.Subtract(tsave);
        int days = ts.Days;
        // Negative elapsed days, or seven or more, count as a different week.
        if (days >= 7 || days < 0)
        {
            return false;
        }
        // Finds the current weekday as 1 to 7, Monday first. DayOfWeek.ToString gives English enum
        // names regardless of culture, which match weekname.
        int temp = 1;
        for (; temp < 8; ++temp)
        {
            if (tcur.DayOfWeek.ToString().Equals(weekname[temp - 1]))
            {
                break;
            }
        }
        // Elapsed days must be fewer than the weekday number. Saved Monday, now Wednesday: 2 < 3,
        // same week. Saved Sunday, now Monday: 1 >= 1, new week.
        if (days >= temp)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// With no save it starts at week 1. Otherwise it restores the saved quests if the stored date
    /// is in the current week, or moves to the next JSON entry.
    /// </summary>
    public void InitWeeklyQuest()
    {
        // Allocated before anything else because SwitchWeeklyQuest and the parsing below write
        // into these arrays by index.
        save.index = new int[3];
        save.level = new int[3];
        save.baseline = new int[3];
        if (!SPPrefs.HasKey(savekey))
        {
            Debug.LogError("enter Week Init");
            SwitchWeeklyQuest(1);
        }
        else
        {
            string str = SPPrefs.GetString(savekey);
            // Expects the fourteen fields described at WeeklyQuestSave. int.Parse throws on a
            // non-numeric field, and a shorter string throws IndexOutOfRangeException.
            string[] splitStr1 = str.Split("#".ToCharArray());
            save.index = new int[3];
            save.level = new int[3];
            save.index[0] = int.Parse(splitStr1[0]);
            save.index[1] = int.Parse(splitStr1[2]);
            save.index[2] = int.Parse(splitStr1[4]);
            save.level[0] = int.Parse(splitStr1[1]);
            save.level[1] = int.Parse(splitStr1[3]);
            save.level[2] = int.Parse(splitStr1[5]);
            save.date = splitStr1[6];
            save.week_index = int.Parse(splitStr1[7]);
            int[] weekFlags = new int[3]{int.Parse(splitStr1[8]),int.Parse(splitStr1[9]),int.Parse(splitStr1[10])};
            save.baseline[0] = int.Parse(splitStr1[11]);
            save.baseline[1] = int.Parse(splitStr1[12]);
            save.baseline[2] = int.Parse(splitStr1[13]);
            if (isSameWeek(save.date, DateTime.Now.ToShortDateString()))
            {
                QuestSet Qset = new QuestSet();
                AWeeklyQuest[0] = Qset.getQuest(save.index[0], save.level[0]);
                AWeeklyQuest[1] = Qset.getQuest(save.index[1], save.level[1]);
                AWeeklyQuest[2] = Qset.getQuest(save.index[2], save.level[2]);
                Debug.LogError("||" + save.index[0] + "_" + save.level[0]);
                Debug.LogError("||" + save.index[1] + "_" + save.level[1]);
                Debug.LogError("||" + save.index[2] + "_" + save.level[2]);
                AWeeklyQuest[0].quest.setPercentageComplished(((double)QuestData.instance.iAllQuests[save.index[0]] - (double)save.baseline[0]) / AWeeklyQuest[0].quest.getGoal());
                AWeeklyQuest[1].quest.setPercentageComplished(((double)QuestData.instance.iAllQuests[save.index[1]] - (double)save.baseline[1]) / AWeeklyQuest[1].quest.getGoal());
                AWeeklyQuest[2].quest.setPercentageComplished(((double)QuestData.instance.iAllQuests[save.index[2]] - (double)save.baseline[2]) / AWeeklyQuest[2].quest.getGoal());
                // A saved done flag overrides the computed progress and forces it to 100%.
                if (weekFlags[0] >= 1)
                {
                    AWeeklyQuest[0].quest.setPercentageComplished(1);
                }
                if (weekFlags[1] >= 1)
                {
                    AWeeklyQuest[1].quest.setPercentageComplished(1);
                }
                if (weekFlags[2] >= 1)
                {
                    AWeeklyQuest[2].quest.setPercentageComplished(1);
                }
                //UI
                QuestData.instance.iCurIndex[1] = save.index[0];
                QuestData.instance.iCurIndex[2] = save.index[1];
                QuestData.instance.iCurIndex[3] = save.index[2];
                UIDataMgr _UI = UIDataMgr.instance;
                string[] sentences = new string[] {AWeeklyQuest[0].quest.getSentence(),
                                                   AWeeklyQuest[1].quest.getSentence(),
                                                   AWeeklyQuest[2].quest.getSentence()};
                int[] currentValues = new int[] {QuestData.instance.iAllQuests[save.index[0]],
                                                 QuestData.instance.iAllQuests[save.index[1]],
                                                 QuestData.instance.iAllQuests[save.index[2]]};
                int[] goals = new int[]{AWeeklyQuest[0].quest.getGoal(),
                                        AWeeklyQuest[1].quest.getGoal(),
                                        AWeeklyQuest[2].quest.getGoal()};

                //不再显示完成了的UI
                for (int i = 0; i < 3; ++i)
                {
                    // Only a flag of exactly 1 deactivates the quest, while the override above
                    // accepts any value of 1 or more.
                    if (weekFlags[i] == 1)
                    {
                        AWeeklyQuest[i].active = false;
                    }
                }
            }
            else
            {
                // Advances by exactly one entry however many weeks have passed; SwitchWeeklyQuest
                // wraps it back to 1 past the end of the list.
                SwitchWeeklyQuest(save.week_index + 1);
            }
        }
    }

    /// <summary>
    /// Recomputes progress for all three quests, deactivates any active quest that reached its
    /// goal, and saves the updated done flags.
    /// </summary>
    public void CheckWeeklyQuest()
    {
        UIDataMgr _UI = UIDataMgr.instance;
        double iFinishQNum = 0;
        for (int i = 0; i < 3; ++i)
        {
            AWeeklyQuest[i].quest.setPercentageComplished(((double)QuestData.instance.iAllQuests[save.index[i]] - (double)save.baseline[i]) / AWeeklyQuest[i].quest.getGoal());
            // Only quests already inactive when the loop reaches them are counted, so a quest
            // finishing in this call first counts on the next call.
            if (AWeeklyQuest[i].active == false)
            {
                iFinishQNum++;
                continue;
            }
            if (AWeeklyQuest[i].quest.percentageComplished() >= 1)
            {
                AWeeklyQuest[i].active = false;
                // Rewrites the whole save with today's date, so the stored date moves forward each
                // time a quest completes.
                string str = save.index[0] + "#" + save.level[0] + "#"
                    + save.index[1] + "#" + save.level[1] + "#"
                    + save.index[2] + "#" + save.level[2] + "#"
                    + DateTime.Now.ToShortDateString() + "#"
                    + save.week_index + "#";
                // Flags are "1" for inactive and "0" for active, the encoding InitWeeklyQuest
                // reads back.
                string _isActive = AWeeklyQuest[0].active == true ? "0" : "1";
                _isActive +=  "#";
                _isActive += AWeeklyQuest[1].active == true ? "0" : "1";
                _isActive += "#";
                _isActive += AWeeklyQuest[2].active == true ? "0" : "1";
                _isActive += "#" + save.baseline[0] + "#" + save.baseline[1] + "#" + save.baseline[2];
                str += _isActive;
                SPPrefs.SetString(savekey, str);
            }
        }
        // This is the only place that sets isWeeklyQuestDone true; SwitchWeeklyQuest clears it.
        if (iFinishQNum == 3)
        {
            QuestData.instance.isWeeklyQuestDone = true;
        }
    }

    //更新UI
    public void SetCurrentData(int[] val)
    {
        // val needs at least three entries, one per weekly quest in selection order.
        AWeeklyQuest[0].quest.setValue(val[0]);
        AWeeklyQuest[1].quest.setValue(val[1]);
        AWeeklyQuest[2].quest.setValue(val[2]);
    }
}
