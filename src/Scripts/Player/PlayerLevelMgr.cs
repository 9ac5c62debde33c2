/*
 * Loads a per-character level table from the JSON text asset "Json/CharacterInfo" at Start and
 * answers level queries against it. GetCurrentPlayerLevel reads the saved level for the current
 * character. GetLevelData copies that character's stats for a given level into a LevelData the
 * caller owns. Instance is set in Awake, but the table exists only after Start, so GetLevelData
 * must not run before then.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerLevelMgr : MonoBehaviour
{
    [SerializeField]
    const int MaxLevel = 10;
	public static int PlayerLevel = 1;
	public static PlayerLevelMgr Instance;
    Dictionary<string, object> CharacterDict;

    public LevelData Currentdata = new LevelData();
    
    void Awake()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
		LoadJson();
	}

    public int GetCurrentPlayerLevel()
    {
        Characters ctera = PlayerManager.Instance.CurrentPlayer;
        // The key is built from the enum name, so Characters.Police gives "PlayerPoliceLevel". The
        // result, with 1 as the default argument, is also cached in the static PlayerLevel.
        string LevelName = "Player"+ctera.ToString()+"Level";
		PlayerLevel = SPPrefs.GetInt (LevelName,1);
		return PlayerLevel;
    }

    // Update is called once per frame
	void Update () {
        
	}

    void OnEnable()
    {
    }

    void LoadJson()
    {
        TextAsset ta = (TextAsset)Resources.Load("Json/CharacterInfo");
        string jsonstr = ta.ToString();
        Dictionary<string, object> campaignMap = KyleMiniJSON.Json.Deserialize(jsonstr) as Dictionary<string, object>;
        // Only the "Characters" object is kept. Its keys are character names, and each one is read
        // as holding "LevelN" objects and an "UnLockCost" object.
        CharacterDict = campaignMap["Characters"] as Dictionary<string, object>;

    }

    /// <summary>
    /// 给出角色类型和等级获取角色当前的升级数据
    /// </summary>
    /// <param name="CId"></param>
    /// <returns></returns>
    public bool GetLevelData(ref LevelData Tdata, int Level, Characters CId)
    {
        // Levels above MaxLevel (10) are rejected before any lookup.
        if (Level > MaxLevel)
        {
            PersonalLog.LogError("GetLevelData||Level Is Wrong!");
            return false;
        }

        CharacterInf cInfo = new CharacterInf();
        if (PlayerManager.Instance.GetPlayerInfo(ref cInfo, CId))
        {
            string Pstr = cInfo.Name;
            Debug.LogError("Pstr=" + Pstr);
            if (CharacterDict.ContainsKey(Pstr))
            {
                // Level 3 reads the "Level3" object. That key and TiNeng, MaxInfect and ScoreAdd
                // are all indexed directly, so the JSON must contain them for every level
                // requested.
                string nextLvstr = "Level" + Level.ToString();

                Dictionary<string, object> LevelInfo = CharacterDict[Pstr] as Dictionary<string, object>;

                Dictionary<string, object> cLvinfo = LevelInfo[nextLvstr] as Dictionary<string, object>;

                Tdata.TiNeng = int.Parse(cLvinfo["TiNeng"].ToString());
                Tdata.MaxInfect = int.Parse(cLvinfo["MaxInfect"].ToString());
                Tdata.ScoreAdd = float.Parse(cLvinfo["ScoreAdd"].ToString());

                //Level UpgradeCost
                Dictionary<string, object> nlvCostInfo = LevelInfo["UnLockCost"] as Dictionary<string, object>;

                return true;
            }
            else
            {
                PersonalLog.LogError("GetLevelData||Level Not Exisit!");
                return false;
            }

        }

        PersonalLog.LogError("PlayerLevelMgr||GetLevelData||can not find Player||ID = " + CId);
        return false;


    }

}
