/*
 * Picks and persists three regular quests and keeps their progress in sync with QuestDataMgr and
 * the task UI. InitRegularQuest must run first: it allocates the save arrays, then rebuilds the
 * quests from the stored "RegularQuest" string or calls RefreshregularQuest to draw new ones. That
 * string holds three quest ids, three level positions and three done flags, joined by '#'.
 * CheckQuestDone pulls current values, updates completion and rewrites the done flags.
 * GetAnotherCuple replaces the whole set and rebuilds the UI entries. Each chosen id is also
 * registered with QuestDataMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RegularQuest : MonoBehaviour {
    /// <summary>
    /// Resource path of the file whose "regular" entry lists the candidate quest ids.
    /// </summary>
    string quest_url = "JsonFiles/QuestDWQ";

    [SerializeField]
    private List<AData> ARegularQuest = new List<AData>();

    /// <summary>
    /// Parallel arrays of length 3, allocated in InitRegularQuest; slot i holds the i-th chosen
    /// quest id and the position of its level in that quest's level list.
    /// </summary>
    private struct RegulerQuestSave
    {
        public int[] index;
        public int[] level_Index;
    }
    private RegulerQuestSave save;

    void Start () {
        

	    // While the tutorial flag is 0 the saved set is discarded, so the next InitRegularQuest
	    // finds no key and draws a new set.
	    if(SPPrefs.GetInt("Tutorial",0) == 0)
        {
            SPPrefs.DeleteKey("RegularQuest");
        }
	}
    
    public void AttactRegulerTask()
    {
        TaskUIMgr.Instance.AttachRegularQuest(ARegularQuest);
        // Progress is checked right after attaching, so the entries show current values.
        CheckQuestDone();
      
    }

    void OnGUI()
    {
    }

    public void RefreshregularQuest()
    {
        QuestSet tmpQSet = new QuestSet();
   
        List<object> tmpindex;
        tmpindex = tmpQSet.loadJsonFile(quest_url, "regular");
        Dictionary<string, object> dict_temp;
        // Only the first entry of the "regular" list is used; its "index" array holds the
        // candidate quest ids.
        dict_temp = tmpindex[0] as Dictionary<string, object>;
        List<object> regindex;
        regindex = dict_temp["index"] as List<object>;

        List<int> CurrentLevelList = GetCurrentLevelIndex(regindex);

        // Chooses 3 of the first 4 candidate positions, so regindex needs at least 4 entries.
        List<int> RealityIndexCuple = RandomGet_N_X(4, 3);
        for (int i = 0; i < RealityIndexCuple.Count; i++)
        {
            int tmpindex1 = int.Parse(regindex[RealityIndexCuple[i]].ToString());
            List<object> tmpQLevel;
            tmpQLevel = tmpQSet.GetQuestLevel(tmpindex1);

            // The level position comes from the player's stored position for the same candidate,
            // capped at 3.
            int tmpLevelIndex = CurrentLevelList[RealityIndexCuple[i]];
            int tmpLevel = int.Parse(tmpQLevel[tmpLevelIndex].ToString());
            AData aData;
            aData = tmpQSet.getQuest(tmpindex1, tmpLevel);
            ARegularQuest.Add(aData);

            save.index[i] = tmpindex1;
            save.level_Index[i] = tmpLevelIndex;
            // Completion is the stored count divided by the goal, e.g. 4 of a goal of 10 gives
            // 0.4.
            aData.quest.setPercentageComplished((double)QuestData.instance.iAllQuests[save.index[i]] / (double)ARegularQuest[i].quest.getGoal());
            QuestDataMgr.Instance.AddRegulerQuest(save.index[i]);
        }
        // Newly drawn quests start undone, which is why the string ends in three zeros.
        string strTmp = ""+save.index[0] + "#" + save.level_Index[0] +
                              "#" + save.index[1] + "#" + save.level_Index[1] +
                              "#" + save.index[2] + "#" + save.level_Index[2] + "#0#0#0";
        SPPrefs.SetString("RegularQuest", strTmp);
    }

    /// <summary>
    /// Returns X distinct values from 0 to N-1 in ascending order by removing N-X random entries.
    /// For example, N=4, X=3 and removing slot 2 gives [0, 1, 3]. Integer Random.Range excludes its
    /// upper bound, so each removal hits a valid index.
    /// </summary>
    public List<int> RandomGet_N_X(int N, int X)
    {
        List<int> order = new List<int>(N);
        for (int i = 0; i < N; i ++)
        {
            order.Add(i);
        }
        for (int i = 0; i < (N-X); i ++)
        {
            int index = Random.Range(0, order.Count);
            order.RemoveAt(index);
        }
        return order;
    }

   

    /// <summary>
    /// Returns the stored level position of each candidate id, in order. It clears the stored value
    /// first during the tutorial and caps the result at 3.
    /// </summary>
    List<int> GetCurrentLevelIndex(List<object> R_quest_Index) {
        List<int> tmpL = new List<int>();
        foreach (var child in R_quest_Index) {

            if (SPPrefs.GetInt("Tutorial", 0) == 0) {
                SPPrefs.DeleteKey("Regular_L_Index" + child.ToString());
            }

            int tmplevelindex = SPPrefs.GetInt("Regular_L_Index" + child.ToString(), 0);
            if (tmplevelindex >= 3)
            {
                tmplevelindex = 3;
            }
            tmpL.Add(tmplevelindex);
        }
        return tmpL;
    }
    /// <summary>
    /// Single-id form of the same read: clear during the tutorial, read, and cap at 3.
    /// </summary>
    public int GetCurrentLevelIndex(int R_quest_Index)
    {
        if (SPPrefs.GetInt("Tutorial", 0) == 0)
        {
            SPPrefs.DeleteKey("Regular_L_Index" + R_quest_Index.ToString());
        }

        int tmplevelindex = SPPrefs.GetInt("Regular_L_Index" + R_quest_Index.ToString(), 0);
        if (tmplevelindex >= 3)
        {
            tmplevelindex = 3;
        }
        return tmplevelindex;
    }
    /// <summary>
    /// Stores the raw value; the cap of 3 applies only when it is read back.
    /// </summary>
    public void SetCurrentLevelindex(int R_quest_Index,int indexerL)
    {
        SPPrefs.SetInt("Regular_L_Index" + R_quest_Index.ToString(), indexerL);
    } 

    void getRegularQuest(int idx)
    {
      
    }

    public void InitRegularQuest () {
        save.index = new int[3];
        save.level_Index = new int[3];
        // Without a saved set a new one is drawn; the arrays above must exist first because
        // RefreshregularQuest writes into them.
        if (!SPPrefs.HasKey("RegularQuest"))
	    {
           
            RefreshregularQuest();
        }
        else
        {
            string _str = SPPrefs.GetString("RegularQuest");
            // Expects nine fields: the id and level position of each of three quests, then three
            // done flags.
            string[] curString = _str.Split("#".ToCharArray());
            save.index[0] = int.Parse(curString[0]);
            save.level_Index[0] = int.Parse(curString[1]);
            save.index[1] = int.Parse(curString[2]);
            save.level_Index[1] = int.Parse(curString[3]);
            save.index[2] = int.Parse(curString[4]);
            save.level_Index[2] = int.Parse(curString[5]);

            int[] isDone = new int[3] { int.Parse(curString[6]), int.Parse(curString[7]), int.Parse(curString[8]) };

            QuestSet tmpQSet = new QuestSet();
            int[] realLevel = new int[3];
            for (int i = 0; i < 3; i++)
            {
                List<object> tmpQLevel;
                tmpQLevel = tmpQSet.GetQuestLevel(save.index[i]);
                // The saved value is a position in the level list; here it is turned back into the
                // actual level.
                realLevel[i] = int.Parse(tmpQLevel[save.level_Index[i]].ToString());
                AData aData;
                aData = tmpQSet.getQuest(save.index[i], realLevel[i]);
                ARegularQuest.Add(aData);
                ARegularQuest[i].quest.setPercentageComplished((double)QuestData.instance.iAllQuests[save.index[i]] / (double)ARegularQuest[i].quest.getGoal());

                // A saved done flag overrides the computed ratio, so a finished quest stays
                // complete.
                if (isDone[i] == 1)
                {
                    ARegularQuest[i].quest.setPercentageComplished(1);
                }

                QuestDataMgr.Instance.AddRegulerQuest(save.index[i]);
            }
        }

	}

    /// <summary>
    /// Assumes exactly the three quests from InitRegularQuest or RefreshregularQuest are loaded.
    /// </summary>
    public void CheckQuestDone()
    {
        int[] tmpData = new int[3];
        for (int i = 0; i < 3; i++)
        {
            // A -1 from GetData, meaning there are no quest objects, is stored as 0.
            tmpData[i] = QuestDataMgr.Instance.GetData(0, ARegularQuest[i].index);
            if (tmpData[i] < 0)
            {
                tmpData[i] = 0;
            }
            QuestData.instance.setValue(ARegularQuest[i].index, tmpData[i]);
            if (!ARegularQuest[i].quest.isQuestDone())
            {
                ARegularQuest[i].quest.setPercentageComplished((double)QuestData.instance.iAllQuests[save.index[i]] / (double)ARegularQuest[i].quest.getGoal());
            }
            else
            {
                ARegularQuest[i].quest.setPercentageComplished(1);
            }

            // Once any quest reaches full completion, the whole save string is rewritten with the
            // current done flags of all three.
            if (ARegularQuest[i].quest.percentageComplished() >= 1)
            {
                ARegularQuest[i].SetActive(false);
                string _curStr = save.index[0] + "#" + save.level_Index[0] +
                                 "#" + save.index[1] + "#" + save.level_Index[1] +
                                 "#" + save.index[2] + "#" + save.level_Index[2] +
                                 "#" + (ARegularQuest[0].quest.percentageComplished() < 1 ? "0" : "1") +
                                 "#" + (ARegularQuest[1].quest.percentageComplished() < 1 ? "0" : "1") +
                                 "#" + (ARegularQuest[2].quest.percentageComplished() < 1 ? "0" : "1");
                SPPrefs.SetString("RegularQuest", _curStr);
            } 
        }
        TaskUIMgr.Instance.UpdateData_Regular(ARegularQuest);
    }

    /// <summary>
    /// Old UI entries are removed before the list is cleared, and the save arrays must already
    /// exist from InitRegularQuest.
    /// </summary>
    public void GetAnotherCuple()
    {
        TaskUIMgr.Instance.RemoveTempRegular();
        ARegularQuest.Clear();
        RefreshregularQuest();
        TaskUIMgr.Instance.AttachRegularQuest(ARegularQuest);
        TaskUIMgr.Instance.RePosNormalQuest();
        StartCoroutine("WaitToRepos");
    }

    IEnumerator WaitToRepos()
    {
        // Yielding a plain value waits one frame, so the layout is redone once more after the new
        // entries have existed for a frame.
        yield return 1;
        TaskUIMgr.Instance.RePosNormalQuest();
    }

    public void UpdateRegularQuest()
    {
    }

    public void SetCurrentData(int[] val)
    {

    }
}
