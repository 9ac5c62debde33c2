/*
 * Picks road cell prefabs for a scene from two pools, normal roads and boss roads, and maps road
 * ids to cells. When a pool has more than one entry, a random pick never repeats the index stored
 * in CellSceneMgr.lastroadIndex, and both pools share that index. InitRoadToDict must run before
 * GetCellObj, since it fills the id lookup.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class RoadObj : MonoBehaviour
{
    public GameObject[] mRoads;
    //存放boss地图Cell
    public GameObject[] mBossRoads;
    //当前地图类型
    public SceneType mScene = SceneType.NONE;
    public List<int> Last4RoadsList = new List<int>();
    public Dictionary<int, GameObject> LocalRoadInfoDict = new Dictionary<int, GameObject>();
	
	public int CntLocal;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    //初始化当前Cell Key-roadId Value-GameObj
    private void InitRoadInfo()
    {
        for (int i = 0; i < mRoads.Length; i++)
        {
            RoadInfo info = mRoads[i].GetComponent<RoadInfo>();
            if (info)
            {
                // Dictionary.Add throws on a repeated Id, so RoadInfo ids must be unique and
                // InitRoadToDict must run only once.
                LocalRoadInfoDict.Add(info.Id, mRoads[i]);
            }
        }
    }
    public void InitRoadToDict(Dictionary<GameObject, int> d_Dict)
    {
        for (int i = 0; i < mRoads.Length; i++)
        {
            // Every road starts registered as INPOOL in the caller's table; a road already in that
            // table makes Add throw.
            d_Dict.Add(mRoads[i].gameObject, (int)CellStatus.INPOOL);
        }
        InitRoadInfo();
    }
    //获取当前地图类型
    public SceneType GetRoadSceneType()
    {
        return mScene;
    }
    //根据Id在LocalRoadInfoDict找到一个GameObj
    public GameObject GetCellObj(int Id)
    {
        Debug.LogError("LocalRoadInfoDict.ContainsKey(Id)==========" + LocalRoadInfoDict.ContainsKey(Id) + "||Id===" + Id + "||"+ LocalRoadInfoDict.Count);
        if (mRoads.Length <= 0)
            return null;
        if (LocalRoadInfoDict.ContainsKey(Id))
        {
            return LocalRoadInfoDict[Id];
        }else
        {
            return null;
        }
    }
    /// <summary>
    /// Boss cells are returned when the AfterTutorial pref is 1, during a boss run, or in BOSS
    /// mode; a normal road is drawn only otherwise.
    /// </summary>
    public GameObject GetRandomCellObj()
    {
        //新手训练完成之后
        if (SPPrefs.GetInt("AfterTutorial", 0) == 1)
        {
            return GetRandomBossCellObj();
        }
        //Boss开始之后，游戏结束之前
        if (CellSceneMgr.BossStart || MainMenu.Instance._CurrentModel == GameMode.BOSS)
        {
            return GetRandomBossCellObj();
        }

        if (mRoads.Length <= 0)
            return null;

        GameObject r = null;
        int rndIndex = 0;
       
        do
        {
            int rndnm = UnityEngine.Random.Range(10, 20);
            // Example: rndnm 12 gives Range(0, 19), so 0 to 18; with 4 roads, 18 % 4 = 2. The loop
            // redraws while the index equals the last one.
            rndIndex = UnityEngine.Random.Range(0, 7 + rndnm) % mRoads.Length;
        } while (mRoads.Length > 1 && rndIndex == CellSceneMgr.lastroadIndex);

        CellSceneMgr.lastroadIndex = rndIndex;
        return mRoads[rndIndex];
    }
    //获取当前Cell的随机GameObj，用于循环利用方式加载Cell
	public GameObject GetRandomBossCellObj()
    {
        Debug.LogError("  TT -------------------mScene ==================="+mScene);
        if (mBossRoads.Length <= 0)
            return null;

        GameObject r = null;
        int rndIndex = 0;
        do
        {
            int rndnm = UnityEngine.Random.Range(10, 20);
            rndIndex = UnityEngine.Random.Range(0, 7 + rndnm) % mBossRoads.Length;
        } while (mBossRoads.Length > 1 && rndIndex == CellSceneMgr.lastroadIndex);

        CellSceneMgr.lastroadIndex = rndIndex;
        return mBossRoads[rndIndex];
    }
    public GameObject GetRandomCaveCellObj(bool isStartCave=false)
    {
        if (mRoads.Length <= 0)
            return null;
        int cavecnt = 0;
        if(isStartCave)
        {
            cavecnt = 0;//起始洞穴
            Debug.LogError("CaveStart==================================");
        }
        else
        {
            cavecnt = 1;//连接洞穴
        }
        // Index 0 is the starting cave and index 1 the connecting one, so a non-start call needs
        // at least two roads.
        return mRoads[cavecnt];
    }
}
