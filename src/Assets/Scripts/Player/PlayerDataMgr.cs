/*
 * Wraps the player's saved values as static or instance properties over SPPrefs keys, and keeps
 * the current run's counters in static fields. Run counters are zeroed by ResetSingleData and
 * added to the saved totals through AddStaticData or Postdata. Day counters zero themselves when
 * the date changes. Role, pet and map states are 0/1 ints under keys built from enum names.
 * GetKept and SetKept map a Datatype to its saved property, and any type other than gold, gems or
 * hearts goes to the zombie total.
 */
using System;
using UnityEngine;

// The player's data: kept values in SPPrefs (under the keys the other scripts use), this run's counters in statics.
public class PlayerDataMgr : MonoBehaviour
{
    public static PlayerDataMgr Instance;

    public static int GoldNum { get { return SPPrefs.GetInt("Gold", 0); } set { SPPrefs.SetInt("Gold", value); } }
    public static int GemsNum { get { return SPPrefs.GetInt("Jewel", 0); } set { SPPrefs.SetInt("Jewel", value); } }
    /// <summary>
    /// An unset value reads as 5, the same as OfflineReward.MaxHeart, so a new player starts full.
    /// </summary>
    public static int PlayerHearts { get { return SPPrefs.GetInt("PlayerHearts", 5); } set { SPPrefs.SetInt("PlayerHearts", value); } }
    public static int TotalDis { get { return SPPrefs.GetInt("TotalDis", 0); } set { SPPrefs.SetInt("TotalDis", value); } }
    public static int TotalZombieNum { get { return SPPrefs.GetInt("TotalZombieNum", 0); } set { SPPrefs.SetInt("TotalZombieNum", value); } }
    public static int TotaluseTools { get { return SPPrefs.GetInt("TotaluseTools", 0); } set { SPPrefs.SetInt("TotaluseTools", value); } }
    public static int TotalBuyRole { get { return SPPrefs.GetInt("TotalBuyRole", 0); } set { SPPrefs.SetInt("TotalBuyRole", value); } }

    // This run
    public static float SingleDistance;
    /// <summary>
    /// Static, so these live across scenes until ResetSingleData zeroes them at the start of a run.
    /// </summary>
    public static int SingleScore, SingleZombieNum, SingleGold, SingleGems, SingleBoss, SingleObsCnt, SingleJumpCnt, SingleEnergeFull, SingleUseTools;
    /// <summary>
    /// The three allowances are set by ResetSingleData from the tools' upgrade levels, and
    /// SceneDistance and LastSceneDistance are zeroed there as well.
    /// </summary>
    public static int RebonNuminSingleGame, WingNuminSingleGame, WillNuminSingleGame, SceneDistance, LastSceneDistance;

    // Today's counts, zeroed when the day changes
    static readonly string[] DayKeys = { "SingCgDay", "SingTZDay", "SingUpgradeRole", "SingUpgradeTools" };
    /// <summary>
    /// Each read goes through DayCnt, so the first read on a new day zeroes all four counts before
    /// it returns.
    /// </summary>
    public static int SingCgDay { get { return DayCnt("SingCgDay"); } }
    public static int SingTZDay { get { return DayCnt("SingTZDay"); } }
    public static int SingUpgradeRole { get { return DayCnt("SingUpgradeRole"); } }
    public static int SingUpgradeTools { get { return DayCnt("SingUpgradeTools"); } }

    // Account
    public string UserId { get { return SPPrefs.GetString("UserId"); } set { SPPrefs.SetString("UserId", value); } }
    public string UserName { get { return SPPrefs.GetString("UserName"); } set { SPPrefs.SetString("UserName", value); } }
    public string Icon { get { return SPPrefs.GetString("Icon"); } set { SPPrefs.SetString("Icon", value); } }
    public string IsFirstTimeLogin { get { return SPPrefs.GetString("IsFirstTimeLogin"); } set { SPPrefs.SetString("IsFirstTimeLogin", value); } }
    public string HasInit { get { return SPPrefs.GetString("HasInit"); } set { SPPrefs.SetString("HasInit", value); } }
    public string UserCreateSuccess { get { return SPPrefs.GetString("UserCreateSuccess"); } set { SPPrefs.SetString("UserCreateSuccess", value); } }
    /// <summary>
    /// Stored as an int 0/1 but exposed as a string; setting any value other than "1" saves 0.
    /// </summary>
    public string HasCreateUser { get { return SPPrefs.GetInt("IsCreateUser", 0) == 1 ? "1" : "0"; } set { SPPrefs.SetInt("IsCreateUser", value == "1" ? 1 : 0); } }
    public string IsBuyNewerBigGift { get { return SPPrefs.GetString("IsBuyNewerBigGift", "0"); } set { SPPrefs.SetString("IsBuyNewerBigGift", value); } }
    /// <summary>
    /// Read-only view of the flag that OfflineReward.SetinfinitPlay writes; 1 means ReduceOneHeart
    /// takes no heart.
    /// </summary>
    public int Unlimited { get { return SPPrefs.GetInt("InfinitPlay", 0); } }
    public string TempIcon;
    public int IsFirstIn;

    // This session
    public bool IsFreeLottery, IsLoadLocalNotice, IsStartGame, DisplayGift;
    public bool IsNormalUIStyle = true, IsDisplayNetException = true, IsAllowExit = true;

    // RoleType Normal..ChinaZombie are these characters; a bought role is an unlocked character ("Characters{Id}")
    static readonly Characters[] RoleCharacters = { Characters.Normal, Characters.Police, Characters.Peri, Characters.Jackson, Characters.Qing };

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Adds to this run's counters, except hearts, which change the saved count at once. Any
    /// Datatype not listed here is ignored.
    /// </summary>
    public void AddSingleData(Datatype type, int num = 1)
    {
        switch (type)
        {
            case Datatype.Gold: SingleGold += num; break;
            case Datatype.Gems: SingleGems += num; break;
            case Datatype.Zombie: SingleZombieNum += num; break;
            case Datatype.Heart: PlayerHearts += num; break;
        }
    }

    /// <summary>
    /// Reads the saved value through GetKept and writes back the sum; a negative num subtracts.
    /// </summary>
    public void AddStaticData(Datatype type, int num)
    {
        SetKept(type, GetKept(type) + num);
    }

    /// <summary>
    /// Deducts only when enough is saved, and writes nothing on false: with 30 gold, Spend(Gold,
    /// 50) returns false and leaves 30.
    /// </summary>
    public bool Spend(Datatype type, int num)
    {
        int kept = GetKept(type);
        if (kept < num)
        {
            return false;
        }
        SetKept(type, kept - num);
        return true;
    }

    // A run's gold and gems go into the kept amounts
    public void Postdata(Datatype type, int num)
    {
        AddStaticData(type, num);
    }

    public void AddHeart(int num)
    {
        PlayerHearts += num;
    }

    /// <summary>
    /// Datatype.Zombie and any unlisted type read the saved zombie total.
    /// </summary>
    static int GetKept(Datatype type)
    {
        switch (type)
        {
            case Datatype.Gold: return GoldNum;
            case Datatype.Gems: return GemsNum;
            case Datatype.Heart: return PlayerHearts;
            default: return TotalZombieNum;
        }
    }

    static void SetKept(Datatype type, int num)
    {
        switch (type)
        {
            case Datatype.Gold: GoldNum = num; break;
            case Datatype.Gems: GemsNum = num; break;
            case Datatype.Heart: PlayerHearts = num; break;
            default: TotalZombieNum = num; break;
        }
    }

    public void ResetSingleData()
    {
        SingleDistance = 0;
        SingleScore = SingleZombieNum = SingleGold = SingleGems = SingleBoss = SingleObsCnt = SingleJumpCnt = SingleEnergeFull = SingleUseTools = 0;
        SceneDistance = LastSceneDistance = 0;
        // Per-run allowances of the wing and will the run will use (FastWing, DeathRun pick them in this order)
        WingNuminSingleGame = GetPropLevelUseTimes(GetPurchasedPropNum(ToolsInshopType.DWing) > 0 ? ToolsInshopType.DWing : ToolsInshopType.RWing);
        WillNuminSingleGame = GetPropLevelUseTimes(GetPurchasedPropNum(ToolsInshopType.GWill) > 0 ? ToolsInshopType.GWill : ToolsInshopType.DWill);
        RebonNuminSingleGame = GetPropLevelUseTimes(ToolsInshopType.Rebon);
    }

    // A run started on a later map starts one difficulty step (400 m of GameManger's levels) further per map
    public void SceneAddtiveDis(int mapIndex)
    {
        // Subtracts 400 for each map up to and including this one: with SingleDistance 0 and map
        // index 2, it stores -1200.
        LastSceneDistance = (int)SingleDistance - 400 * (mapIndex + 1);
    }

    /// <summary>
    /// Saves a new best only when this run's score beats the stored one, then returns the best, so
    /// this call is also where a new record is written.
    /// </summary>
    public int GetHighestScore()
    {
        int highest = SPPrefs.GetInt("HighestScore", 0);
        if (SingleScore > highest)
        {
            highest = SingleScore;
            SPPrefs.SetInt("HighestScore", highest);
        }
        return highest;
    }

    /// <summary>
    /// Compares today's yyyyMMdd against "DayCntDate". When they differ, all four DayKeys are
    /// zeroed and the date is saved before the requested key is read, so the first read or add on a
    /// new day starts at 0.
    /// </summary>
    static int DayCnt(string key)
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        if (SPPrefs.GetString("DayCntDate") != today)
        {
            foreach (string k in DayKeys)
            {
                SPPrefs.SetInt(k, 0);
            }
            SPPrefs.SetString("DayCntDate", today);
        }
        return SPPrefs.GetInt(key, 0);
    }

    /// <summary>
    /// Each add reads through DayCnt first, so a count left from an earlier day is cleared before
    /// num is added.
    /// </summary>
    public void AddDayCgCnt(int num) { SPPrefs.SetInt("SingCgDay", DayCnt("SingCgDay") + num); }
    public void AddDayTzCnt(int num) { SPPrefs.SetInt("SingTZDay", DayCnt("SingTZDay") + num); }
    public void AddDayRoleUpGradeCnt(int num) { SPPrefs.SetInt("SingUpgradeRole", DayCnt("SingUpgradeRole") + num); }
    public void AddDayToolsUpGradeCnt(int num) { SPPrefs.SetInt("SingUpgradeTools", DayCnt("SingUpgradeTools") + num); }

    public bool GetVIPActiveState() { return SPPrefs.GetInt("VIP", 0) == 1; }
    public void SetVIPActiveState(bool active) { SPPrefs.SetInt("VIP", active ? 1 : 0); }

    /// <summary>
    /// The key is the enum member's name, which is how BackpackMgr can show counts by enum index.
    /// </summary>
    public int GetPurchasedPropNum(ToolsInshopType type) { return SPPrefs.GetInt(type.ToString(), 0); }

    // Uses allowed in one run at the tool's upgrade level (Json/PropertyUpdate); tools without levels have no limit
    public int GetPropLevelUseTimes(ToolsInshopType type)
    {
        UpdateToolType tool;
        switch (type)
        {
            case ToolsInshopType.BigMedical: tool = UpdateToolType.BigBo; break;
            case ToolsInshopType.UViruses: tool = UpdateToolType.Uv; break;
            case ToolsInshopType.RainBow: tool = UpdateToolType.RainBow; break;
            case ToolsInshopType.DWill: tool = UpdateToolType.deathWill; break;
            case ToolsInshopType.MageNet: tool = UpdateToolType.Magnet; break;
            case ToolsInshopType.DWing: tool = UpdateToolType.DemoWing; break;
            case ToolsInshopType.GWill: tool = UpdateToolType.golftWill; break;
            default: return int.MaxValue;
        }
        object info = ToolsUpdate.Instance.GetToolUpdateInfo(tool, SPPrefs.GetInt(tool + "_LV", 0));
        return (int)info.GetType().GetField("Utine_OneRun").GetValue(info);
    }

    /// <summary>
    /// Role values below RoleCharacters.Length use the matching Characters name, so role 1 gives
    /// "CharactersPolice"; later roles use their own name. This makes role unlock states share keys
    /// with CheckCharacterIfLock.
    /// </summary>
    static string RoleActiveKey(RoleType role)
    {
        return "Characters" + ((int)role < RoleCharacters.Length ? RoleCharacters[(int)role].ToString() : role.ToString());
    }

    /// <summary>
    /// True means unlocked; Normal reads as unlocked until a value is saved.
    /// </summary>
    public bool CheckCharacterIfLock(Characters id) { return SPPrefs.GetInt("Characters" + id, id == Characters.Normal ? 1 : 0) == 1; }
    public bool GetCurrentRoleActiveState(RoleType role) { return SPPrefs.GetInt(RoleActiveKey(role), role == RoleType.Normal ? 1 : 0) == 1; }
    public void SetCurrentRoleActiveState(RoleType role, int state) { SPPrefs.SetInt(RoleActiveKey(role), state); }

    public bool GetCurrentRoleUseState(RoleType role) { return SPPrefs.GetInt(role + "UseState", role == RoleType.Normal ? 1 : 0) == 1; }

    /// <summary>
    /// Writes 1 for the chosen role and 0 for each other role before Default, so at most one is
    /// marked in use; then it sets PlayerManager's current player from that mark.
    /// </summary>
    public void SetCurrentRoleUseState(RoleType role)
    {
        for (RoleType r = RoleType.Normal; r < RoleType.Default; r++)
        {
            SPPrefs.SetInt(r + "UseState", r == role ? 1 : 0);
        }
        PlayerManager.Instance.CurrentPlayer = GetCurrentUseRole();
    }

    /// <summary>
    /// Checks only the first RoleCharacters.Length roles in order and returns Normal when none of
    /// them is marked in use.
    /// </summary>
    public Characters GetCurrentUseRole()
    {
        for (int i = 0; i < RoleCharacters.Length; i++)
        {
            if (GetCurrentRoleUseState((RoleType)i))
            {
                return RoleCharacters[i];
            }
        }
        return Characters.Normal;
    }

    public int GetCurrentRoleLevel(RoleType role) { return SPPrefs.GetInt(role + "Level", 0); }
    public void SetCurrentRoleLevel(RoleType role, int level) { SPPrefs.SetInt(role + "Level", level); }
    public int GetRoleUseTimes(RoleType role) { return SPPrefs.GetInt(role + "UseTimes", 0); }
    public void SetRoleUseTimes(RoleType role, int times) { SPPrefs.SetInt(role + "UseTimes", times); }

    /// <summary>
    /// Returns the first locked role in enum order, or Default when none is locked.
    /// </summary>
    public RoleType GetCurrentNeedLockRole()
    {
        for (RoleType r = RoleType.Normal; r < RoleType.Default; r++)
        {
            if (!GetCurrentRoleActiveState(r))
            {
                return r;
            }
        }
        return RoleType.Default;
    }

    /// <summary>
    /// Counts roles before Default whose unlock state is 0, with Normal unlocked by default.
    /// </summary>
    public int GetNeedLockRoleCount()
    {
        int count = 0;
        for (RoleType r = RoleType.Normal; r < RoleType.Default; r++)
        {
            if (!GetCurrentRoleActiveState(r))
            {
                count++;
            }
        }
        return count;
    }

    public bool GetCurrentPetActiveState(PetAnimalType pet) { return SPPrefs.GetInt("Pet" + pet + "ActiveState", 0) == 1; }
    public void SetCurrentPetActiveState(PetAnimalType pet, int state) { SPPrefs.SetInt("Pet" + pet + "ActiveState", state); }
    public bool GetPetUseState(PetAnimalType pet) { return SPPrefs.GetInt("Pet" + pet + "UseState", 0) == 1; }
    public int GetPetUseTimes(PetAnimalType pet) { return SPPrefs.GetInt("Pet" + pet + "UseTimes", 0); }
    public void SetPetUseTimes(PetAnimalType pet, int times) { SPPrefs.SetInt("Pet" + pet + "UseTimes", times); }

    /// <summary>
    /// Marks only the given pet in use; passing Default matches no pet and clears them all, which
    /// SetPetNoUseState relies on.
    /// </summary>
    public void SetPetUseState(PetAnimalType pet)
    {
        for (PetAnimalType p = PetAnimalType.One; p < PetAnimalType.Default; p++)
        {
            SPPrefs.SetInt("Pet" + p + "UseState", p == pet ? 1 : 0);
        }
    }

    public void SetPetNoUseState()
    {
        SetPetUseState(PetAnimalType.Default);
    }

    /// <summary>
    /// Returns the first pet marked in use, or Default when none is.
    /// </summary>
    public PetAnimalType GetCurrentPetType()
    {
        for (PetAnimalType p = PetAnimalType.One; p < PetAnimalType.Default; p++)
        {
            if (GetPetUseState(p))
            {
                return p;
            }
        }
        return PetAnimalType.Default;
    }

    /// <summary>
    /// Returns the first locked pet in enum order, or Default when every pet before Default is
    /// unlocked.
    /// </summary>
    public PetAnimalType GetCurrentNeedLockPet()
    {
        for (PetAnimalType p = PetAnimalType.One; p < PetAnimalType.Default; p++)
        {
            if (!GetCurrentPetActiveState(p))
            {
                return p;
            }
        }
        return PetAnimalType.Default;
    }

    public int GetNeedLockPetCount()
    {
        int count = 0;
        for (PetAnimalType p = PetAnimalType.One; p < PetAnimalType.Default; p++)
        {
            if (!GetCurrentPetActiveState(p))
            {
                count++;
            }
        }
        return count;
    }

    // Map n is unlocked when "Scene{n}Lock" is 1 (MapSelect, MapUnlock, CellSceneMgr); the first map is free
    public bool CheckIfSceneUnlocked(int id) { return SPPrefs.GetInt("Scene" + id + "Lock", id == 0 ? 1 : 0) == 1; }
    public bool GetSceneActiveState(UnlockSceneType scene) { return CheckIfSceneUnlocked((int)scene); }
    /// <summary>
    /// Writes the key CheckIfSceneUnlocked reads, taking the UnlockSceneType's int value as the map
    /// index.
    /// </summary>
    public void SetSceneActiveState(UnlockSceneType scene, int state) { SPPrefs.SetInt("Scene" + (int)scene + "Lock", state); }

    /// <summary>
    /// Starts from City and returns the first locked map, or Default when all are open.
    /// </summary>
    public UnlockSceneType GetCurrentNeedLockScene()
    {
        for (UnlockSceneType s = UnlockSceneType.City; s < UnlockSceneType.Default; s++)
        {
            if (!GetSceneActiveState(s))
            {
                return s;
            }
        }
        return UnlockSceneType.Default;
    }
}
