/*
 * Copies PlayerDataMgr.SingleUseTools into QuestDataMgr's quest tables for the slot set by
 * AssiginQuest. Until AssiginQuest runs, GetQuestData returns without writing. Each call replaces
 * the slot's entry, keyed by L_Index as a string. Type 0 goes to the regular table and type 1 to
 * the daily table; other types write nothing.
 */
using UnityEngine;

public class Quest_SUseTools : MonoBehaviour
{
    bool Assigind = false;
    public int L_Index = -1;

    public float _localData = -1;
    public int QuestType = -1;
    public int QuestIndex = -1;
    public void WriteData(float num)
    {
        _localData = num;
    }
    public void AssiginQuest(System.Collections.Generic.Dictionary<string, int> questUnit)
    {
        QuestType = questUnit["Type"];
        QuestIndex = questUnit["Index"];
        L_Index = questUnit["LIndex"];
        Assigind = true;
    }
    public void GetQuestData()
    {
        if (!Assigind)
            return;
        // The counter overrides whatever was last passed to WriteData.
        _localData = PlayerDataMgr.SingleUseTools;
        if (QuestType == 0)
        {
            if (QuestDataMgr.Instance.Questdata_regular.ContainsKey(L_Index.ToString()))
            {
                // Add throws on an existing key, so the old entry is removed first to allow
                // updates.
                QuestDataMgr.Instance.Questdata_regular.Remove(L_Index.ToString());
            }
            QuestDataMgr.Instance.Questdata_regular.Add(L_Index.ToString(), (int)_localData);

        }
        else if (QuestType == 1)
        {
            if (QuestDataMgr.Instance.Questdata_daily.ContainsKey(L_Index.ToString()))
            {
                QuestDataMgr.Instance.Questdata_daily.Remove(L_Index.ToString());
            }
            QuestDataMgr.Instance.Questdata_daily.Add(L_Index.ToString(), (int)_localData);
        }
    }
    public void ResetQuestData(int mID = -1)
    {

    }
}
