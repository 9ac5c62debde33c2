/*
 * Keeps the ids of the active daily and regular quests, spawns one quest-logic object per id under
 * QuestObj_P and talks to those objects only through SendMessage. AddDaliyQuest and
 * AddRegulerQuest fill the id lists, and GenericQuestBody rebuilds the children from them.
 * ResetQuestData and GetData then find or poll those children. Each child is named after its list
 * and id, and it receives its type, id and list position. GetData uses that position to read
 * progress from the two string-keyed dictionaries. Awake publishes the instance, so code on other
 * objects reaches it through Instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestDataMgr : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static QuestDataMgr Instance;

    /// <summary>
    /// Parent of the spawned quest objects; GenericQuestBody clears and refills it, and every
    /// lookup here searches only its direct children.
    /// </summary>
    public Transform QuestObj_P;
    public List<MonoBehaviour> QuestCheckLogicBody = new List<MonoBehaviour>();
    public List<int> DaliyQuestList = new List<int>();
    public List<int> RegulerQuestList = new List<int>();

    /// <summary>
    /// Progress values keyed by a daily quest's position in DaliyQuestList as a string, e.g. "0"
    /// for the first; GetData throws if the key is absent.
    /// </summary>
    public Dictionary<string, int> Questdata_daily = new Dictionary<string, int>();

    /// <summary>
    /// Same as the daily dictionary, but keyed by position in RegulerQuestList.
    /// </summary>
    public Dictionary<string, int> Questdata_regular = new Dictionary<string, int>();

    /// <summary>
    /// Prototypes indexed by quest id, so every id in the two lists must be a valid index into this
    /// list.
    /// </summary>
    public List<MonoBehaviour> TestQuestLogicBody = new List<MonoBehaviour>();
    /// <summary>
    /// Set to 0 by ResetSingleData; nothing else in this class reads or writes it.
    /// </summary>
    public int SingleRunDis;


    public void ResetSingleData()
    {
        SingleRunDis = 0;
    }

	void Awake () {
        Instance = this;
	}
	void Start () {
	
	}

    public void AddDaliyQuest(int Id)
    {
        // Duplicates are ignored, so each id appears at most once and keeps the position of its
        // first add.
        if (!DaliyQuestList.Contains(Id))
        {
            DaliyQuestList.Add(Id);
        }
    }

    public void AddRegulerQuest(int Id)
    {
        if (!RegulerQuestList.Contains(Id))
        {
            RegulerQuestList.Add(Id);
        }
    }

    public void GenericQuestBody() {
        // Destroy takes effect at the end of the frame, so the old children can still be found by
        // name until then.
        foreach (Transform child in QuestObj_P) {
            Destroy(child.gameObject);
        }

        for (int i = 0; i < DaliyQuestList.Count; i++) {
            // The quest id doubles as the index of its prototype.
            MonoBehaviour dailyQ = Instantiate(TestQuestLogicBody[DaliyQuestList[i]]) as MonoBehaviour;
            dailyQ.enabled = true;
            dailyQ.gameObject.transform.parent = QuestObj_P;
            dailyQ.name = "Day_Quest_" + DaliyQuestList[i].ToString();
            dailyQ.transform.localPosition = Vector3.zero;
            Dictionary<string, int> dict_temp = new Dictionary<string, int>();
            // Type 1 marks daily and 0 regular; LIndex is the position in the list, which GetData
            // later uses as the dictionary key.
            dict_temp.Add("Type", 1);
            dict_temp.Add("Index", DaliyQuestList[i]);
            dict_temp.Add("LIndex", i);
            // A prototype without an AssiginQuest handler is left unassigned and raises no error.
            dailyQ.SendMessage("AssiginQuest", dict_temp, SendMessageOptions.DontRequireReceiver);
        }

        for (int i = 0; i < RegulerQuestList.Count; i++) {
            MonoBehaviour regularQ = Instantiate(TestQuestLogicBody[RegulerQuestList[i]]) as MonoBehaviour;
            regularQ.enabled = true;
            regularQ.gameObject.transform.parent = QuestObj_P;
            regularQ.name = "Regular_Quest_" + RegulerQuestList[i].ToString();
            regularQ.transform.localPosition = Vector3.zero;
            Dictionary<string, int> dict_temp = new Dictionary<string, int>();
            dict_temp.Add("Type", 0);
            dict_temp.Add("Index", RegulerQuestList[i]);
            dict_temp.Add("LIndex", i);
            regularQ.SendMessage("AssiginQuest", dict_temp, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Sends ResetQuestData(1) to the child for each id, trying the daily name first, so an id in
    /// both lists only resets its daily object.
    /// </summary>
    public void ResetQuestData(int[] m_quest) {
        string strD = string.Empty;
        Logger.log("reset quest data");
        for (int i = 0; i < m_quest.Length; i++) {
            // Collects the ids tab-separated for the final log, e.g. {3, 7} gives "3\t7\t".
            strD += m_quest[i] + "\t";
            string QuestIndex = "Day_Quest_" + m_quest[i].ToString();

            Transform ts = QuestObj_P.FindChild(QuestIndex);
            if (ts == null) {
                ts = QuestObj_P.FindChild("Regular_Quest_" + m_quest[i].ToString());
            }
            if (ts != null) {
                Debug.LogError("ts name =" + ts.name);
                ts.gameObject.SendMessage("ResetQuestData", 1, SendMessageOptions.DontRequireReceiver);
            }
        }
        Debug.Log(strD);
    }

    public void WriteDatatoAssignArray(int type, int Id, int data)
    {
    }

    /// <summary>
    /// Returns -1 when there are no quest objects or the type is neither 1 (daily) nor 0 (regular);
    /// otherwise it polls every child and then reads the dictionary at the id's list position.
    /// </summary>
    public int GetData(int _type,int QuestIndex)
    {
        if(QuestObj_P.childCount == 0)
        {
            return -1;
        }
        int data = -1;
        foreach (Transform child in QuestObj_P)
        {
            // No receiver option is given, so Unity reports an error for a child that has no
            // GetQuestData method.
            child.gameObject.SendMessage("GetQuestData");
        }
        // Stays 0 if the id is not in the list, so the first quest's value is returned.
        int CurrentLIndex = 0;
        if (_type == 1)
        {
            for (int i = 0; i < DaliyQuestList.Count; i++)
            {
                if (QuestIndex == DaliyQuestList[i])
                {
                    CurrentLIndex = i;
                    break;
                }
            }
            data =  Questdata_daily[CurrentLIndex.ToString()];
        }
        else if (_type == 0)
        {
            for (int i = 0; i < RegulerQuestList.Count; i++)
            {
                if (QuestIndex == RegulerQuestList[i])
                {
                    CurrentLIndex = i;
                    break;
                }
            }
            data =  Questdata_regular[CurrentLIndex.ToString()];
        }
        else
        {

            Debug.LogError("Get Quest Data Error!");
        }
        return data;
    }

    /// <summary>
    /// Polls every child like GetData does, but always returns seven zeros regardless of their
    /// answers.
    /// </summary>
    public int[] GetDataFromAssignArray()
    {
        foreach (Transform child in QuestObj_P)
        {
            child.gameObject.SendMessage("GetQuestData");
        }
        return new int[] { 0, 0, 0, 0, 0, 0, 0 };
    }
   
}
