/*
 * Loads quest definitions from a JSON resource and turns one definition plus a level into
 * display-ready quest data. loadJsonFile returns the list stored under a named key. InitQuest
 * fills the cc table from the Quests_1 list on the first getQuest or GetQuestLevel call. HasInit
 * is per instance, so each new QuestSet loads the file again.
 */
using UnityEngine;
using System.Collections.Generic;
using IxvatecMiniJSON;

public class QuestSet  {
    private bool HasInit;
    /// <summary>
    /// Slot i holds the i-th entry of the quests list, so quest indices are positions in that JSON
    /// array; capacity is 57.
    /// </summary>
    JsonQuest[] cc = new JsonQuest[57];

    public List<object> loadJsonFile(string url,string name)
    {
        // Resources.Load takes a path under a Resources folder without extension; ToString on a
        // TextAsset yields its text.
        TextAsset imageFIle = Resources.Load(url) as TextAsset;
        string tt = imageFIle.ToString();
        Dictionary<string, object> dict;
        dict = Json.Deserialize(tt) as Dictionary<string, object>;
        List<object> quests;
        quests = dict[name] as List<object>;
        return quests;
    }
    private void InitQuest()
    {
        List<object> quests;
        quests = loadJsonFile("JsonFiles/Quests_1", "quests");
        for(int i=0;i < quests.Count;++i)
        {
            Dictionary<string, object> dict = quests[i] as Dictionary<string, object>;
            cc[i].index = int.Parse(dict["index"].ToString());
            cc[i].sentence = dict["sentence"].ToString();
            cc[i].keyword = dict["keyword"].ToString();
            cc[i].RewardType = dict["Rewardtype"] as List<object>;
            cc[i].RewardNum = dict["RewardNum"] as List<object>;
            cc[i].Level = dict["level"] as List<object>;
        }
        HasInit = true;
    }

    public AData getQuest(int index,int level)
    {
        if(!HasInit)
        {
            InitQuest();
        }
        AData aData;
        string newQuest;
        int n_Lindex=0;
        // Finds where the requested level sits in the quest's level list. The reward type and
        // count are read at that same position, and position 0 is used if the level is absent.
        for (int i = 0; i < cc[index].Level.Count;++i )
        {
            if(level == int.Parse(cc[index].Level[i].ToString()))
            {
                n_Lindex = i;
                break;
            } 
        }
        aData.active = true;
        aData.index = index;
        aData.keyword = cc[index].keyword;
        newQuest = cc[index].sentence;
        // Example: "RUN #num METER#alter(:s)" with level 5 becomes "RUN 5 METERS"; with level 1
        // the plural marker is dropped instead.
        newQuest = newQuest.Replace("#num", "" + level);
        if (level == 1)
        {
            newQuest = newQuest.Replace("#alter(:s)", string.Empty);
        }
        else
        {
            newQuest = newQuest.Replace("#alter(:s)", "s");
        }
        newQuest = newQuest.ToUpper();
        aData.quest = new AQuestType(level, newQuest, int.Parse(cc[index].RewardType[n_Lindex].ToString()), int.Parse(cc[index].RewardNum[n_Lindex].ToString()));
        return aData;      
    }

    public List<object> GetQuestLevel(int Index)
    {
        if (!HasInit)
        {
            InitQuest();
        }
        return cc[Index].Level;
    }
}
