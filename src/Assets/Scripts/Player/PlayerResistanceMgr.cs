/*
 * Loads per-level resistance values from the Resources text asset "Json/Resistance" on each enable
 * and hands them out one level at a time. The JSON's "Resistance" object is kept as a dictionary
 * keyed by the level number as a string, and GetLevelLevelResistanceData copies one entry's fields
 * into the caller's struct. Instance is set in Awake, but the table only exists once OnEnable has
 * run.
 */
using System.Collections.Generic;
using UnityEngine;

public struct LevelResistanceData
{
    public int AddPhysicalNum;

    public int AddZombieNum;

    public float AddFastForwardTime;

    public float AddhugeStateTime;

    public float AddMagenetTime;

    public float DeathRunTime;

    public int Defence;

    public int Score;

    public int Gold;

    public int PhysicalCost;

    public int PhysicalAdd;
}

public class PlayerResistanceMgr : MonoBehaviour
{
    public static PlayerResistanceMgr Instance;

    /// <summary>
    /// Highest level accepted; larger levels are rejected before the table is consulted.
    /// </summary>
    [SerializeField] int MaxLevel = 33;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        // Must run before any lookup, since _LocalDict is null until it does.
        LoadJon();
        LevelResistanceData data = new LevelResistanceData();
        GetLevelLevelResistanceData(ref data, 0);
        Debug.LogError("data--=" + data.AddPhysicalNum);
    }

    void LoadJon()
    {
        var textAsset = Resources.Load("Json/Resistance") as TextAsset;
        string s = textAsset.ToString();
        var dic = KyleMiniJSON.Json.Deserialize(s) as Dictionary<string, object>;
        _LocalDict = (dic["Resistance"] as Dictionary<string, object>);
    }
    
    private Dictionary<string, object> _LocalDict = null;

    /// <summary>
    /// Returns false and leaves Tdata unchanged when Level exceeds MaxLevel or its key is missing;
    /// negative levels pass the first check and fail the lookup. Level 5 reads key "5". Each value
    /// is converted to a string and parsed, so a missing field throws KeyNotFoundException and a
    /// non-numeric one FormatException.
    /// </summary>
    public bool GetLevelLevelResistanceData(ref LevelResistanceData Tdata, int Level)
    {
        if (Level <= MaxLevel)
        {
            if (_LocalDict.ContainsKey(Level.ToString()))
            {
                var TlData = _LocalDict[Level.ToString()] as Dictionary<string, object>;

                Tdata.AddFastForwardTime = float.Parse(TlData["AddFastForwardTime"].ToString());
                Tdata.AddhugeStateTime = float.Parse(TlData["AddhugeStateTime"].ToString());
                Tdata.AddMagenetTime = float.Parse(TlData["AddMagenetTime"].ToString());
                Tdata.AddPhysicalNum = int.Parse(TlData["AddPhysicalNum"].ToString());
                Tdata.AddZombieNum = int.Parse(TlData["AddZombieNum"].ToString());
                Tdata.DeathRunTime = float.Parse(TlData["DeathRunTime"].ToString());
                Tdata.Defence = int.Parse(TlData["Defence"].ToString());
                Tdata.Gold = int.Parse(TlData["Gold"].ToString());
                Tdata.PhysicalAdd = int.Parse(TlData["PhysicalAdd"].ToString());
                Tdata.PhysicalCost = int.Parse(TlData["PhysicalCost"].ToString());
                Tdata.Score = int.Parse(TlData["Score"].ToString());

                return true;
            }

            PersonalLog.LogError("GetLevelLevelResistanceData||Level Not Exisit!");
            return false;
        }

        PersonalLog.LogError("GetLevelLevelResistanceData||Level Is Wrong!");
        return false;
    }
}
