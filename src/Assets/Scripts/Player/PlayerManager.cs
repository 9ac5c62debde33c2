/*
 * Instantiates each prefab in Players once in Awake, hides the copies and indexes them by
 * character id in static dictionaries; one copy at a time becomes the active character, parented
 * under this object and mirrored in CurrentPlayerinfo. EnablePlayer (start of a run) and
 * ReviveWithPlayer (swap at the revive point) detach the outgoing character, attach the chosen
 * one, restore followers, pets and per-role state, and notify listeners added through
 * RegCharacterChangeNtf. ResetPlayer returns everything to the start point, expires used-up roles
 * and pets, and clears leftover followers and particles. The hide and show methods switch the
 * followers under ZombiePt over several frames through coroutines, and ZombieHide records which
 * state was last requested. Instance is set in Awake, and most methods dereference
 * CurrentPlayerinfo.transform, so a character must already be installed by EnablePlayer or
 * ReviveWithPlayer.
 */
using System;
using KyleMiniJSON;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Schema;
using Object = UnityEngine.Object;

/// <summary>
/// Values are stored as ints (PlayerInfo.Id casts, the "currentCharacter" pref), so member order
/// fixes the saved numbers: Police 0 through Turtle 6. Inserting or reordering members changes what
/// already-saved numbers mean.
/// </summary>
public enum Characters
{
    Police,
    Peri,
    Jackson,
    Qing,
    /// <summary>
    /// GetPlayerInfo treats this value as "the current character", so it can never return a stored
    /// character whose id is 4.
    /// </summary>
    DefaultPlayer4,
    Normal,
    Turtle,
    /// <summary>
    /// Has Jackson's value 2, so it is a second name for the same character: dictionary lookups,
    /// switch cases and pref keys treat both alike.
    /// </summary>
    WastelandSurvivor = Jackson,
}

/// <summary>
/// Listener signature, fired after EnablePlayer or ReviveWithPlayer installs a stored character.
/// </summary>
public delegate void PlayerChangedNtf();

/// <summary>
/// Per-character references gathered from the clone's PlayerInfo in Awake. Being a struct, it is
/// copied on every dictionary read and assignment, so setting a field of a copy such as
/// CurrentPlayerinfo never changes the stored entry.
/// </summary>
[System.Serializable]
public struct CharacterInf
{
    public Characters ID;
    public string Name;
    public Transform transform;
    public PlayerCtr mPCtr;
    public ThirdPersonController Thpctr;
    public ThirdPersonCamera ThpCam;
    public Animation anim;
    public Transform[] ZombiePt;
    public Animation ChildZombieAnim;
    public GameObject Qizi;
    public GameObject WingObj;
    public GameObject YunEffect;
    public GameObject EnergeEff;
    public GameObject Rainbow;
    public GameObject PetParent;
    public Transform DgWingParent;
}

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// PlayerInfo of each stored clone keyed by id; static, so it outlives this object and is
    /// cleared at the top of Awake.
    /// </summary>
    private static Dictionary<Characters, PlayerInfo> StoredCharacter = new Dictionary<Characters, PlayerInfo>();
    public const int ForwardSpeed = 70;
    [HideInInspector] public const int MaxPlayerNum = 6;

    public static PlayerManager Instance;

    public MonoBehaviour PlayerStartBehavious;

    [HideInInspector] public Animation PlayerAnim;

    public Transform[] Players;
    public Characters CurrentPlayer;

    private static List<PlayerChangedNtf> PlayerChangeCbList = new List<PlayerChangedNtf>();
    /// <summary>
    /// Listeners added by RegCharacterChangeNtf; this class never removes any.
    /// </summary>
    private event PlayerChangedNtf characterChangeNtf;

    public Transform PlayerOriPoint;

    public Camera mCamera;
    public GameObject GoldStorage;

    private string runAnimName = "run";

    /// <summary>
    /// Gravity written to the active character's ThirdPersonController each time one is enabled or
    /// revived.
    /// </summary>
    [HideInInspector] private float tempGravity = 50f;

    public PlayerCtr mPlayerctrl;

    /// <summary>
    /// Lookup table used by every switch and query; static and cleared in Awake, so it only holds
    /// clones made by the latest manager.
    /// </summary>
    private static Dictionary<Characters, CharacterInf> Character = new Dictionary<Characters, CharacterInf>();

    public GameObject PoofEff;

    /// <summary>
    /// Set true by CloseAndHideFallow and false by OpenAndShowFallow and ResetPlayer; picks whether
    /// Hide/Show run the full coroutine or the one without flag and boss calls.
    /// </summary>
    bool ZombieHide = false;

    [HideInInspector] public bool IsTlDie = false;


    public static int CurrentSceneId = 0;
    public static PetType SaddleHorseType = PetType.Car;

    /// <summary>
    /// Scratch value reused for each clone; Character.Add stores a copy of the struct, so
    /// overwriting it on the next pass leaves stored entries intact.
    /// </summary>
    private static CharacterInf tempinfo;
    /// <summary>
    /// References of the active character; transform stays null until the first EnablePlayer or
    /// ReviveWithPlayer. Other scripts reach the character through this field.
    /// </summary>
    [HideInInspector] public CharacterInf CurrentPlayerinfo;

    private PlayerInfo info;

    [SerializeField] public Transform PlayerDiePartical;

    public GameObject mFastEffect;

    public static float ToolsAddtive = 0;
    public static float ScoreAddtive = 0;
    public static float GoldAddtive = 0;
    /// <summary>
    /// Pet seen at the previous EnablePlayer; starting at Default means a first run with no pet
    /// already counts as a repeat.
    /// </summary>
    private PetAnimalType LastPetType = PetAnimalType.Default;

    void Awake()
    {
        Instance = this;

        Application.targetFrameRate = 60;

        //改为从存储读取
        CurrentPlayer = PlayerDataMgr.Instance.GetCurrentUseRole();

        // Both dictionaries are static, so without clearing they would keep entries from an
        // earlier Awake and Add would throw on the repeated ids.
        Character.Clear();
        StoredCharacter.Clear();

        if (Players.Length > 0)
        {
            for (int i = 0; i < Players.Length; i++)
            {
                // Checked before each add, so the loop stops once seven distinct ids are stored;
                // duplicate prefabs do not raise the count.
                if (Character.Count > 6)
                {
                    break;
                }

                // A prefab with an already-stored id is still cloned and hidden, but only the
                // first clone for an id is stored.
                GameObject obj = Instantiate(Players[i].gameObject) as GameObject;
                info = obj.GetComponent<PlayerInfo>();

                tempinfo.ID = (Characters) info.Id;
                tempinfo.Name = info.Name;
                tempinfo.transform = obj.transform;
                // Every entry points at the manager's single PlayerCtr, not at a per-character
                // controller.
                tempinfo.mPCtr = mPlayerctrl;
                tempinfo.Thpctr = obj.GetComponent<ThirdPersonController>();
                tempinfo.ThpCam = obj.GetComponent<ThirdPersonCamera>();
                tempinfo.anim = info.PlayerAmin;
                tempinfo.ZombiePt = info.ZombiePt;
                tempinfo.ChildZombieAnim = info.ChildZombieAnim;
                tempinfo.Qizi = info.QiziObj;
                tempinfo.WingObj = info.WingObj;
                tempinfo.YunEffect = info.YunEffect;
                tempinfo.EnergeEff = info.EnergeEff;
                tempinfo.Rainbow = info.Rainbow;
                tempinfo.PetParent = info.PetParent;
                tempinfo.DgWingParent = info.DGWingParent;

                // Clones stay inactive until EnablePlayer or ReviveWithPlayer installs one.
                obj.SetActive(false);

                if (Character.ContainsKey((Characters) info.Id) == false)
                {
                    Character.Add(tempinfo.ID, tempinfo);
                    StoredCharacter.Add((Characters) info.Id, info);
                }
            }
        }
    }

    private void Start()
    {
    }

    private void OnApplicationQuit()
    {
    }


    private void SendPlayerChangedNtf()
    {
        // An event with no subscribers is null, so it is only invoked when something registered.
        if (characterChangeNtf != null)
        {
            characterChangeNtf();
        }
    }

    /// <summary>
    /// Returns true without reloading (only logging) when Id is already current, true after a full
    /// EnablePlayer when Id is stored, and false otherwise. A switch therefore also moves the
    /// player to the start point and spends pet uses.
    /// </summary>
    public bool SwitchCharacter(Characters Id)
    {
        if (CurrentPlayer == Id)
        {
            PersonalLog.LogError("SwitchCharacter||CurrentPlayer aready use!");
            return true;
        }

        if (Character.Count > 0 && Character.ContainsKey(Id) == true)
        {
            CurrentPlayer = Id;
            EnablePlayer(CurrentPlayer);
            return true;
        }

        PersonalLog.LogError("SwitchCharacter||CurrentPlayer not find!");
        return false;
    }

    /// <summary>
    /// On false, info is left as the caller passed it. Example: with CurrentPlayer Qing,
    /// GetPlayerInfo(ref x) fills x with Qing's stored copy.
    /// </summary>
    public bool GetPlayerInfo(ref CharacterInf info, Characters Id = Characters.DefaultPlayer4)
    {
        if (Id == Characters.DefaultPlayer4)
        {
            Id = CurrentPlayer;
        }

        if (Character.Count > 0 && Character.ContainsKey(Id) == true)
        {
            info = Character[Id];
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Handlers are combined, so registering the same delegate twice makes it run twice per change.
    /// </summary>
    public void RegCharacterChangeNtf(PlayerChangedNtf ntf)
    {
        characterChangeNtf += ntf;
    }

    public Transform RevivePt;


    /// <summary>
    /// Installs Id at the revive point's x and z while keeping the current height, then restarts
    /// animation, followers, AI, role usage, pet and HP tracking. Unlike EnablePlayer it neither
    /// saves the choice nor spends pet uses.
    /// </summary>
    public void ReviveWithPlayer(Characters Id)
    {
        if (IsTlDie)
        {
            IsTlDie = false;
        }

        SkillHint.Instance.ShowHint(Id);
        if (Id != Characters.Normal)
        {
            TLUI.Instance.SkillSlider.SetActive(true);
        }

        var temppos = CurrentPlayerinfo.transform.localPosition;
        temppos.y = -0.8025f;
        //不用回对象池比较方便吧
        if (CurrentPlayerinfo.transform != null)
        {
            CurrentPlayerinfo.transform.gameObject.SetActive(false);
            // Moves the follower container (parent of ZombiePt[0]) under the outgoing character,
            // then takes that character out from under this manager, so the container leaves with
            // it.
            CurrentPlayerinfo.ZombiePt[0].parent.parent = CurrentPlayerinfo.transform;
            CurrentPlayerinfo.transform.parent = transform.parent;
        }

        // If Id is not stored this block is skipped, and every step after it re-activates and
        // works on the outgoing character.
        if (Character.Count > 0 && Character.ContainsKey(Id) == true)
        {
            CurrentPlayerinfo.mPCtr = mPlayerctrl;
            CurrentPlayerinfo.Name = Character[Id].Name;
            CurrentPlayerinfo.ID = Id;
            CurrentPlayerinfo.transform = Character[Id].transform;
            CurrentPlayer = Id;

            // Only x and z come from RevivePt: manager at (3, 2, 40) and RevivePt at (0, 0, 55)
            // give (0, 2, 55).
            Vector3 endpt = transform.position;
            endpt.x = RevivePt.position.x;
            endpt.z = RevivePt.position.z;

            transform.position = endpt;

            CurrentPlayerinfo.transform.parent = transform;
            CurrentPlayerinfo.transform.localPosition = Vector3.zero;
            CurrentPlayerinfo.transform.localEulerAngles = Vector3.zero;

            CurrentPlayerinfo.Thpctr = Character[Id].Thpctr;

            // Copies the outgoing camera's height and distance onto the incoming camera, so
            // framing is unchanged by the swap; this must run before ThpCam is replaced on the
            // next line.
            Character[Id].ThpCam.height = CurrentPlayerinfo.ThpCam.height;
            Character[Id].ThpCam.distance = CurrentPlayerinfo.ThpCam.distance;

            CurrentPlayerinfo.ThpCam = Character[Id].ThpCam;

            CurrentPlayerinfo.anim = Character[Id].anim;
            CurrentPlayerinfo.ZombiePt = Character[Id].ZombiePt;
            CurrentPlayerinfo.ChildZombieAnim = Character[Id].ChildZombieAnim;
            CurrentPlayerinfo.Qizi = Character[Id].Qizi;
            CurrentPlayerinfo.WingObj = Character[Id].WingObj;
            CurrentPlayerinfo.YunEffect = Character[Id].YunEffect;

            CurrentPlayerinfo.EnergeEff = Character[Id].EnergeEff;
            CurrentPlayerinfo.PetParent = Character[Id].PetParent;
            CurrentPlayerinfo.DgWingParent = Character[Id].DgWingParent;
            CurrentPlayerinfo.Rainbow = Character[Id].Rainbow;

            SendPlayerChangedNtf();
        }

        // Instance is this manager, so this is the same struct filled above.
        Instance.CurrentPlayerinfo.ChildZombieAnim.CrossFade("PlayerRt");
        TouchScreen.ZombieClose = 1;
        CurrentPlayerinfo.transform.GetComponent<ZombieFallow>().Open();
        HPAndRMove.Instance.CheckOpenAndCloseSprite();
        CurrentPlayerinfo.Thpctr.gravity = tempGravity;
        CurrentPlayer = Id;
        CurrentPlayerinfo.Qizi.animation.Play("Run");
        CurrentPlayerinfo.transform.gameObject.SetActive(true);
        CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        PlayerCtr.Instance.ForwardSpeed = 5f;

        AIMgr.Instance.EnableAI(PlayerAI.UnderRun, ZombieType.ZombieNormal);

        // Maps the character to its role record: Jackson uses SantaClaus and Qing ChinaZombie;
        // Normal and Turtle record no role.
        switch (Id)
        {
            case Characters.Peri:
                RoleUpgradePetDataMgr.Instance.useRole(RoleType.Peri);
                break;
            case Characters.Police:
                RoleUpgradePetDataMgr.Instance.useRole(RoleType.Police);
                break;
            case Characters.Jackson:
                RoleUpgradePetDataMgr.Instance.useRole(RoleType.SantaClaus);
                break;
            case Characters.Qing:
                RoleUpgradePetDataMgr.Instance.useRole(RoleType.ChinaZombie);
                break;
        }

        // PetAnimalType is converted to PetType by numeric value, so the two enums must keep
        // matching numbers.
        PetAnimalType CurrentPet = PlayerDataMgr.Instance.GetCurrentPetType();
        if (CurrentPet != PetAnimalType.Default)
        {
            PetMgr.Instance.EnablePet(
                CurrentPlayerinfo.PetParent.transform, (PetType) CurrentPet);
        }

        //重生初始化血量到正常值 开始计算血量
        PlayerHPMgr.Instance.EnableHP();
        PlayerHPMgr.Instance.StartCalcHp();

        TweenCam.Instance.AssginCam();
    }

    /// <summary>
    /// Puts the manager at the start point and the camera 10 up and 10 back with the same rotation:
    /// a start point at (0, 0, 0) puts the camera at (0, 10, -10).
    /// </summary>
    public void ResetPlayerPos()
    {
        transform.position = PlayerOriPoint.position;
        transform.eulerAngles = PlayerOriPoint.eulerAngles;

        Camera.main.transform.eulerAngles = PlayerOriPoint.eulerAngles;
        Camera.main.transform.position = PlayerOriPoint.position + new Vector3(0, 10, -10);

        Debug.LogError("Reset Pos =============");
    }

    /// <summary>
    /// Starts a run: places the manager at the start point, installs Id as ReviveWithPlayer does,
    /// saves the choice, spends one use of each pet in use and clears leftover followers.
    /// </summary>
    public void EnablePlayer(Characters Id)
    {
        SkillHint.Instance.ShowHint(Id);
        // Falls back to CellMgr's start point; ResetPlayer instead looks up the "StartPt" tag.
        if (PlayerOriPoint == null)
        {
            PlayerOriPoint = CellMgr.Instance.StartPt;
        }

        int dir = 1;
        if (MainMenu.Instance.CurrentSelectSceneType == UnlockSceneType.City)
        {
        }

        transform.position = PlayerOriPoint.position;
        transform.eulerAngles = PlayerOriPoint.eulerAngles * dir;

        Camera.main.transform.eulerAngles = PlayerOriPoint.eulerAngles * dir;
        // The camera goes to the start point itself, without the (0, 10, -10) offset used by
        // ResetPlayer and ResetPlayerPos.
        Camera.main.transform.position = PlayerOriPoint.position;

        if (CurrentPlayerinfo.transform != null)
        {
            CurrentPlayerinfo.transform.gameObject.SetActive(false);
            CurrentPlayerinfo.ZombiePt[0].parent.parent = CurrentPlayerinfo.transform;
            CurrentPlayerinfo.transform.parent = transform.parent;
        }

        if (Character.Count > 0 && Character.ContainsKey(Id) == true)
        {
            CurrentPlayerinfo.mPCtr = mPlayerctrl;
            CurrentPlayerinfo.Name = Character[Id].Name;
            CurrentPlayerinfo.ID = Id;
            CurrentPlayerinfo.transform = Character[Id].transform;
            CurrentPlayer = Id;

            CurrentPlayerinfo.transform.parent = transform;
            CurrentPlayerinfo.transform.localPosition = Vector3.zero;
            CurrentPlayerinfo.transform.localEulerAngles = Vector3.zero;

            CurrentPlayerinfo.Thpctr = Character[Id].Thpctr;
            CurrentPlayerinfo.ThpCam = Character[Id].ThpCam;
            CurrentPlayerinfo.anim = Character[Id].anim;
            CurrentPlayerinfo.ZombiePt = Character[Id].ZombiePt;
            CurrentPlayerinfo.ChildZombieAnim = Character[Id].ChildZombieAnim;
            CurrentPlayerinfo.Qizi = Character[Id].Qizi;
            CurrentPlayerinfo.WingObj = Character[Id].WingObj;
            CurrentPlayerinfo.YunEffect = Character[Id].YunEffect;
            CurrentPlayerinfo.EnergeEff = Character[Id].EnergeEff;
            CurrentPlayerinfo.Rainbow = Character[Id].Rainbow;
            CurrentPlayerinfo.PetParent = Character[Id].PetParent;
            CurrentPlayerinfo.DgWingParent = Character[Id].DgWingParent;

            SendPlayerChangedNtf();
        }

        // Activates the follower container of whichever character is now installed.
        CurrentPlayerinfo.ZombiePt[0].parent.gameObject.SetActive(true);

        Instance.CurrentPlayerinfo.ChildZombieAnim.CrossFade("PlayerRt");
        TouchScreen.ZombieClose = 1;
        HPAndRMove.Instance.CheckOpenAndCloseSprite();
        CurrentPlayerinfo.Thpctr.gravity = tempGravity;
        CurrentPlayer = Id;
        CurrentPlayerinfo.Qizi.animation.Play("Run");
        TweenCam.Instance.InitCamAngle(1);
        CurrentPlayerinfo.transform.gameObject.SetActive(true);
        CurrentPlayerinfo.transform.FindChild("Quad").gameObject.SetActive(false);
        // Saved as the enum's number, e.g. Qing is stored as 3.
        SPPrefs.SetInt("currentCharacter", (int) CurrentPlayer);
        CurrentPlayerinfo.transform.GetComponent<ZombieFallow>().Open();


        PetAnimalType CurrentPet = PlayerDataMgr.Instance.GetCurrentPetType();
        // Pet types 0 to 2: each one in use with uses left loses one per run, e.g. 3 becomes 2
        // while 0 stays 0. ResetPlayer later drops the use state of pets at 0 that are not active.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerDataMgr.Instance.GetPetUseState((PetAnimalType) i) &&
                PlayerDataMgr.Instance.GetPetUseTimes((PetAnimalType) i) > 0)
            {
                PlayerDataMgr.Instance.SetPetUseTimes((PetAnimalType) i,
                    PlayerDataMgr.Instance.GetPetUseTimes((PetAnimalType) i) - 1);
            }
        }

        // Counts consecutive runs started with the same pet, Default included.
        if (CurrentPet == LastPetType)
        {
            introduceMgr.Instance.LowPetUseCnt++;
        }
        else
        {
            LastPetType = CurrentPet;
        }

        if (CurrentPet != PetAnimalType.Default)
        {
            PetMgr.Instance.EnablePet(
                CurrentPlayerinfo.PetParent.transform, (PetType) CurrentPet);
        }

        // Removes only the first child of each point after 0.1 s; there is no bounds check, so
        // ZombiePt needs at least 20 entries.
        for (int i = 0; i < 20; i++)
        {
            if (CurrentPlayerinfo.ZombiePt[i].childCount > 0)
            {
                Destroy(CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject, 0.1f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public bool resetWaypointForRevive(Transform rebonPt)
    {
        return false;
    }

    /// <summary>
    /// Only hides the character; re-parenting and position are restored later by ResetPlayer or the
    /// next swap.
    /// </summary>
    public void PlayerDie()
    {
        CurrentPlayerinfo.transform.gameObject.SetActive(false);
    }


    /// <summary>
    /// Runs between runs: expires a used-up role or pet, moves everything back to the start point,
    /// resets HP, AI and the controller, and strips leftover particles and followers.
    /// </summary>
    public void ResetPlayer()
    {
        switch (Instance.CurrentPlayer)
        {
            // Each role case works alike: with zero uses left and the role not active, the role
            // reverts to Normal and ActiveZombie(1) runs. Normal and Turtle match no case.
            case Characters.Peri:
                if (PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Peri) == 0 &&
                    !PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Peri)) //当前角色使用一次后重置成小僵尸
                {
                    PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Normal);
                    ZombieShowPlay.Instance.ActiveZombie(1);
                }

                break;
            case Characters.Police:
                if (PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Police) == 0 &&
                    !PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Police)) //当前角色使用一次后重置成小僵尸
                {
                    PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Normal);
                    ZombieShowPlay.Instance.ActiveZombie(1);
                }

                break;
            case Characters.Jackson:
                if (PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.SantaClaus) == 0 &&
                    !PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.SantaClaus)) //当前角色使用一次后重置成小僵尸
                {
                    PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Normal);
                    ZombieShowPlay.Instance.ActiveZombie(1);
                }

                break;
            case Characters.Qing:
                if (PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.ChinaZombie) == 0 &&
                    !PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.ChinaZombie)) //当前角色使用一次后重置成小僵尸
                {
                    PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Normal);
                    ZombieShowPlay.Instance.ActiveZombie(1);
                }

                break;
        }

        // Pet types 0 to 2 in use, not active and out of uses trigger SetPetNoUseState, which
        // takes no type, so it runs once per qualifying pet.
        for (int i = 0; i < 3; i++)
        {
            if (PlayerDataMgr.Instance.GetPetUseState((PetAnimalType) i) &&
                PlayerDataMgr.Instance.GetCurrentPetActiveState((PetAnimalType) i)==false &&
                PlayerDataMgr.Instance.GetPetUseTimes((PetAnimalType) i) == 0)
            {
                PlayerDataMgr.Instance.SetPetNoUseState();
            }
        }


        Debug.LogError("ResetReset! ");

        CellSceneMgr.Instance.ResetSceneType();

        ZombieHide = false;
        CurrentPlayerinfo.transform.gameObject.SetActive(false);

        // FindWithTag returns null when nothing has the tag, and the .transform access would then
        // throw.
        if (PlayerOriPoint == null)
        {
            PlayerOriPoint = GameObject.FindWithTag("StartPt").transform;
        }

        transform.position = PlayerOriPoint.position;
        transform.eulerAngles = PlayerOriPoint.eulerAngles;

        Camera.main.transform.eulerAngles = PlayerOriPoint.eulerAngles;
        Camera.main.transform.position = PlayerOriPoint.position + new Vector3(0, 10, -10);

        PlayerHPMgr.Instance.Reset();

        AIMgr.Instance.Reset();

        Instance.CurrentPlayerinfo.ChildZombieAnim.CrossFade("PlayerRt");

        PlayerSideMove.dis = 0;

        // Instantiated copies of prefabs named run and die get these "(Clone)" names; the run copy
        // goes after 0.1 s, the die copy at once.
        Transform runpart = Instance.CurrentPlayerinfo.transform.FindChild("run(Clone)");
        if (runpart != null)
        {
            Destroy(runpart.gameObject, 0.1f);
        }

        var diePart = Instance.CurrentPlayerinfo.transform.FindChild("die(Clone)");
        if (diePart != null)
        {
            Destroy(diePart.gameObject);
        }

        // Restores the player layer in case it was changed during the run.
        if (CurrentPlayerinfo.transform.gameObject.layer != GameLayer.PlayerLayer)
        {
            CurrentPlayerinfo.transform.gameObject.layer = GameLayer.PlayerLayer;
        }

        for (int i = 0; i < 20; i++)
        {
            if (CurrentPlayerinfo.ZombiePt[i].childCount > 0)
            {
                Destroy(CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject, 0.1f);
            }
        }

        // CurrentPlayer is reread from saved data, but CurrentPlayerinfo keeps pointing at the
        // character just hidden until the next EnablePlayer.
        CurrentPlayer = PlayerDataMgr.Instance.GetCurrentUseRole();
        ForceChangeSpeed = false;
        PlayerCtr.Instance.Reset();

        IsTlDie = false;
    }

    /// <summary>
    /// Key is "Characters" plus the enum name, e.g. "CharactersPeri"; Jackson and WastelandSurvivor
    /// share a value and so a key.
    /// </summary>
    public void UnLockPlayer(Characters Id)
    {
        string tempstr = "Characters" + Id.ToString();
        SPPrefs.SetInt(tempstr, 1);
    }

    /// <summary>
    /// True means locked: the key is missing or still 0.
    /// </summary>
    public bool CheckLock(Characters Id)
    {
        string tempstr = "Characters" + Id.ToString();
        if (SPPrefs.GetInt(tempstr, 0) == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Counts points with a ZombieDie on the point or below it; GetComponentInChildren skips
    /// inactive objects by default, so hidden followers are not counted.
    /// </summary>
    public int GetFallowZombieCnt()
    {
        int count = 0;
        for (int i = 0; i < 20; i++)
        {
            if (Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>() != null) //跟随僵尸全死剩下一帧的时候僵尸变身了
            {
                count += 1;
            }
        }

        return count;
    }

    /// <summary>
    /// If already hidden, hides again without setting the flag or calling BossClose and returns
    /// false; otherwise runs the full hide and returns true. Coroutines are started by name, so
    /// renaming the methods breaks these calls without a compile error.
    /// </summary>
    public bool HideZombieFallow()
    {
        if (ZombieHide == true)
        {
            StartCoroutine("HideWithOutAction");
            return false;
        }

        StartCoroutine("CloseAndHideFallow");
        return true;
    }

    /// <summary>
    /// Mirror of HideZombieFallow: false and a plain re-show when not hidden, true and the full
    /// show with BossOpen otherwise.
    /// </summary>
    public bool ShowZombieFallow()
    {
        if (ZombieHide == false)
        {
            StartCoroutine("showWithOutAction");
            return false;
        }

        StartCoroutine("OpenAndShowFallow");
        return true;
    }

    /// <summary>
    /// Unity treats a yielded int as a one-frame wait, so each point with a follower costs two
    /// frames and each other point one: 5 followers among 20 points take 25 frames.
    /// </summary>
    private IEnumerator showWithOutAction()
    {
        for (int i = 0; i < 20; i++)
        {
            if (Instance.CurrentPlayerinfo.ZombiePt[i] != null)
            {
                ZombieDie Zd = Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
                if (Zd != null)
                {
                    if (Zd.ZombieDead == true)
                    {
                        // Destroy is deferred by 0.1 s, so the next line still reaches a live
                        // object.
                        Destroy(Zd.gameObject, 0.1f);
                    }

                    Zd.transform.localPosition = Vector3.zero;
                }

                if (Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                {
                    Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(true);
                    yield return 100;
                }

                yield return 1;
            }
        }
    }

    /// <summary>
    /// Same steps as HideWithOutAction but all in one call, with no null check on the points and no
    /// change to ZombieHide.
    /// </summary>
    public void ForceHideFallow()
    {
        for (int i = 0; i < 20; i++)
        {
            ZombieDie Zd = Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
            if (Zd != null)
            {
                if (Zd.ZombieDead == true)
                {
                    Destroy(Zd.gameObject, 0.1f);
                }

                Zd.transform.localPosition = Vector3.zero;
            }

            if (Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
            {
                Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    private IEnumerator HideWithOutAction()
    {
        for (int i = 0; i < 20; i++)
        {
            if (Instance.CurrentPlayerinfo.ZombiePt[i] != null)
            {
                ZombieDie Zd = Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
                if (Zd != null)
                {
                    if (Zd.ZombieDead == true)
                    {
                        Destroy(Zd.gameObject, 0.1f);
                    }

                    Zd.transform.localPosition = Vector3.zero;
                }

                if (Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                {
                    Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(false);
                    yield return 100;
                }

                yield return 1;
            }
        }
    }

    public void SlowFallow()
    {
        HideZombieFallow();
    }

    public void StopSlow()
    {
        HPAndRMove.Instance.OpenAndColse();
        Instance.CurrentPlayerinfo.ChildZombieAnim.CrossFade("PlayerRt");
    }

    /// <summary>
    /// The flag is set first, so a Hide call while this runs takes the plain path; BossClose runs
    /// only after all 20 points are handled.
    /// </summary>
    private IEnumerator CloseAndHideFallow()
    {
        ZombieHide = true;
        for (int i = 0; i < 20; i++)
        {
            if (Instance.CurrentPlayerinfo.ZombiePt[i] != null)
            {
                ZombieDie Zd = Instance.CurrentPlayerinfo.ZombiePt[i].GetComponentInChildren<ZombieDie>();
                if (Zd != null)
                {
                    if (Zd.ZombieDead == true)
                    {
                        Destroy(Zd.gameObject, 0.1f);
                    }

                    Zd.transform.localPosition = Vector3.zero;
                }

                if (Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
                {
                    Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(false);
                    yield return 100;
                }

                yield return 1;
            }
        }

        TouchScreen.Instance.BossClose();
    }

    /// <summary>
    /// Clears the flag first, then moves every point to the ZombieFallow's first anim point before
    /// showing it; dead followers are not removed here.
    /// </summary>
    private IEnumerator OpenAndShowFallow()
    {
        ZombieHide = false;

        ZombieFallow zf = Instance.CurrentPlayerinfo.transform.GetComponent<ZombieFallow>();

        for (int i = 0; i < 20; i++)
        {
            Instance.CurrentPlayerinfo.ZombiePt[i].position = zf.AnimPt[0].position;

            if (Instance.CurrentPlayerinfo.ZombiePt[i].childCount > 0)
            {
                Instance.CurrentPlayerinfo.ZombiePt[i].GetChild(0).gameObject.SetActive(true);
                yield return 100;
            }

            yield return 1;
        }

        // Short pause after the last point before BossOpen.
        yield return new WaitForSeconds(0.01f);

        TouchScreen.Instance.BossOpen();
    }

    public bool ForceChangeSpeed = false;
    public ForceChooseType _ForceChoosetype;

    public void ShowFastEff()
    {
        mFastEffect.transform.parent = CurrentPlayerinfo.transform;
        // The rotation is set while parented to the character, so the effect faces 180° from the
        // character's facing; re-parenting on the next line keeps that world rotation.
        mFastEffect.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        mFastEffect.transform.parent = transform;
        mFastEffect.transform.localScale = Vector3.one;
        mFastEffect.transform.localPosition = Vector3.zero;
        mFastEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Moves the effect back under the manager so it stays behind when the character is detached or
    /// swapped.
    /// </summary>
    public void HideFasteff()
    {
        mFastEffect.transform.parent = transform;
        mFastEffect.gameObject.SetActive(false);
    }
}
