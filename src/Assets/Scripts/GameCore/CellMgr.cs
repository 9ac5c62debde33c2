/*
 * Builds an endless road out of pooled road-piece GameObjects and feeds the player the waypoints
 * along it. Awake maps each scene type to its RoadObj, and InitCells pre-fills one pool per scene:
 * clone name to a queue of inactive instances. createStartRoad places a start piece. Each
 * GenerateCellMsg or GenerateCgCell request then retires the oldest route piece and attaches a new
 * one at the end marker of the head piece (m_cellHead), using the branch the player chose at a
 * junction. Every attached piece appends its waypoints to m_queueWaypoints, which GetNextWaypoint
 * drains, switching to the junction's own left or right queue once a branch is chosen. Retired
 * pieces wait one step in HideRoadQueue before recycleCell deactivates and re-pools them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

//负责处理自动生成路段的类
public class CellMgr : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component has awoken; if several instances
    /// exist, the last one to wake wins.
    /// </summary>
    public static CellMgr Instance;
    //当前场景难度等级
    public static int DiffCultLevel = 1;

    public Transform StartPt;

    /// <summary>
    /// Start prefab that GetCell clones when the current scene is RESIDENTIAL. GetCell's START
    /// branch picks the prefab from the scene, so a prefab passed to it is used only for its name.
    /// </summary>
    [SerializeField] public GameObject StartRoad;
    /// <summary>
    /// The live start piece. Each START request to GetCell replaces it with a new instance, and
    /// recycleCell hides this object when a START cell is retired.
    /// </summary>
    public GameObject StartCell;
    private StartRoadInFo _mStartInfo;

    //路段对象池
    private Hashtable hashtableReusableCells;

    //不同关卡随机路段池预制体
    public RoadObj[] mRoadObjs;

    //不同关卡路段数据对象池
    private Dictionary<int, GameObject> mRoadObjDict = new Dictionary<int, GameObject>();

    /// <summary>
    /// One pool per scene. The key is the instance name (prefab name plus "(Clone)"), and the value
    /// is a queue of inactive instances. initialOneSceneCells fills the pools, GetCell takes from
    /// them and recycleCell returns to them.
    /// </summary>
    private Dictionary<string, Queue> mForestDict = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> mResidentialDict = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> mMountDict = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> mCaveDict = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> mTutorialDict = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> mIcelandDic = new Dictionary<string, Queue>();
    //路口时玩家的选择类型
    public ChildRoadType CurrentChooseType = ChildRoadType.NONE;
    /// <summary>
    /// The branch the player picked at the current junction. ChooseLeftPath and ChooseRightPath set
    /// it only while PlayerCanChoose is true; ForceLeft and ForceRight set it always.
    /// GetNextWaypoint reads it and resets it, together with CurrentChooseType, to NONE.
    /// UpdateCells reads CurrentChooseType to decide which exit of a junction head the next piece
    /// attaches to.
    /// </summary>
    public ChildRoadType PlayerchoseType = ChildRoadType.NONE;

    //当前路口类型
    private CellData m_cellHead;

    //主路Queue
    private Queue<CellData> m_queueMainRouteCells = new Queue<CellData>();

    //玩家走的走方向
    private Queue<Transform> m_queueWaypoints = new Queue<Transform>();

    //待回收的隐藏路段
    private Queue<CellData> HideRoadQueue = new Queue<CellData>();

    //是否生成路段
    private bool mGenerateCell;

    //拐弯角度
    public static float CurveDegree;

    /// <summary>
    /// Start prefabs by scene: FOREST and Tutorial use StartchinaRoad, MOUNT uses StartDesertRoad
    /// and Iceland uses StartIcelandRoad. For a scene with no case, GetCell returns the previous
    /// StartCell unchanged.
    /// </summary>
    public GameObject StartchinaRoad;
    public GameObject StartDesertRoad;
    public GameObject StartIcelandRoad;

    /// <summary>
    /// While true, GetNextWaypoint keeps handing out main-route points still queued before the
    /// junction even after a branch is chosen. It is set false once the main queue is empty and the
    /// branch points begin.
    /// </summary>
    [HideInInspector]
    public bool remaindWaypt = true;

    /// <summary>
    /// TileMarker of the junction being crossed, assigned by other code. GetNextWaypoint dequeues
    /// its left or right branch points. The RIGHT path reads it without a null check, so it must be
    /// set before a right turn is taken.
    /// </summary>
    public TileMarker CurrentTurnTilemarker;

    /// <summary>
    /// Gate for ChooseLeftPath and ChooseRightPath. GetNextWaypoint clears it when it starts
    /// returning branch points, which locks the choice in; ResetCellMgr also clears it.
    /// </summary>
    [HideInInspector]
    public bool PlayerCanChoose;

    /// <summary>
    /// Collects every piece GenerateTutorialCell builds, so RecycleAllTutorialCell can dispose of
    /// all of them after a tutorial game over.
    /// </summary>
    [SerializeField]
    private Queue<CellData> TutorialRoadQueue = new Queue<CellData>();

    private static int times = 0;
    static int timeAAA = 0;
    private void Awake()
    {
        Instance = this;
        // Runs here so mRoadObjDict is filled before any Init*Roads call or get*Cell lookup reads
        // it.
        InitRoadObj();
    }
    //初始化不同场景的路段池
    private void initialOneSceneCells(Dictionary<GameObject, int> originalDictionary, Dictionary<string, Queue> targetDictionary)
    {
        // For each prefab and count pair, makes that many inactive instances under this transform
        // and stores them in one queue. The queue's key is the last instance's name, which matches
        // the key GetCell builds from the prefab name plus "(Clone)".
        foreach (var item in originalDictionary)
        {
            var GameObj = item.Key;
            if (GameObj == null)
            {
                continue;
            }
            var tempInt = item.Value;

            // Skipping a count of 0 or less also keeps tempGo from still being null when its name
            // is read for the key.
            if (tempInt <= 0)
            {
                continue;
            }


            Queue tempQ = new Queue();


            GameObject tempGo = null;

            for (int i = 0; i < tempInt; i++)
            {
                tempGo = (GameObject)Instantiate(GameObj, Vector3.zero, Quaternion.identity);
                tempGo.transform.parent = transform;
                // Pooled instances stay hidden until GetCell activates one.
                tempGo.SetActive(false);

                tempQ.Enqueue(tempGo);
            }
            // Dictionary.Add throws if two prefabs yield the same instance name. The Init*Roads
            // methods return early when their pool already has entries, so a repeated call never
            // re-adds keys.
            targetDictionary.Add(tempGo.name, tempQ);
        }
    }

    public void CreateTutorialStartRoad()
    {
        // Unlike CreateStartRoad, this neither clears the route and waypoint queues nor resets the
        // piece's transform, and it builds no follow-on piece; createStartRoad adds the first
        // tutorial piece right after.
        CellData newCellNode = new CellData(CellType.Normal, SceneType.START);
        // A START request ignores the pools and clones the start prefab for the current scene, so
        // StartchinaRoad here supplies only the name.
        newCellNode.mCellObj = GetCell(StartchinaRoad, SceneType.START);
        newCellNode.mCellObj.SetActive(true);
        newCellNode.mCellObj.transform.parent = this.gameObject.transform;
        m_cellHead = newCellNode;
        m_queueMainRouteCells.Enqueue(newCellNode);
        StartCell = newCellNode.mCellObj;
        LoadWaypoints(newCellNode.mCellObj);
    }

    //创建教程用的路段
    public void CreateTutorialRoad(TutorialRoadsType type)
    {
        // Thin wrapper: a tutorial piece is built from the head's first end marker and tagged with
        // the given type.
        GenerateTutorialCell(type);
    }

    //创建游戏默认初始路段
    private void CreateStartRoad()
    {
        CellData newCellNode = new CellData(CellType.Normal, SceneType.START);
        newCellNode.mCellObj = GetCell(StartRoad, SceneType.START);
        newCellNode.mCellObj.SetActive(true);
        newCellNode.mCellObj.transform.parent = this.gameObject.transform;
        // The start piece sits at this manager's local origin with no rotation, and every later
        // piece is chained off end markers from here, so this anchors the whole road.
        newCellNode.mCellObj.transform.localPosition = Vector3.zero;
        newCellNode.mCellObj.transform.localEulerAngles = Vector3.zero;

        m_cellHead = newCellNode;
        // Cleared so the head and the first waypoints come only from the new start piece. Pieces
        // listed here before are not recycled by this step; ResetCellMgr does that.
        m_queueMainRouteCells.Clear();
        m_queueWaypoints.Clear();

        m_queueMainRouteCells.Enqueue(newCellNode);
        StartCell = newCellNode.mCellObj;
        LoadWaypoints(newCellNode.mCellObj);


        // In CG mode the first piece is chosen by ID with NeedRecycle true, so the start piece
        // moves straight to HideRoadQueue and stays visible until the next retirement. Otherwise a
        // random piece is added with hiding off, which keeps the start piece in the route queue.
        // That second branch is reached only when the stored "Tutorial" value is nonzero, so
        // UpdateCells does not return early.
        if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {
            int num = ReadNpcInfo.Instance.GetCgRoadID();
            GenerateCgCell(num, true);
            Debug.LogError("1th Road  ==============" + num);
        }
        else
        {
            GenerateCellMsg(false);
        }
    }

    //获取路段对象池数据
    private GameObject GetCell(GameObject cell, SceneType mScene = SceneType.NONE)
    {
        // NONE means "use CellSceneMgr's current scene".
        if (mScene == SceneType.NONE)
        {
            mScene = CellSceneMgr.Instance.mCurrentScene;
        }

        string str = cell.name + "(Clone)";

        Queue mQueue = null;
        // Each scene looks only in its own pool. If the key is absent there, mQueue stays null and
        // a new instance is made below.
        switch (mScene)
        {
            case SceneType.FOREST:
                if (mForestDict.ContainsKey(str))
                {
                    mQueue = mForestDict[str];
                }
                break;
            case SceneType.CAVE:
                if (mCaveDict.ContainsKey(str))
                {
                    mQueue = mCaveDict[str];
                }
                break;
            case SceneType.MOUNT:
                if (mMountDict.ContainsKey(str))
                {
                    mQueue = mMountDict[str];
                }
                break;
            case SceneType.RESIDENTIAL:
                if (mResidentialDict.ContainsKey(str))
                {
                    mQueue = mResidentialDict[str];
                }
                break;
            case SceneType.Iceland:
                if (mIcelandDic.ContainsKey(str))
                {
                    mQueue = mIcelandDic[str];
                }
                break;
            case SceneType.Tutorial:
                if (mTutorialDict.ContainsKey(str))
                {
                    mQueue = mTutorialDict[str];
                }
                break;
            // START skips pooling: every call instantiates the scene's start prefab afresh, stores
            // it in StartCell and returns it without activating it; callers call SetActive(true)
            // themselves.
            case SceneType.START:
                //当为起始路段时创建与场景对应的默认起始路段
                switch (CellSceneMgr.Instance.mCurrentScene)
                {
                    case SceneType.RESIDENTIAL:
                        StartCell = Instantiate(StartRoad, Vector3.zero, Quaternion.identity) as GameObject;
                        break;
                    case SceneType.FOREST:
                        StartCell = Instantiate(StartchinaRoad, Vector3.zero, Quaternion.identity) as GameObject;
                        break;
                    case SceneType.MOUNT:
                        StartCell = Instantiate(StartDesertRoad, Vector3.zero, Quaternion.identity) as GameObject;
                        break;
                    case SceneType.Iceland:
                        StartCell = Instantiate(StartIcelandRoad, Vector3.zero, Quaternion.identity) as GameObject;
                        break;
                    case SceneType.Tutorial:
                        StartCell = Instantiate(StartchinaRoad, Vector3.zero, Quaternion.identity) as GameObject;
                        break;
                }

                return StartCell;
        }
        Debug.LogError("Key =======" + str + "||Scene ==="+mScene);
        GameObject item = null;
        // An empty or missing pool never fails the request; a new instance is made instead.
        // recycleCell later enqueues such instances whenever their name matches a pool key, so
        // pools can grow past their initial size.
        if (mQueue != null && mQueue.Count > 0)
        {
            item = ((GameObject)mQueue.Dequeue());
            Transform mTr = item.transform;
            // A reused piece keeps its pose from its last use, so it is reset to the origin with
            // identity rotation. The Create*Cell methods add a yaw offset to the current euler
            // angles and place the piece by its startMarker's world position, and both steps
            // assume the piece starts from this neutral pose.
            mTr.rotation = Quaternion.identity;
            mTr.position = Vector3.zero;
        }
        else
        {
            item = (GameObject)Instantiate(cell, Vector3.zero, Quaternion.identity);
        }
        item.gameObject.SetActive(true);
        return item;
    }

    public void InitRoadObj()
    {
        // Scene type, as an int, to the RoadObj's GameObject. When two entries share a scene type,
        // the first wins and later ones are ignored.
        mRoadObjDict.Clear();
        int len = mRoadObjs.Length;
        for (int i = 0; i < len; i++)
        {
            int myInt = (int)mRoadObjs[i].GetComponent<RoadObj>().GetRoadSceneType();
            if (!mRoadObjDict.ContainsKey(myInt))
            {
                mRoadObjDict.Add(myInt, mRoadObjs[i].gameObject);
            }
        }
    }

    public StartRoadInFo GetStartInfo()
    {
        return _mStartInfo;
    }

    public void InitTutorialRoads()
    {
        // A pool that already has entries counts as built. Returning keeps repeat InitCells calls
        // from duplicating instances or re-adding keys.
        if (mTutorialDict.Count > 0)
        {
            return;
        }

        Dictionary<GameObject, int> TutorialPool = new Dictionary<GameObject, int>();
        int TutorialID = (int)SceneType.Tutorial;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(TutorialID))
        {
            mRoadObj = mRoadObjDict[TutorialID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                // RoadObj fills the prefab-to-count map that initialOneSceneCells consumes.
                mRoadObj.InitRoadToDict(TutorialPool);
            }
        }

        // If no RoadObj is registered for the scene, an empty map is passed and the pool stays
        // empty. GetCell then instantiates on every request, and this guard lets a later call try
        // again.
        initialOneSceneCells(TutorialPool, mTutorialDict);
    }

    /// <summary>
    /// Same steps as InitTutorialRoads, for the FOREST pool.
    /// </summary>
    public void InitForestRoads()
    {
        if (mForestDict.Count > 0)
        {
            return;
        }

        Dictionary<GameObject, int> forestPool = new Dictionary<GameObject, int>();
        int ForestID = (int)SceneType.FOREST;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ForestID))
        {
            mRoadObj = mRoadObjDict[ForestID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                mRoadObj.InitRoadToDict(forestPool);
            }
        }


        initialOneSceneCells(forestPool, mForestDict);
    }

    /// <summary>
    /// Same steps as InitTutorialRoads, for the RESIDENTIAL pool.
    /// </summary>
    public void InitResidentialRoads()
    {
        if (mResidentialDict.Count > 0)
        {
            return;
        }

        Dictionary<GameObject, int> residentialPool = new Dictionary<GameObject, int>();
        int ResidentialRoadID = (int)SceneType.RESIDENTIAL;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ResidentialRoadID))
        {
            mRoadObj = mRoadObjDict[ResidentialRoadID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                mRoadObj.InitRoadToDict(residentialPool);
            }
        }
        initialOneSceneCells(residentialPool, mResidentialDict);
    }

    /// <summary>
    /// Same steps as InitTutorialRoads, for the MOUNT pool.
    /// </summary>
    public void InitMountRoads()
    {
        if (mMountDict.Count > 0)
        {
            return;
        }

        Dictionary<GameObject, int> mMountPool = new Dictionary<GameObject, int>();
        int mMountID = (int)SceneType.MOUNT;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(mMountID))
        {
            mRoadObj = mRoadObjDict[mMountID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                mRoadObj.InitRoadToDict(mMountPool);
            }
        }
        initialOneSceneCells(mMountPool, mMountDict);
    }

    /// <summary>
    /// Same steps as InitTutorialRoads, for the CAVE pool.
    /// </summary>
    public void InitCaveRoads()
    {
        if (mCaveDict.Count > 0)
        {
            return;
        }

        Dictionary<GameObject, int> caveRoadPool = new Dictionary<GameObject, int>();
        int caveRoadID = (int)SceneType.CAVE;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(caveRoadID))
        {
            mRoadObj = mRoadObjDict[caveRoadID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                mRoadObj.InitRoadToDict(caveRoadPool);
            }
        }
        initialOneSceneCells(caveRoadPool, mCaveDict);
    }

    /// <summary>
    /// Same steps as InitTutorialRoads, for the Iceland pool.
    /// </summary>
    public void InitIcelandRoads()
    {
        if (mIcelandDic.Count > 0)
        {
            return;
        }

        Dictionary<GameObject, int> mIcelandPool = new Dictionary<GameObject, int>();
        int mIcelandID = (int)SceneType.Iceland;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(mIcelandID))
        {
            mRoadObj = mRoadObjDict[mIcelandID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                mRoadObj.InitRoadToDict(mIcelandPool);
            }
        }
        initialOneSceneCells(mIcelandPool, mIcelandDic);
    }

    //创建直线形路段
    private CellData CreateRegularCell(GameObject CellObj, Transform prevCellEnd, SceneType mScene)
    {
        // The scene type stored here decides which pool recycleCell returns the piece to.
        CellData newCellNode = new CellData(CellType.Normal, mScene);
        GameObject goTile = CellObj;
        // Returning null makes the generate methods log "GenerateCell failed!" and leave
        // m_cellHead unchanged, so the next request builds from the same end marker.
        if (goTile == null)
        {
            PersonalLog.LogError("cellModel is null");
            return null;
        }
        if (prevCellEnd == null)
        {
            PersonalLog.LogError("prevCellEnd is null");
            return null;
        }
        newCellNode.mCellObj = CellObj;
        //创建路段标记点
        //得到当前路段TileMarker的Component
        var newCellTileMarker = newCellNode.mCellObj.GetComponent<TileMarker>();
        //修改路段的角度，让路段适合地面
        float angle = prevCellEnd.rotation.eulerAngles.y - newCellTileMarker.startMarker.eulerAngles.y;

        // Example: the previous end faces yaw 90 and this piece's startMarker faces yaw 0 at
        // identity, so angle is 90 and the piece turns from 0 to 90 to line up with the road
        // behind it.
        Vector3 ang = goTile.transform.eulerAngles;
        ang.y += angle;

        goTile.transform.eulerAngles = ang;
        //设置路段的LocalPositin
        Vector3 newLocalOffset = prevCellEnd.position - newCellTileMarker.startMarker.position;
        // Moves the rotated piece so its startMarker lands on prevCellEnd. Example: prevCellEnd at
        // (0,0,20) and startMarker at (0,0,-5) give an offset, and a piece position, of (0,0,25),
        // which puts the marker at 20. This holds only because GetCell left the piece at the
        // origin.
        goTile.transform.position = Vector3.zero + newLocalOffset;

        // Setting Transform.parent keeps the world pose, so the placement above is preserved.
        goTile.transform.parent = this.gameObject.transform;

        // Calls any ResetObj handler on the piece's components; DontRequireReceiver avoids an
        // error when there is none. Only this builder sends it; createLCell and CreateTCell do
        // not.
        goTile.SendMessage("ResetObj", SendMessageOptions.DontRequireReceiver);

        return newCellNode;
    }

    //获取场景路段对象池起始索引，将Getcell方法改为
    //判断场景，然后进入不同的形路段池中查找相应的字典的Queue，
    //万一改场景所有的预存Gameobject均已被使用，此操作可以防止报错，
    //造成无法生成路段，路段就会卡在屏幕之中
    private GameObject getCellData(int Id)
    {
        GameObject cellModel = null;

        int times = 0;
        // A pending cave transition takes priority. The flag is cleared and a cave entry piece is
        // taken from the CAVE pool, whatever Id was asked for.
        if (CellSceneMgr.CaveStartOrEnd)//普通路段转入洞穴路段
        {
            CellSceneMgr.CaveStartOrEnd = false;
            cellModel = getRandomCaveCell(true);
            if (cellModel)//预防洞穴路段池异常，可以注释看看区别
            {
                cellModel = GetCell(cellModel, SceneType.CAVE);
            }
            else
            {
                PersonalLog.LogError("Get Transion Cell Error!");
                return null;
            }
            return cellModel;
        }

        // Retries until a piece is found, capped at 1000 passes. A scene that yields nothing
        // (Tutorial has no lookup here) ends at the cap and returns null.
        while (cellModel == null)
        {
            switch (CellSceneMgr.Instance.mCurrentScene)
            {
                case SceneType.FOREST:
                    cellModel = getForestCell(Id);
                    break;
                case SceneType.RESIDENTIAL:
                    cellModel = getCityCell(Id);
                    break;
                case SceneType.MOUNT:
                    cellModel = getMountCell(Id);
                    break;
                case SceneType.CAVE:
                    // Cave pieces are always random; Id is not used for them.
                    cellModel = getRandomCaveCell();
                    break;
                case SceneType.Iceland:
                    cellModel = getIcelandCell(Id);
                    break;
                case SceneType.Tutorial:
                    break;
            }

            if (cellModel)
            {
                // Swaps the prefab from RoadObj for a pooled or new instance from the current
                // scene's pool.
                cellModel = GetCell(cellModel, SceneType.NONE);
            }
            times++;
            if(times>1000)
            {
                Debug.LogError("dead Cycle");
                break;
            }
        }
        Debug.LogError("CellSceneMgr.Instance.mCurrentScene ===="+CellSceneMgr.Instance.mCurrentScene);
        return cellModel;
    }

    //获取场景路段对象池起始索引，将Getcell方法改为
    //判断场景，然后进入不同的形路段池中查找相应的字典的Queue，
    //万一改场景所有的预存Gameobject均已被使用，此操作可以防止报错，
    //造成无法生成路段，路段就会卡在屏幕之中
    private GameObject getRandomCellData()
    {
        GameObject cellModel = null;

        int times = 0;
        if (CellSceneMgr.CaveStartOrEnd) //普通路段转入洞穴路段
        {
            CellSceneMgr.CaveStartOrEnd = false;
            cellModel = getRandomCaveCell(true);
            if (cellModel) //预防洞穴路段池异常，可以注释看看区别
            {
                cellModel = GetCell(cellModel, SceneType.CAVE);
            }
            else
            {
                PersonalLog.LogError("Get Transion Cell Error!");
                return null;
            }

            return cellModel;
        }

        // Same flow as getCellData, but every scene, Tutorial included, draws a random prefab from
        // its RoadObj.
        while (cellModel == null)
        {
            switch (CellSceneMgr.Instance.mCurrentScene)
            {
                case SceneType.FOREST:
                    cellModel = getRandomForestCell();
                    break;
                case SceneType.RESIDENTIAL:
                    cellModel = getRandomResidentialCell();
                    break;
                case SceneType.MOUNT:
                    cellModel = getRandomMountCell();
                    break;
                case SceneType.CAVE:
                    cellModel = getRandomCaveCell();
                    break;
                case SceneType.Iceland:
                    cellModel = getRandomIcelandCell();
                    break;
                case SceneType.Tutorial:
                    cellModel = GetRandomTutorialCell();
                    break;
            }
            Debug.LogError("TT Again =-=============="+CellSceneMgr.Instance.mCurrentScene+ "||" +(cellModel ? cellModel.name : "null"));
            if (cellModel)
            {
                cellModel = GetCell(cellModel, SceneType.NONE);
            }
            times++;
            if (times > 1000)
            {
                Debug.LogError("dead Cycle");
                break;
            }
        }
        return cellModel;
    }

    //获取冰岛场景的路段
    private GameObject getIcelandCell(int Id)
    {
        Debug.LogError("Get Ice Land Road ============================" + Id);
        // Asks the RoadObj registered for Iceland for the prefab with this Id. A missing
        // registration or component returns null, which getCellData retries.
        int ForestID = (int)SceneType.Iceland;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ForestID))
        {
            mRoadObj = mRoadObjDict[ForestID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetCellObj(Id);
            }
            PersonalLog.LogError(
                "getRandomIcelandCell||GetComponent<RoadObj> failed!");
        }
        return null;
    }

    //获取山地场景的路段
    private GameObject getMountCell(int Id)
    {
        // Same lookup as getIcelandCell, against the MOUNT RoadObj.
        int ForestID = (int)SceneType.MOUNT;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ForestID))
        {
            mRoadObj = mRoadObjDict[ForestID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetCellObj(Id);
            }
            PersonalLog.LogError(
                "getRandomResidentialCell||GetComponent<RoadObj> failed!");
        }
        return null;

    }

    //获取城市场景的路段
    private GameObject getCityCell(int Id)
    {
        // Same lookup as getIcelandCell, against the RESIDENTIAL RoadObj.
        int ForestID = (int)SceneType.RESIDENTIAL;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ForestID))
        {
            mRoadObj = mRoadObjDict[ForestID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetCellObj(Id);
            }
            PersonalLog.LogError(
                "getRandomResidentialCell||GetComponent<RoadObj> failed!");
        }
        return null;

    }
    private GameObject getForestCell(int Id)
    {
        // Same lookup as getIcelandCell, against the FOREST RoadObj.
        int ForestID = (int)SceneType.FOREST;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ForestID))
        {
            mRoadObj = mRoadObjDict[ForestID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetCellObj(Id);
            }
            PersonalLog.LogError("getRandomForestCell||GetComponent<RoadObj> failed!");
        }
        return null;
    }

    private GameObject getRandomForestCell()
    {
        // Random prefab from the FOREST RoadObj, or null when none is registered.
        int ForestID = (int)SceneType.FOREST;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ForestID))
        {
            mRoadObj = mRoadObjDict[ForestID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetRandomCellObj();
            }
            PersonalLog.LogError("getRandomForestCell||GetComponent<RoadObj> failed!");
        }
        return null;
    }

    private GameObject getRandomResidentialCell()
    {

        int ResidentialRoadID = (int)SceneType.RESIDENTIAL;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ResidentialRoadID))
        {
            mRoadObj = mRoadObjDict[ResidentialRoadID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetRandomCellObj();
            }
            PersonalLog.LogError(
                "getRandomResidentialCell||GetComponent<RoadObj> failed!");
        }
        return null;

    }

    private GameObject getRandomMountCell()
    {
        int mMountID = (int)SceneType.MOUNT;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(mMountID))
        {
            mRoadObj = mRoadObjDict[mMountID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetRandomCellObj();
            }
            PersonalLog.LogError(
                "getRandomResidentialCell||GetComponent<RoadObj> failed!");
        }
        return null;

    }

    /// <summary>
    /// isStartCave is true only on the transition path of getCellData and getRandomCellData, where
    /// the RoadObj is asked for a cave entry piece.
    /// </summary>
    private GameObject getRandomCaveCell(bool isStartCave = false)
    {
        int caveRoadID = (int)SceneType.CAVE;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(caveRoadID))
        {
            mRoadObj = mRoadObjDict[caveRoadID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetRandomCaveCellObj(isStartCave);
            }
            PersonalLog.LogError(
                "getRandomResidentialCell||GetComponent<RoadObj> failed!");
        }
        return null;
    }

    private GameObject GetRandomTutorialCell()
    {
        int TutorialRoad = (int)SceneType.Tutorial;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(TutorialRoad))
        {
            mRoadObj = mRoadObjDict[TutorialRoad].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetRandomCellObj();
            }
            PersonalLog.LogError(
                "getRandomTutorialCell||GetComponent<RoadObj> failed!");
        }
        return null;

    }

    private GameObject getRandomIcelandCell()
    {
        int ResidentialRoadID = (int)SceneType.Iceland;

        RoadObj mRoadObj = null;
        if (mRoadObjDict.ContainsKey(ResidentialRoadID))
        {
            mRoadObj = mRoadObjDict[ResidentialRoadID].GetComponent<RoadObj>();
            if (mRoadObj)
            {
                return mRoadObj.GetRandomCellObj();
            }
            PersonalLog.LogError(
                "getRandomIcelandCell||GetComponent<RoadObj> failed!");
        }
        return null;
    }

    //回收教程路段
    public void RecycleTutorialCell()
    {
        //删除玩家进入的路段前面的那个路段，也就是现在不需要的路段
        CellData headNode = m_queueMainRouteCells.Peek();
        Debug.LogError("recycle Tutorial Start-------------------------");
        // Pieces retired last time are pooled first, then the oldest route piece becomes the new
        // hidden one. The one-step delay keeps the piece just left on screen until the next
        // retirement. Callers must ensure the route queue is not empty, since Queue.Peek and
        // Dequeue throw InvalidOperationException on an empty queue.
        if (HideRoadQueue.Count > 0)
        {
            foreach (var T in HideRoadQueue)
            {
                recycleCell(T);
            }
            HideRoadQueue.Clear();
        }
        CellData node = m_queueMainRouteCells.Dequeue();
        HideRoadQueue.Enqueue(node);
    }

    //用于教程中GamOver之后，回收本次教程创建的所有路段
    public void RecycleAllTutorialCell()
    {
        // recycleCell destroys Tutorial pieces instead of pooling them.
        foreach (var T in TutorialRoadQueue)
        {
            recycleCell(T);
        }
    }

    //生成教程路段
    public void GenerateTutorialCell(TutorialRoadsType type)
    {
        //获取路段
        GameObject mNextcellObj = getRandomCellData();
        // Needs a head piece, so a start road must exist first. Tutorial pieces are always built
        // as straight pieces from endMarker1, whatever their name, and tagged Tutorial.
        GameObject mGoTile = m_cellHead.mCellObj;
        TileMarker tileMarker = mGoTile.GetComponent<TileMarker>(); //当前路段的标记点

        CellData mCellData = null;
        //创建路段，传入路段模型，当前路段的endMarker（不分分叉还是直线行，endMarker是第一个标记点）
        Transform prevCellEnd = null;
        prevCellEnd = tileMarker.endMarker1.transform;

        mCellData = CreateRegularCell(mNextcellObj, prevCellEnd, SceneType.Tutorial);

        //创建失败 跳过下面的路段装配操作
        if (mCellData != null)
        {
            //加载路段上的方向标记点，并队列化
            LoadWaypoints(mCellData.mCellObj);
            //将当前路段加入主路线队列入自动检测路段决定是否回收的比较使用
            m_queueMainRouteCells.Enqueue(mCellData);
            //当前路段替换为当前生成的路段
            m_cellHead = mCellData;
            Debug.LogError("Name ==================" + mCellData.mCellObj.name);
            // Every piece the tutorial RoadObj supplies must carry a TutorialRoad component, which
            // receives the requested type.
            mCellData.mCellObj.GetComponent<TutorialRoad>().SetTutorialObj(type);
            TutorialRoadQueue.Enqueue(mCellData);
        }
        else
        {
            PersonalLog.LogError("GenerateCell failed!");
        }
    }

    public void GenerateCgCell(int CellId, ChildRoadType type = ChildRoadType.NONE)
    {
        Debug.LogError("cell Id ======================" + CellId);
        //获取路段
        GameObject mNextcellObj = getCellData(CellId);
        GameObject mGoTile = m_cellHead.mCellObj;
        TileMarker tileMarker = mGoTile.GetComponent<TileMarker>(); //当前路段的标记点

        CellData mCellData = null;
        Transform prevCellEnd = null;
        // LEFT and NONE both attach to endMarker1 and RIGHT to endMarker2, so after a junction the
        // road continues from the exit the player took.
        switch (type)
        {
            case ChildRoadType.LEFT:
                prevCellEnd = tileMarker.endMarker1.transform;
                break;
            case ChildRoadType.RIGHT:
                prevCellEnd = tileMarker.endMarker2.transform;
                break;
            case ChildRoadType.NONE:
                prevCellEnd = tileMarker.endMarker1.transform;
                break;
        }
        Debug.LogError("mNextcellObj.name ===="+mNextcellObj.name);
        // The piece kind comes from the name prefix: "T" gives a junction, "LL" or "LR" an L turn,
        // anything else a straight piece. Instance names keep the prefab name as prefix, so
        // renaming a prefab changes which builder is used.
        if (mNextcellObj.name.StartsWith("T"))//T路段处理，才分为3个标记点
        {
            mCellData = CreateTCell(mNextcellObj, prevCellEnd);
        }
        else if (mNextcellObj.name.StartsWith("LL") || mNextcellObj.name.StartsWith("LR"))//L路段处理，分为两个标记点
        {
            mCellData = createLCell(mNextcellObj, prevCellEnd);
        }
        else
        {
            mCellData = CreateRegularCell(mNextcellObj, prevCellEnd, CellSceneMgr.Instance.mCurrentScene);
        }

        //创建失败 跳过下面的路段装配操作
        if (mCellData != null)
        {
            // The head advances only on success; after a failure the next request builds from the
            // same end marker again.
            LoadWaypoints(mCellData.mCellObj);
            m_queueMainRouteCells.Enqueue(mCellData);
            m_cellHead = mCellData;
        }
        else
        {
            PersonalLog.LogError("GenerateCell failed!");
        }
    }

    //生成路段
    public void GenerateCell(ChildRoadType type = ChildRoadType.NONE)
    {
        //获取路段
        GameObject mNextcellObj = getRandomCellData();
        // Same flow as GenerateCgCell, except the piece is random from the current scene or from a
        // pending cave transition.
        GameObject mGoTile = m_cellHead.mCellObj;
        TileMarker tileMarker = mGoTile.GetComponent<TileMarker>(); //当前路段的标记点

        CellData mCellData = null;
        //创建路段，传入路段模型，当前路段的endMarker（不分分叉还是直线行，endMarker是第一个标记点）
        Transform prevCellEnd = null;
        switch (type)
        {
            case ChildRoadType.LEFT:
                prevCellEnd = tileMarker.endMarker1.transform;
                break;
            case ChildRoadType.RIGHT:
                prevCellEnd = tileMarker.endMarker2.transform;
                break;
            case ChildRoadType.NONE:
                prevCellEnd = tileMarker.endMarker1.transform;
                break;
        }

        if (mNextcellObj.name.StartsWith("T")) //T路段处理，才分为3个标记点
        {
            mCellData = CreateTCell(mNextcellObj, prevCellEnd);
        }
        else if (mNextcellObj.name.StartsWith("LL") || mNextcellObj.name.StartsWith("LR")) //L路段处理，分为两个标记点
        {
            mCellData = createLCell(mNextcellObj, prevCellEnd);
        }
        else
        {
            mCellData = CreateRegularCell(mNextcellObj, prevCellEnd, CellSceneMgr.Instance.mCurrentScene);
        }

        //创建失败 跳过下面的路段装配操作
        if (mCellData != null)
        {
            //加载路段上的方向标记点，并队列化
            LoadWaypoints(mCellData.mCellObj);
            //将当前路段加入主路线队列入自动检测路段决定是否回收的比较使用
            m_queueMainRouteCells.Enqueue(mCellData);

            //当前路段替换为当前生成的路段
            m_cellHead = mCellData;
        }
        else
        {
            PersonalLog.LogError("GenerateCell failed!");
        }
    }

    //标记标记点为方向
    private void LoadWaypoints(GameObject go)
    {
        // Appends in TileMarker order, so the main path is every piece's waypoints in build order.
        // Junction branch points are not added here; GetNextWaypoint reads them from the
        // TileMarker's own left and right queues.
        TileMarker tileMarker = go.GetComponent<TileMarker>();
        foreach (Transform T in tileMarker.waypoints)
        {
            m_queueWaypoints.Enqueue(T);
        }
    }

    //废弃的路段回收 删除此路段
    private void FlagCellForRemoval()
    {
        // An empty route queue leaves nothing to retire.
        if (m_queueMainRouteCells.Count <= 0)
        {
            return;
        }
        CellData headNode = m_queueMainRouteCells.Peek();

        CellData node = m_queueMainRouteCells.Dequeue();
        // Example: route [A,B,C] and hidden [] become route [B,C] and hidden [A]. The next call
        // pools A and leaves hidden as [B].
        if (HideRoadQueue.Count >= 1)
        {
            foreach (var T in HideRoadQueue)
            {
                recycleCell(T);
            }
            HideRoadQueue.Clear();
        }
        HideRoadQueue.Enqueue(node);
    }

    private void recycleCell(CellData cellData)
    {
        Dictionary<string, Queue> mDict = null;
        // Picks the pool from the cell's scene type.
        switch (cellData.sceneType)
        {
            case SceneType.FOREST:
                mDict = mForestDict;
                break;
            case SceneType.RESIDENTIAL:
                mDict = mResidentialDict;
                break;
            case SceneType.MOUNT:
                mDict = mMountDict;
                break;
            case SceneType.CAVE:
                mDict = mCaveDict;
                break;
            case SceneType.Iceland:
                mDict = mIcelandDic;
                break;
            // The start piece is only hidden, not pooled, because GetCell instantiates a new one
            // for every START request.
            case SceneType.START:
                StartCell.gameObject.SetActive(false);
                return;
            case SceneType.Tutorial:
                mDict = mTutorialDict;
                break;
        }

        GameObject go = cellData.mCellObj;
        if (go == null)
        {
            return;
        }
        string mKey = go.name;

        // Tutorial pieces are destroyed, not pooled.
        if (cellData.sceneType == SceneType.Tutorial)
        {
            Destroy(go);
            return;
        }
        // When the name is absent from the scene's pool, the cave pool is tried. A cave entry
        // piece is pooled under CAVE, but its CellData carries the scene that was current when it
        // was built. If neither pool has the key, the object is left as it is.
        if (!mDict.ContainsKey(mKey))
        {
            mDict = mCaveDict;
            if (mDict.ContainsKey(mKey))
            {
                go.SetActive(false);
                Queue MyQueue = mDict[mKey];
                // Keeps an object from entering a pool twice, which would let GetCell hand the
                // same instance to two cells.
                if (!MyQueue.Contains(go))
                {
                    (MyQueue).Enqueue(go);
                }
            }
        }
        else
        {
            go.SetActive(false);
            Queue MyQueue = mDict[mKey];
            if (!MyQueue.Contains(go))
            {
                MyQueue.Enqueue(go);
            }
        }
    }
    /// <summary>
    /// Returns the player's next target point, or null when nothing is queued.
    /// </summary>
    public Transform GetNextWaypoint()
    {
        //如果该路段为直线路段，玩家不能进行选择，直接按标记点顺序进行获取并删除
        //如果该路端玩家不能进行选择，也执行也执行下面操作
        if (m_queueWaypoints.Count > 0 && PlayerchoseType == ChildRoadType.NONE)
        {
            Transform mPt = m_queueWaypoints.Dequeue();
            //判断该路段是否已经完成

            return mPt;
        }
        else
        {
            if (PlayerchoseType != ChildRoadType.NONE)
            {
                // After a choice, main-route points still queued before the junction are handed
                // out first.
                if (remaindWaypt && m_queueWaypoints.Count > 0)
                {
                    Transform mPt = m_queueWaypoints.Dequeue();
                    return mPt;
                }

                // From the first branch point on, the choice is locked and the main-queue drain is
                // switched off.
                PlayerCanChoose = false;
                remaindWaypt = false;
                if (PlayerchoseType == ChildRoadType.LEFT)
                {
                    if (CurrentTurnTilemarker)
                    {
                        if (CurrentTurnTilemarker.m_queueLWaypoints.Count > 0)
                        {
                            Transform mPt = CurrentTurnTilemarker.m_queueLWaypoints.Dequeue();
                            CurrentTurnTilemarker.LSidePtNum = CurrentTurnTilemarker.m_queueLWaypoints.Count;
                            // The last branch point is left in its queue. Example: with 3 left
                            // points, the first call leaves 2 and the second leaves 1 and resets
                            // both choice types to NONE. The third call then takes from the main
                            // queue, which holds the waypoints of the piece built on that exit.
                            if (CurrentTurnTilemarker.m_queueLWaypoints.Count == 1)
                            {
                                CurrentChooseType = ChildRoadType.NONE;
                                PlayerchoseType = ChildRoadType.NONE;
                            }
                            Debug.LogError("Left Pt =======================" + mPt.transform.name);
                            return mPt;

                        }

                    }
                    // With no marker or no left points, the choice is dropped and the main queue
                    // takes over.
                    CurrentChooseType = ChildRoadType.NONE;
                    PlayerchoseType = ChildRoadType.NONE;
                    //左边只有这个点，右边有点
                    if (m_queueWaypoints.Count > 0)
                    {
                        Transform mPt = m_queueWaypoints.Dequeue(); //返回当前岔路口下一个标记点

                        return mPt;
                    }
                    Debug.LogError("return Wpt ==================2222========= Null1");

                    return null;
                }
                else if (PlayerchoseType == ChildRoadType.RIGHT)
                {
                    PlayerCanChoose = false;
                    // Mirrors the left branch using the right queue and RSidePtNum.
                    Debug.LogError("Rpt Pt =======================" + CurrentTurnTilemarker.transform.name + "||CntR ="+CurrentTurnTilemarker.m_queueRWaypoints.Count);
                    //m_queueRWaypoints 岔路口B的右边点队列
                    if (CurrentTurnTilemarker.m_queueRWaypoints.Count > 0)
                    {
                        Transform mPt = CurrentTurnTilemarker.m_queueRWaypoints.Dequeue();
                        CurrentTurnTilemarker.RSidePtNum = CurrentTurnTilemarker.m_queueRWaypoints.Count;
                        if (CurrentTurnTilemarker.m_queueRWaypoints.Count == 1)
                        {
                            CurrentChooseType = ChildRoadType.NONE;
                            PlayerchoseType = ChildRoadType.NONE;
                        }

                        Debug.LogError("Right Pt =======================" + mPt.transform.name);

                        return mPt;
                    }
                    // With no right points left, the choice is reset and the main queue takes
                    // over; if it is empty too, null is returned below.
                    CurrentChooseType = ChildRoadType.NONE;
                    PlayerchoseType = ChildRoadType.NONE;
                    if (m_queueWaypoints.Count > 0)
                    {
                        Transform mPt = m_queueWaypoints.Dequeue();
                        return mPt;
                    }
                    Debug.LogError("return Wpt ==================3333========= Null1");

                }
            }
        }
        return null;
    }

    private void UpdateCgCells(int CellId, bool NeedRecycle)
    {
        // Clearing the flag first means one request builds at most one piece.
        if (mGenerateCell == true)
        {
            mGenerateCell = false;
            // A Normal head gets a straight continuation from endMarker1. T, TurnLeft and
            // TurnRight heads wait for CurrentChooseType; while it is NONE nothing is built, and
            // this request is dropped because the flag is already cleared.
            if (m_cellHead.cellType == CellType.Normal)
            {
                //游戏场景为普通道路的时候
                if (NeedRecycle)
                {
                    FlagCellForRemoval(); //判断处理废弃的路段p
                }


                GenerateCgCell(CellId, ChildRoadType.NONE); //生成下一个普通路段
            }
            else//岔路口
            {
                //玩家通知转向的时候
                switch (CurrentChooseType)
                {
                    case ChildRoadType.LEFT:
                        FlagCellForRemoval(); //判断处理废弃的路段

                        GenerateCgCell(CellId, ChildRoadType.LEFT);
                        break;
                    case ChildRoadType.NONE:
                        break;
                    case ChildRoadType.RIGHT:

                        FlagCellForRemoval(); //判断处理废弃的路段

                        GenerateCgCell(CellId, ChildRoadType.RIGHT);
                        break;
                }
            }
        }
    }

    private void UpdateCells(bool HideCell = true)
    {
        // While the stored "Tutorial" value is 0, its default, nothing is built here; tutorial
        // pieces come from GenerateTutorialCell instead.
        if (SPPrefs.GetInt("Tutorial", 0) == 0)
            return;
        if (mGenerateCell == true)
        {
            mGenerateCell = false;
            //游戏场景为普通道路的时候
            if (m_cellHead.cellType == CellType.Normal)
            {
                // HideCell false adds a piece without retiring one, as CreateStartRoad does for
                // its first follow-on piece.
                if (HideCell)
                {
                    FlagCellForRemoval(); //判断处理废弃的路段p
                }

                GenerateCell(); //生成下一个普通路段
            }
            else//岔路口
            {
                //玩家通知转向的时候
                switch (CurrentChooseType)
                {
                    case ChildRoadType.LEFT:
                        FlagCellForRemoval(); //判断处理废弃的路段

                        GenerateCell(ChildRoadType.LEFT);
                        break;
                    case ChildRoadType.NONE:
                        break;
                    case ChildRoadType.RIGHT:

                        FlagCellForRemoval(); //判断处理废弃的路段

                        GenerateCell(ChildRoadType.RIGHT);
                        break;
                }
            }
        }
    }

    public void ForceRight()
    {
        // Unlike ChooseRightPath, this ignores PlayerCanChoose.
        PlayerchoseType = ChildRoadType.RIGHT;
    }

    public void Forceleft()
    {
        PlayerchoseType = ChildRoadType.LEFT;
    }

    public void ChooseRightPath(bool check = false)
    {
        // Ignored unless other code has opened the choice window; GetNextWaypoint closes it once
        // branch points begin.
        if (!PlayerCanChoose)
        {
            return;
        }
        PlayerchoseType = ChildRoadType.RIGHT;
        Debug.LogError("Choose Turn =" + PlayerchoseType);
    }

    /// <summary>
    /// Mirror of ChooseRightPath for the left branch.
    /// </summary>
    public void ChooseLeftPath(bool check = false)
    {
        if (!PlayerCanChoose)
        {
            return;
        }
        PlayerchoseType = ChildRoadType.LEFT;
        Debug.LogError("Choose Turn =" + PlayerchoseType);

    }

    //路段随机，包括L路段
    private CellData createLCell(GameObject goTile, Transform prevCellEnd)
    {
        CellData newCellNode = null;

        // LL makes a TurnLeft cell and LR a TurnRight cell; any other name returns null. Placement
        // below follows the same yaw-then-offset steps as CreateRegularCell.
        if (goTile.name.StartsWith("LL"))
        {
            newCellNode = new CellData(CellType.TurnLeft, CellSceneMgr.Instance.mCurrentScene);

        }
        else if (goTile.name.StartsWith("LR"))
        {
            newCellNode = new CellData(CellType.TurnRight, CellSceneMgr.Instance.mCurrentScene);

        }
        else
        {
            return null;
        }
        GameObject mGoModel = goTile;
        newCellNode.mCellObj = mGoModel;
        //创建路段标记点
        //得到当前路段TileMarker的Component
        var newCellTileMarker = newCellNode.mCellObj.GetComponent<TileMarker>();

        //修改路段的角度，让路段适合地面
        float angle = prevCellEnd.rotation.eulerAngles.y - newCellTileMarker.startMarker.eulerAngles.y;

        Vector3 ang = mGoModel.transform.eulerAngles;
        ang.y += angle;

        mGoModel.transform.eulerAngles = ang;
        //设置路段的LocalPositin
        Vector3 newLocalOffset = prevCellEnd.position - newCellTileMarker.startMarker.position;
        mGoModel.transform.position = Vector3.zero + newLocalOffset;

        mGoModel.transform.parent = this.gameObject.transform;

        return newCellNode;
    }
    //生产T路段
    //创建路段逻辑
    //     -控制路段出现的角度
    //     -路段的方向位置
    //     -路段方向上的标记点
    //     -将此路段放入队列方便管理
    // 生产T路段
    private CellData CreateTCell(GameObject goTile, Transform prevCellEnd)
    {
        // Only junction cells keep their TileMarker on the CellData; the other builders leave it
        // unset.
        CellData newCellNode = new CellData(CellType.T, CellSceneMgr.Instance.mCurrentScene);
        GameObject mGoModel = goTile;

        newCellNode.mCellObj = mGoModel;
        //创建路段标记点
        //得到当前路段TileMarker的Component
        var newCellTileMarker = newCellNode.mCellObj.GetComponent<TileMarker>();
         newCellNode.tilemarker = newCellTileMarker;
        Debug.LogError("newCellTileMarker ==========="+newCellTileMarker.transform.name);
        //修改路段的角度，让路段适合地面
        float angle = prevCellEnd.rotation.eulerAngles.y - newCellTileMarker.startMarker.eulerAngles.y;

        Vector3 ang = mGoModel.transform.eulerAngles;
        ang.y += angle;

        mGoModel.transform.eulerAngles = ang;
        //设置路段的LocalPositin
        Vector3 newLocalOffset = prevCellEnd.position - newCellTileMarker.startMarker.position;
        mGoModel.transform.position = Vector3.zero + newLocalOffset;

        mGoModel.transform.parent = this.gameObject.transform;

        return newCellNode;
    }

    //标记岔路口处的左分路点或右分路点
    private void LoadChildWaypoints(GameObject go, bool R = true)
    {
        TileMarker tileMarker = go.GetComponent<TileMarker>();
        // R true queues the right-branch child points, false the left ones, both onto the main
        // waypoint queue.
        if (R)
        {
            foreach (Transform T in tileMarker.RchildWaypoint)
            {
                m_queueWaypoints.Enqueue(T);
            }
        }
        else
        {
            foreach (Transform T in tileMarker.LchildWaypoint)
            {
                m_queueWaypoints.Enqueue(T);
            }
        }
    }

    //重置方法
    public void ResetCellMgr()
    {
        // Waypoints are dropped first, then every route and hidden piece goes through recycleCell:
        // START pieces are hidden, tutorial pieces destroyed and the rest pooled.
        m_queueWaypoints.Clear();
        while (m_queueMainRouteCells.Count > 0)
        {
            CellData mCell = m_queueMainRouteCells.Dequeue();
            recycleCell(mCell);
        }
        while (HideRoadQueue.Count > 0)
        {
            CellData mCell = HideRoadQueue.Dequeue();
            recycleCell(mCell);
        }
        // The scene state is reset here too, so the next start road picks its prefab from the
        // reset scene.
        CellSceneMgr.Instance.ResetSceneType();

        CurrentTurnTilemarker = null;
        PlayerchoseType = ChildRoadType.NONE;
        PlayerCanChoose = false;
    }

    //对外开放接口
    public void GenerateCellMsg(bool L_Hidecell = true)
    {
        // Raises the request flag that UpdateCells consumes. L_Hidecell false keeps the oldest
        // piece in the route.
        if (mGenerateCell == false)
        {
            mGenerateCell = true;
        }
        UpdateCells(L_Hidecell);
    }

    //CG生成路段
    public void GenerateCgCell(int cellId, bool NeedRecycle = true)
    {
        // Overload chosen by a bool second argument; a ChildRoadType argument selects the builder
        // overload instead.
        if (mGenerateCell == false)
        {
            mGenerateCell = true;
        }
        UpdateCgCells(cellId, NeedRecycle);
    }

    //统一调用路段的初始化
    private void InitRoads()
    {
        // Each pool is independent, so order does not matter; each needs mRoadObjDict, which Awake
        // fills.
        InitForestRoads();
        InitResidentialRoads();
        InitMountRoads();
        InitCaveRoads();
        InitIcelandRoads();
        InitTutorialRoads();
    }

    //外部调用
    public void InitCells()
    {
        InitRoads();
    }

    //创建开始的路段
    public void createStartRoad()
    {
        // Movement stays disabled here; this method does not turn it back on.
        PlayerCtr.Instance.PlayerCanMove = false;
        Debug.LogError("MiniMapSelect.Instance.CurrentKeyCgNum======"+ MiniMapSelect.Instance.CurrentKeyCgNum);
        // The tutorial runs when the stored "Tutorial" value is 0 or when the current CG key is
        // "1_1".
        if (SPPrefs.GetInt("Tutorial", 0) == 0 || MiniMapSelect.Instance.CurrentKeyCgNum == "1_1")
        {
            TutorialMgr.Instance.TutorialDis = 0;
            // Runs before the start road is built, since GetCell's START branch and later lookups
            // read CellSceneMgr's current scene.
            CellSceneMgr.Instance.EnableTutorial();
            CreateTutorialStartRoad();
            Debug.LogError("mHead Cell1111111111111 ==" + m_cellHead.mCellObj.transform.name);
            CreateTutorialRoad(TutorialRoadsType.WelcomRoad);
            Debug.LogError("mHead Cell 22222222222==" + m_cellHead.mCellObj.transform.name);
            TutorialMgr.Instance.StartTutorialRoad();
        }
        else
        {
            // Runs first because CreateStartRoad reads CellSceneMgr's current scene to choose the
            // start prefab and the first piece.
            CellSceneMgr.Instance.StartSceneCalc(0);
            CreateStartRoad();
            TutorialMgr.Instance.TutorialDis = 0;
        }
    }
}
