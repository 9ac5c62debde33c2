/*
 * Loads three JSON resources into per-scene dictionaries of NPC forms and hands single forms out
 * on request. Level forms are drawn at random from a level group. Boss forms are drawn from a set
 * chosen by scene, game mode and SceneIdCnt. Challenge forms follow an ordered ID sequence per
 * stage, which is copied into working queues and used up one call at a time. LoadChallengeFormSeq
 * needs Start to have loaded the data first, and GetchallengeForm and GetCgRoadID read only the
 * copies made by InitChallengeSeqTemp.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ReadNpcInfo : MonoBehaviour
{
    /// <summary>
    /// Each Level dictionary maps a level number string to a group of forms keyed "From1", "From2"
    /// and so on; LoadJosn fills them.
    /// </summary>
    private Dictionary<string, object> LevelDictCity;
    private Dictionary<string, object> LevelDictForest;
    private Dictionary<string, object> LevelDictMount;
    private Dictionary<string, object> LevelDictIceland;
    /// <summary>
    /// Boss form sets keyed "From1".."FromN"; RandomGetLevelForm(SceneType) chooses between a set
    /// and its "2" variant.
    /// </summary>
    private Dictionary<string, object> BossDictCity;
    private Dictionary<string, object> BossDictCity2;
    private Dictionary<string, object> BossDictDesert;
    private Dictionary<string, object> BossDictDesert2;
    private Dictionary<string, object> BossDictChina;
    private Dictionary<string, object> BossDictChina2;
    private Dictionary<string, object> BossDictIceLand;
    private Dictionary<string, object> BossDictIceLand2;
    /// <summary>
    /// Holds the whole Cave section, not a "Level" child, so it is read either by level key or
    /// directly as a form set.
    /// </summary>
    private Dictionary<string, object> DictCave;
    /// <summary>
    /// Assigned in Awake, so each new instance replaces the one other scripts see.
    /// </summary>
    public static ReadNpcInfo Instance;
    /// <summary>
    /// Stage tables from ChallengeForms: a stage string such as "1-1" maps to an entry holding
    /// "SEQ" and "Road" lists.
    /// </summary>
    private Dictionary<string, object> ChallengeDict_City_GQ;
    private Dictionary<string, object> ChallengeDict_Forest_GQ;
    private Dictionary<string, object> ChallengeDict_Mount_GQ;
    private Dictionary<string, object> ChallengeDict_Iceland_GQ;
    private Dictionary<string, object> ChallengeDict_cave_GQ;
    /// <summary>
    /// Challenge base forms keyed "From" plus an ID, resolved by GetchallengeBaseForm.
    /// </summary>
    private Dictionary<string, object> ChallengeDict_City;
    private Dictionary<string, object> ChallengeDict_Forest;
    private Dictionary<string, object> ChallengeDict_Mount;
    private Dictionary<string, object> ChallengeDict_Iceland;
    private Dictionary<string, object> ChallengeDict_cave;
    /// <summary>
    /// Master sequences, refilled by LoadChallengeFormSeq and only copied, never dequeued.
    /// </summary>
    private Queue<object> ChallengeSeq_Forest = new Queue<object>();
    private Queue<object> ChallengeSeq_City = new Queue<object>();
    private Queue<object> ChallengeSeq_Mount = new Queue<object>();
    private Queue<object> ChallengeSeq_IceLand = new Queue<object>();
    private Queue<object> ChallengeSeq_cave = new Queue<object>();
    /// <summary>
    /// Working copies that GetchallengeForm dequeues; each stays null until InitChallengeSeqTemp
    /// runs for its scene.
    /// </summary>
    private Queue<object> ChallengeSeq_Forest_t;
    private Queue<object> ChallengeSeq_City_t;
    private Queue<object> ChallengeSeq_Mount_t;
    private Queue<object> ChallengeSeq_IceLand_t;
    private Queue<object> ChallengeSeq_cave_t;
    /// <summary>
    /// Road IDs are shared by all scenes; the _t copy is what GetCgRoadID consumes.
    /// </summary>
    private Queue<object> ChallengeSeq_Roads = new Queue<object>();
    private Queue<object> ChallengeSeq_Roads_t = new Queue<object>();
    /// <summary>
    /// Last index drawn by RandomGetLevelForm(Level, type), shared across every scene and level.
    /// </summary>
    private int lastFormId = -1;

    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The three loads are independent of one another, but the dictionaries stay null until
        // Start runs, so calls made before that, such as from another Awake, find nothing loaded.
        LoadJosn();
        LoadChallengeFormbase();
        LoadGuanqiaInfo();
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Returns the form's "Pos" list. The two checks only log the current scene and do not return,
    /// so the lookup below still runs.
    /// </summary>
    public List<object> GetPosFromForm(Dictionary<string, object> Form)
    {
        if (Form == null)
        {
            Debug.LogError("From为空！" + CellSceneMgr.Instance.mCurrentScene);
        }
        if (Form["Pos"] == null)
        {
            Debug.LogError("Pos为空！" + CellSceneMgr.Instance.mCurrentScene);
        }
        // A "Pos" value that is not a list comes back as null through the as cast.
        List<object> posInfo = Form["Pos"] as List<object>;
        return posInfo;
    }

    public List<object> GetTypeFromForm(Dictionary<string, object> Form)
    {
        // Same lookup for "Type", with no checks; a missing key throws from the indexer.
        List<object> typeInfo = Form["Type"] as List<object>;
        return typeInfo;
    }

    /// <summary>
    /// Reads Json/NpcInfo from Resources and stores its sections; any missing key makes the
    /// dictionary indexer throw KeyNotFoundException.
    /// </summary>
    private void LoadJosn()
    {
        TextAsset binAsset = Resources.Load("Json/NpcInfo") as TextAsset;
        string newJsonString = binAsset.ToString();
        // Deserialize returns object, so each level is narrowed with as and becomes null if the
        // JSON shape differs.
        var dict = IxvatecMiniJSON.Json.Deserialize(newJsonString) as Dictionary<string, object>;
        var dict_City = dict["City"] as Dictionary<string, object>;
        LevelDictCity = dict_City["Level"] as Dictionary<string, object>;
        var dict_Forest = dict["Forest"] as Dictionary<string, object>;
        LevelDictForest = dict_Forest["Level"] as Dictionary<string, object>;
        var dict_Mount = dict["Mount"] as Dictionary<string, object>;
        LevelDictMount = dict_Mount["Level"] as Dictionary<string, object>;
        var dict_Iceland = dict["Iceland"] as Dictionary<string, object>;
        LevelDictIceland = dict_Iceland["Level"] as Dictionary<string, object>;
        // Stored without descending into "Level", unlike the four scenes above.
        DictCave = dict["Cave"] as Dictionary<string, object>;
        var dict_boss = dict["Boss"] as Dictionary<string, object>;
        BossDictChina = dict_boss["BossChina"] as Dictionary<string, object>;
        BossDictChina2 = dict_boss["BossChina2"] as Dictionary<string, object>;
        BossDictCity = dict_boss["BossCity"] as Dictionary<string, object>;
        BossDictCity2 = dict_boss["BossCity2"] as Dictionary<string, object>;
        BossDictDesert = dict_boss["BossDesert"] as Dictionary<string, object>;
        BossDictDesert2 = dict_boss["BossDesert2"] as Dictionary<string, object>;
        BossDictIceLand = dict_boss["BossIceLand"] as Dictionary<string, object>;
        BossDictIceLand2 = dict_boss["BossIceLand2"] as Dictionary<string, object>;
    }

    /// <summary>
    /// ChallengeBase holds one form set per scene, keyed by form ID.
    /// </summary>
    private void LoadChallengeFormbase()
    {
        TextAsset binAsset = Resources.Load("Json/ChallengeBase") as TextAsset;
        string newJsonString = binAsset.ToString();
        var dict = IxvatecMiniJSON.Json.Deserialize(newJsonString) as Dictionary<string, object>;
        ChallengeDict_City = dict["City"] as Dictionary<string, object>;
        ChallengeDict_Forest = dict["Forest"] as Dictionary<string, object>;
        ChallengeDict_Mount = dict["Mount"] as Dictionary<string, object>;
        ChallengeDict_Iceland = dict["Iceland"] as Dictionary<string, object>;
        ChallengeDict_cave = dict["Cave"] as Dictionary<string, object>;
    }

    /// <summary>
    /// ChallengeForms holds the per-stage sequences read by LoadChallengeFormSeq.
    /// </summary>
    private void LoadGuanqiaInfo()
    {
        TextAsset binAsset = Resources.Load("Json/ChallengeForms") as TextAsset;
        string newJsonString = binAsset.ToString();
        var dict = IxvatecMiniJSON.Json.Deserialize(newJsonString) as Dictionary<string, object>;
        ChallengeDict_cave_GQ = dict["Cave"] as Dictionary<string, object>;
        ChallengeDict_City_GQ = dict["City"] as Dictionary<string, object>;
        ChallengeDict_Forest_GQ = dict["Forest"] as Dictionary<string, object>;
        ChallengeDict_Iceland_GQ = dict["Iceland"] as Dictionary<string, object>;
        ChallengeDict_Mount_GQ = dict["Mount"] as Dictionary<string, object>;
    }

    /// <summary>
    /// Finds the stage entry for GuanqiaStr in the scene's stage table, copies its SEQ into that
    /// scene's master queue and its Road list into the road queue, then builds working copies.
    /// Example: SEQ [3,1,2] makes later GetchallengeForm calls return From3, From1, From2 in that
    /// order.
    /// </summary>
    public void LoadChallengeFormSeq(SceneType scene, string GuanqiaStr = "1-1")
    {
        Debug.LogError("Guanqia Str ======================" + GuanqiaStr);

        Dictionary<string, object> basic = null;
        Dictionary<string, object> dict = null;
        List<object> seq = null;
        // Any scene not listed falls to default, leaves dict null, and the Road lookup after the
        // switch then throws.
        switch (scene)
        {
            case SceneType.CAVE:
                basic = ChallengeDict_cave_GQ;
                dict = basic[GuanqiaStr] as Dictionary<string, object>;
                seq = dict["SEQ"] as List<object>;
                // Clearing first means loading another stage replaces the sequence instead of
                // appending to it.
                ChallengeSeq_cave.Clear();
                for (int i = 0; i < seq.Count; i++)
                {
                    ChallengeSeq_cave.Enqueue(seq[i]);
                }
                break;
            case SceneType.FOREST:
                basic = ChallengeDict_Forest_GQ;
                dict = basic[GuanqiaStr] as Dictionary<string, object>;
                seq = dict["SEQ"] as List<object>;
                ChallengeSeq_Forest.Clear();
                for (int i = 0; i < seq.Count; i++)
                {
                    ChallengeSeq_Forest.Enqueue(seq[i]);
                }
                break;
            case SceneType.Iceland:
                basic = ChallengeDict_Iceland_GQ;
                dict = basic[GuanqiaStr] as Dictionary<string, object>;
                seq = dict["SEQ"] as List<object>;
                ChallengeSeq_IceLand.Clear();
                for (int i = 0; i < seq.Count; i++)
                {
                    ChallengeSeq_IceLand.Enqueue(seq[i]);
                }
                break;
            case SceneType.MOUNT:
                basic = ChallengeDict_Mount_GQ;
                dict = basic[GuanqiaStr] as Dictionary<string, object>;
                ChallengeSeq_Mount.Clear();
                seq = dict["SEQ"] as List<object>;
                for (int i = 0; i < seq.Count; i++)
                {
                    ChallengeSeq_Mount.Enqueue(seq[i]);
                }
                break;
            case SceneType.RESIDENTIAL:
                basic = ChallengeDict_City_GQ;
                dict = basic[GuanqiaStr] as Dictionary<string, object>;
                seq = dict["SEQ"] as List<object>;
                ChallengeSeq_City.Clear();
                for (int i = 0; i < seq.Count; i++)
                {
                    ChallengeSeq_City.Enqueue(seq[i]);
                }
                break;
            default:
                break;
        }
        // Road IDs come from the same stage entry as SEQ, whatever the scene.
        seq = dict["Road"] as List<object>;
        ChallengeSeq_Roads.Clear();
        for (int i = 0; i < seq.Count; i++)
        {
            ChallengeSeq_Roads.Enqueue(seq[i]);
        }
        // Consumers dequeue only the copies, so the masters keep the full stage and a later
        // InitChallengeSeqTemp call restarts it.
        InitChallengeSeqTemp(scene);
    }

    /// <summary>
    /// Picks a random boss form. FOREST uses the China sets, MOUNT Desert, RESIDENTIAL City and
    /// Iceland IceLand. In CG or WJ mode a SceneIdCnt of 4 or more selects the "2" set. GQ mode
    /// uses the "2" set except for MOUNT. Other modes and scenes return null.
    /// </summary>
    public Dictionary<string, object> RandomGetLevelForm(SceneType type)
    {
        Dictionary<string, object> dict = null;

        switch (type)
        {
            case SceneType.FOREST:
                if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
                {
                    if (CellSceneMgr.Instance.SceneIdCnt >= 4)
                    {
                        dict = BossDictChina2;
                    }
                    else
                    {
                        dict = BossDictChina;
                    }
                }
                else if (MainMenu.Instance._CurrentModel == GameMode.GQ)
                {
                    dict = BossDictChina2;
                }
                break;
            case SceneType.MOUNT:
                if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
                {
                    if (CellSceneMgr.Instance.SceneIdCnt >= 4)
                    {
                        dict = BossDictDesert2;
                    }
                    else
                    {
                        dict = BossDictDesert;
                    }
                }
                else if (MainMenu.Instance._CurrentModel == GameMode.GQ)
                {
                    dict = BossDictDesert;
                }
                break;
            case SceneType.RESIDENTIAL:
                if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
                {
                    if (CellSceneMgr.Instance.SceneIdCnt >= 4)
                    {
                        dict = BossDictCity2;
                    }
                    else
                    {
                        dict = BossDictCity;
                    }
                }
                else if (MainMenu.Instance._CurrentModel == GameMode.GQ)
                {
                    dict = BossDictCity2;
                }
                break;
            case SceneType.Iceland:
                if (MainMenu.Instance._CurrentModel == GameMode.CG || MainMenu.Instance._CurrentModel == GameMode.WJ)
                {
                    if (CellSceneMgr.Instance.SceneIdCnt >= 4)
                    {
                        dict = BossDictIceLand2;
                    }
                    else
                    {
                        dict = BossDictIceLand;
                    }
                }
                else if (MainMenu.Instance._CurrentModel == GameMode.GQ)
                {
                    dict = BossDictIceLand2;
                }
                break;
            default:
                break;
        }
        if (dict == null)
        {
            return null;
        }
        // Random.Range with ints excludes the maximum, so a set of 3 yields 1, 2 or 3 and keys
        // "From1" to "From3"; this relies on contiguous keys, since a gap makes the indexer throw.
        Int32 nRandomInt = UnityEngine.Random.Range(1, dict.Count + 1);
        string RandomStr = "From" + nRandomInt;
        var forms = dict[RandomStr] as Dictionary<string, object>;
        return forms;
    }

    /// <summary>
    /// Maps a challenge ID to its base form, for example ID 7 to "From7"; an unlisted scene or
    /// absent key logs and returns null.
    /// </summary>
    private Dictionary<string, object> GetchallengeBaseForm(SceneType type,Int32 Id)
    {
        Dictionary<string, object> dict = null;
        if (type == SceneType.FOREST)
        {
            dict = ChallengeDict_Forest;
        }
        else if (type == SceneType.MOUNT)
        {
            dict = ChallengeDict_Mount;
        }
        else if (type == SceneType.RESIDENTIAL)
        {
            dict = ChallengeDict_City;
        }
        else if (type == SceneType.Iceland)
        {
            dict = ChallengeDict_Iceland;
        }
        else if (type == SceneType.CAVE)
        {
            dict = ChallengeDict_cave;
        }
        if (dict != null)
        {
            string FormId = "From" + Id;
            if (dict.ContainsKey(FormId))
            {
                return dict[FormId] as Dictionary<string, object>;
            }
        }
        Debug.LogError("From Is null ||type =" + type + "||Id =" + Id);
        return null;
    }

    /// <summary>
    /// The Queue copy constructor keeps the source order. Only the given scene's copy is rebuilt,
    /// while the road copy is rebuilt on every call.
    /// </summary>
    public void InitChallengeSeqTemp(SceneType type)
    {
        if (type == SceneType.CAVE)
        {
            ChallengeSeq_cave_t = new Queue<object>(ChallengeSeq_cave);
        }
        else if (type == SceneType.FOREST)
        {
            ChallengeSeq_Forest_t = new Queue<object>(ChallengeSeq_Forest);
        }
        else if (type == SceneType.Iceland)
        {
            ChallengeSeq_IceLand_t = new Queue<object>(ChallengeSeq_IceLand);
        }
        else if (type == SceneType.MOUNT)
        {
            ChallengeSeq_Mount_t = new Queue<object>(ChallengeSeq_Mount);
        }
        else if (type == SceneType.RESIDENTIAL)
        {
            ChallengeSeq_City_t = new Queue<object>(ChallengeSeq_City);
        }
        ChallengeSeq_Roads_t = new Queue<object>(ChallengeSeq_Roads);
    }

    /// <summary>
    /// Hands out the next road ID. Going through ToString lets both numeric and string JSON entries
    /// parse; an empty or null queue logs and yields 0.
    /// </summary>
    public Int32 GetCgRoadID()
    {
        if (ChallengeSeq_Roads_t != null && ChallengeSeq_Roads_t.Count > 0)
        {
            return Int32.Parse(ChallengeSeq_Roads_t.Dequeue().ToString());
        }
        Debug.LogError("no road left!!!!!!!!!!!!");
        return 0;
    }

    /// <summary>
    /// Dequeues the next ID for the scene and resolves it to a base form. Returns null when that
    /// scene's copy was never built or is used up.
    /// </summary>
    public Dictionary<string, object> GetchallengeForm(SceneType type)
    {
        Queue<object> CurQue = null;
        if (type == SceneType.FOREST)
        {
            CurQue = ChallengeSeq_Forest_t;
        }
        else if (type == SceneType.MOUNT)
        {
            CurQue = ChallengeSeq_Mount_t;
        }
        else if (type == SceneType.RESIDENTIAL)
        {
            CurQue = ChallengeSeq_City_t;
        }
        else if (type == SceneType.Iceland)
        {
            CurQue = ChallengeSeq_IceLand_t;
        }
        else if (type == SceneType.CAVE)
        {
            CurQue = ChallengeSeq_cave_t;
        }
        if (CurQue != null && CurQue.Count > 0)
        {
            // On stages whose key ends in "-3" or "-6", ShowCgBoss fires when exactly one ID
            // remains. Example: SEQ [4,5,6] on "2-3" triggers it on the third call, just before
            // From6 is returned.
            if (MiniMapSelect.Instance.CurrentKeyCgNum.EndsWith("-3") || MiniMapSelect.Instance.CurrentKeyCgNum.EndsWith("-6"))
            {
                if (CurQue.Count == 1)
                {
                    CellSceneMgr.Instance.ShowCgBoss();
                }
            }
            Debug.LogError("CurQue ====null and SceneType ==" + type + "||cnt === " + CurQue.Count);
            // Parse throws FormatException if an entry is not integer text.
            Int32 Id = Int32.Parse(CurQue.Dequeue().ToString());
            return GetchallengeBaseForm(type, Id);
        }
        return null;
    }

    /// <summary>
    /// Picks a random form from the level group, avoiding the index drawn last time; Cave can fall
    /// back to its flat set.
    /// </summary>
    public Dictionary<string, object> RandomGetLevelForm(Int32 Level, SceneType type)
    {
        Dictionary<string, object> dict = null;
        switch (type)
        {
            case SceneType.FOREST:
                dict = LevelDictForest;
                break;
            case SceneType.MOUNT:
                dict = LevelDictMount;
                break;
            case SceneType.RESIDENTIAL:
                dict = LevelDictCity;
                break;
            case SceneType.Iceland:
                dict = LevelDictIceland;
                break;
            case SceneType.CAVE:
                dict = DictCave;
                break;
            default:
                break;
        }
        if (dict == null)
        {
            return null;
        }
        if (dict.ContainsKey(Level.ToString()))
        {
            var Conform = dict[Level.ToString()] as Dictionary<string, object>;
            int nRandomInt;
            // Re-rolls while the draw equals lastFormId and the group has more than one form; a
            // single-form group exits at once. Example: 3 forms with lastFormId 2 repeats until 1
            // or 3 comes up.
            do
            {
                nRandomInt = UnityEngine.Random.Range(1, Conform.Count + 1);
            } while (nRandomInt == lastFormId && Conform.Count > 1);

            // Because lastFormId is shared, an index picked in one group is also avoided on the
            // next draw in a different group.
            lastFormId = nRandomInt;
            string RandomStr = "From" + nRandomInt;
            var forms = Conform[RandomStr] as Dictionary<string, object>;
            return forms;
        }
        // A Cave level key that is absent treats DictCave itself as the form set, with no repeat
        // check and no update of lastFormId.
        if (type == SceneType.CAVE)
        {
            Int32 nRandomInt = UnityEngine.Random.Range(1, dict.Count + 1);
            string RandomStr = "From" + nRandomInt;
            var forms = dict[RandomStr] as Dictionary<string, object>;
            return forms;
        }
        // Other scenes with an unknown level return null.
        return null;
    }
}
