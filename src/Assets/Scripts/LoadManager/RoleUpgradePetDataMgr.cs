/*
 * Drives the role, upgrade and pet screens: at Start it reads per-role and per-pet sections from
 * the CharacterInfo JSON resource, fills the item widgets, caches each role's level tables and
 * applies the stored selections to the shared stat fields. Button handlers either use an owned (or
 * still usable) role or pet, or hand a purchase code to RoleBuySure or PetBuySure. The success
 * paths of those purchases mark ownership in PlayerDataMgr and refresh labels both here and in
 * RolePetDataMgr. Upgrading takes two steps: a RoleXUpgrade method records currentRoleUpgradeNo
 * and has roleUpgrade load the next level's cost, then RoleUpgradeSure spends that cost and
 * advances the stored level. The public stat fields are the result that GetPlayerUpgradeInfoData
 * copies out for gameplay.
 */
using System.Collections.Generic;
using KyleMiniJSON;
using UnityEngine;

public class RoleUpgradePetDataMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so other scripts' Start methods and this class's own test-mode buy path reach
	/// this component; a second instance replaces the first.
	/// </summary>
	public static RoleUpgradePetDataMgr Instance;

	/// <summary>
	/// Widget rows indexed by (int)RoleType; Start and getRoleData write slot (int)type directly,
	/// so the inspector order must follow the RoleType values, with one entry per type.
	/// </summary>
	public List<RoleItem>  RoleItemList = new List<RoleItem>();
	/// <summary>
	/// Indexed by (int)RoleType like RoleItemList, but only the five roles that have upgrade tables
	/// are written.
	/// </summary>
	public List<UpgradeItem> UpgradeItemList = new List<UpgradeItem>();
	/// <summary>
	/// Indexed by (int)PetAnimalType; getPetData writes slot (int)petType, so it needs one entry
	/// per pet type.
	/// </summary>
	public List<PetItem>     PetItemList=new List<PetItem>();

	/// <summary>
	/// Role button captions by (int)RoleType, rewritten by changeRoleLabelState and by the purchase
	/// success paths.
	/// </summary>
	public List<UILabel> RoleLabelList=new List<UILabel>();
    /// <summary>
    /// Upgrade button captions for the five upgradable roles, set from ownership and level by
    /// changeUpgradeState and roleUpgrade.
    /// </summary>
    public List<UILabel> UpgradeLabelList = new List<UILabel>();
	public List<UILabel> PetLabelList=new List<UILabel>();

	/// <summary>
	/// Buttons whose normalSprite is switched between "sjaj1" and "sjaj" together with the matching
	/// caption in the label lists above.
	/// </summary>
	public List<UIButton> RoleButtonList=new List<UIButton>();
    public List<UIButton> UpgradeButtonList = new List<UIButton>();
	public List<UIButton> PetButtonList=new List<UIButton>();

    [SerializeField]
    private UpgradeContent upgradeContent=null;

    [SerializeField]
    private List<UILabel> priceValueLab = new List<UILabel>();   //激活售价

    [SerializeField]
    private List<UILabel> petPriceValueLabList = new List<UILabel>();   //激活宠物售价

    [SerializeField]
    private List<UILabel> roleUseTimesLabList = new List<UILabel>();   //可使用role次数

    [SerializeField]
    private List<UILabel> petUseTimesLabList = new List<UILabel>();   //可使用pet次数

    [SerializeField]
    private GameObject jewelSpriteObj=null;

    /// <summary>
    /// Each role dictionary holds one object from "Roles" with keys such as Name, Stamina,
    /// ZombiesNum, MaxStamina, Volicity and a Levels map; every lookup below picks one of them
    /// through a RoleType switch, so all of them must be filled in Start before any other method
    /// runs.
    /// </summary>
    private Dictionary<string, object> normalRoleDic;//角色json数据根字典
    private Dictionary<string, object> policeRoleDic;
    private Dictionary<string, object> periRoleDic;
    private Dictionary<string, object> santaClausRoleDic;
    private Dictionary<string, object> chinaZombieRoleDic;
    private Dictionary<string, object> tortoiseRoleDic;

    /// <summary>
    /// Pet objects from "ZuoJi", one per PetAnimalType, read for Name, Info, BonusPoints and
    /// GoldPoints.
    /// </summary>
    private Dictionary<string, object> onePetDic;
    private Dictionary<string, object> twoPetDic;
    private Dictionary<string, object> threePetDic;

    /// <summary>
    /// Five entries built in Start; entry i holds the Levels objects of (RoleType)i for levels 1 to
    /// 10 at slots 0 to 9.
    /// </summary>
    private List<UpgradeInfo> roleUpgradeInfoList = new List<UpgradeInfo>();//角色升级对象
    [HideInInspector]
    public int CurrentRoleBuyNo = -1;
    /// <summary>
    /// Role shown on the upgrade panel, 0 Normal, 1 Police, 2 Peri, 3 SantaClaus, 4 ChinaZombie, as
    /// set by the RoleXUpgrade methods; RoleUpgradeSure switches on it, and -1 matches no case.
    /// </summary>
    private int currentRoleUpgradeNo = -1;
    [HideInInspector]
    public int CurrentPetBuyNo = -1;

    /// <summary>
    /// 角色升级后的数据
    /// </summary>
    [HideInInspector]
    public int TiNeng;
    /// <summary>
    /// TiNeng, MaxInfected, ScoreAdd and GoldAdd are written by useRole, and by roleUpgrade when
    /// the role shown is the one in use; ScoreAdd1 and GoldAdd1 come from usePet. All of them stay
    /// 0 until written and are copied out by GetPlayerUpgradeInfoData.
    /// </summary>
    [HideInInspector]
    public int MaxInfected;
    [HideInInspector]
    public float ScoreAdd;
    [HideInInspector]
    public float GoldAdd;
    [HideInInspector]
    public float ScoreAdd1;
    [HideInInspector]
    public float GoldAdd1;
    [HideInInspector]
    public float scoreAdd2;
    [HideInInspector]
    public float goldAdd2;

    /// <summary>
    /// roleUpgrade sets both costs from the next level's "PayGold" and "PayJewel" entries, and
    /// RoleUpgradeSure spends them; a value of 0 means that currency is not charged.
    /// </summary>
    private int ZombiePayAmount;//升级僵尸消耗数量
    private int jewelPayAmount;//升级宝石消耗数量

    /// <summary>
    /// Fixed values returned by GetCurrenEnergeNum and GetCurrentVolicity for the Tortoise role, in
    /// place of a JSON lookup.
    /// </summary>
    private int ShenguiEnergeNum = 55;
    private int ShenguiV = 50;
	
	void Awake(){
		// Assigned in Awake so Instance exists before any Start runs, this component's included.
		Instance=this;
	}

    // Use this for initialization
    void Start()
    {
        //加载角色
        normalRoleDic = loadRoleData(RoleType.Normal);
        // All six role dictionaries must be loaded before getRoleData runs, because it picks its
        // source from these fields; each loadRoleData call parses the whole resource again.
        policeRoleDic = loadRoleData(RoleType.Police);
        periRoleDic = loadRoleData(RoleType.Peri);
        santaClausRoleDic = loadRoleData(RoleType.SantaClaus);
        chinaZombieRoleDic=loadRoleData(RoleType.ChinaZombie);
        tortoiseRoleDic=loadRoleData(RoleType.Tortoise);
        // Shows each role at its stored level; the cast takes whatever int GetCurrentRoleLevel
        // returns. Tortoise is always shown at RoleLevel.One.
        getRoleData(RoleType.Normal, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Normal));
        getRoleData(RoleType.Police, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Police));
        getRoleData(RoleType.Peri, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Peri));
        getRoleData(RoleType.SantaClaus, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.SantaClaus));
        getRoleData(RoleType.ChinaZombie, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.ChinaZombie));
        getRoleData(RoleType.Tortoise, RoleLevel.One);

        //加载宠物
        onePetDic = loadPetData(PetAnimalType.One);
        twoPetDic = loadPetData(PetAnimalType.Two);
        threePetDic = loadPetData(PetAnimalType.Three);
        // Pet rows need only name and info text, so no level is involved.
        getPetData(PetAnimalType.One);
        getPetData(PetAnimalType.Two);
        getPetData(PetAnimalType.Three);

        //加载升级json数据
        for (int i = 0; i < 5; i++)
        {
            // Added first because UpgradeInfo's constructor pre-adds ten empty dictionaries; the
            // indexer assignment below replaces slot j and would throw ArgumentOutOfRangeException
            // on a list that lacks that slot.
            UpgradeInfo uInfo = new UpgradeInfo();
            roleUpgradeInfoList.Add(uInfo);
            for (int j = 0; j < 10; j++)
            {

                Dictionary<string, object> dic = new Dictionary<string, object>();
                // Slot j holds level j+1, e.g. j=0 reads Levels[((RoleLevel)1).ToString()]; i from
                // 0 to 4 covers the roles that loadUpgradeData handles, and it reads the role
                // dictionaries loaded above.
                roleUpgradeInfoList[i].RoleUpgradeDicList[j] = loadUpgradeData((RoleType)i, (RoleLevel)(j + 1));
            }
        }

        // Fills the upgrade list rows for the five upgradable roles; Tortoise has no row here.
        getRoleUpgradeData(RoleType.Normal, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Normal));
        getRoleUpgradeData(RoleType.Police, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Police));
        getRoleUpgradeData(RoleType.Peri, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Peri));
        getRoleUpgradeData(RoleType.SantaClaus, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.SantaClaus));
        getRoleUpgradeData(RoleType.ChinaZombie, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.ChinaZombie));

        // Stat fields are filled from the stored selections before the label refreshes, which only
        // change widgets.
        initRoleUse();
        initPetUse();

        ChangeRoleUseState();
        changeUpgradeState();
        ChangePetUseState();
    }

    Dictionary<string, object> loadRoleData(RoleType type)
    {
        // Loads the CharacterInfo text asset from a Resources folder and deserializes it with
        // MiniJSON, so nested objects come back as Dictionary<string, object>; if the asset is
        // missing, bindata is null and ToString throws NullReferenceException.
        TextAsset bindata = Resources.Load("Json/CharacterInfo") as TextAsset;
        string str = bindata.ToString();

        Dictionary<string, object> temp = Json.Deserialize(str) as Dictionary<string, object>;
        // "Roles" holds one object per role, keyed by the same text as the RoleType name; a type
        // the switch does not list returns null.
        Dictionary<string, object> temp1 = temp["Roles"] as Dictionary<string, object>;
        Dictionary<string, object> temp2 = null;
        switch (type)
        {
        case RoleType.Normal:
            temp2 = temp1["Normal"] as Dictionary<string, object>;
            break;
        case RoleType.Police:
            temp2 = temp1["Police"] as Dictionary<string, object>;
            break;
        case RoleType.Peri:
            temp2 = temp1["Peri"] as Dictionary<string, object>;
            break;
        case RoleType.SantaClaus:
            temp2 = temp1["SantaClaus"] as Dictionary<string, object>;
            break;
        case RoleType.ChinaZombie:
            temp2 = temp1["ChinaZombie"] as Dictionary<string, object>;
            break;
        case RoleType.Tortoise:
            temp2 = temp1["Tortoise"] as Dictionary<string, object>;
            break;
        }

        return temp2;
    }
    /// <summary>
    /// 加载角色升级数据
    /// </summary>
    Dictionary<string, object> loadUpgradeData(RoleType roleType, RoleLevel roleLevelType)
    {
        int roleType1 = (int)roleType;
        Dictionary<string, object> roleTypeDic = null;
        Dictionary<string, object> jsonDic = null;
        switch (roleType)
        {
        case RoleType.Normal:
            roleTypeDic = normalRoleDic;
            break;
        case RoleType.Police:
            roleTypeDic = policeRoleDic;
            break;
        case RoleType.Peri:
            roleTypeDic = periRoleDic;
            break;
        case RoleType.SantaClaus:
            roleTypeDic = santaClausRoleDic;
            break;
        case RoleType.ChinaZombie:
            roleTypeDic = chinaZombieRoleDic;
            break;
        }
        // Returns the "Levels" entry keyed by roleLevelType.ToString(); the switch lists only the
        // five upgradable roles.
        jsonDic = roleTypeDic["Levels"] as Dictionary<string, object>;
        return jsonDic[roleLevelType.ToString()] as Dictionary<string, object>;

    }

    Dictionary<string, object> loadPetData(PetAnimalType petType)
    {
        // Parses the same CharacterInfo asset again; pets sit under "ZuoJi", keyed by the
        // PetAnimalType name.
        TextAsset bindata = Resources.Load("Json/CharacterInfo") as TextAsset;
        string str = bindata.ToString();

        Dictionary<string, object> temp = Json.Deserialize(str) as Dictionary<string, object>;
        Dictionary<string, object> temp1 = temp["ZuoJi"] as Dictionary<string, object>;
        Dictionary<string, object> temp2 = null;
        temp2 = temp1[petType.ToString()] as Dictionary<string, object>;
        return temp2;
    }

    /// <summary>
    /// 实例化角色界面
    /// </summary>
    void getRoleData(RoleType roleType, RoleLevel roleLevelType)
    {
        int roleType1 = (int)roleType;
        Dictionary<string, object> roleTypeDic = null;
        switch (roleType)
        {
        case RoleType.Normal:
            roleTypeDic = normalRoleDic;
            break;
        case RoleType.Police:
            roleTypeDic = policeRoleDic;
            break;
        case RoleType.Peri:
            roleTypeDic = periRoleDic;
            break;
        case RoleType.SantaClaus:
            roleTypeDic = santaClausRoleDic;
            break;
        case RoleType.ChinaZombie:
            roleTypeDic = chinaZombieRoleDic;
            break;
        case RoleType.Tortoise:
            roleTypeDic = tortoiseRoleDic;

            break;
        }
        // JSON scalars are turned into strings and then parsed, so a value written with a
        // fractional part makes int.Parse throw FormatException.
        string nameData = roleTypeDic["Name"].ToString();
        string staminaData = roleTypeDic["Stamina"].ToString();
        string zombiesNumData = roleTypeDic["ZombiesNum"].ToString();
        int maxStamina = int.Parse(roleTypeDic["MaxStamina"].ToString());


        // Defaults used when the Levels map is empty: no stamina, zombie, gold or speed bonus.
        string TiNengAdd = "0";
        string MaxInfectedAdd = "0";
        float additive = 0;
        float V = float.Parse(roleTypeDic["Volicity"].ToString());
        float VAdd = 0;

        Dictionary<string, object> temp2 = roleTypeDic["Levels"] as Dictionary<string, object>;
        // Only a non-empty Levels map is indexed; a non-empty map without the requested level key
        // throws KeyNotFoundException.
        if (temp2.Count > 0)
        {
            Dictionary<string, object> temp3 = temp2[roleLevelType.ToString()] as Dictionary<string, object>;
            TiNengAdd = temp3["StaminaAdd"].ToString();
            MaxInfectedAdd = temp3["ZombiesNumAdd"].ToString();
            additive = float.Parse(temp3["GoldPoints"].ToString());
            VAdd = float.Parse(temp3["V"].ToString());
        }
        RoleItemList[roleType1].RoleNameLab.text = nameData;
        // Shown totals are base plus level bonus, e.g. ZombiesNum 5 with ZombiesNumAdd 3 shows 8;
        // stamina is passed with MaxStamina as its first argument, and speed with 50.
        RoleItemList[roleType1].ZombieMaxLab.text = (int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd)).ToString();
        RoleItemList[roleType1].Tineng.SetVale(maxStamina, int.Parse(staminaData) + int.Parse(TiNengAdd));
        // The shown bonus is the level's "GoldPoints" value.
        RoleItemList[roleType1].Additive.SetVale100(1f / 1f, additive);
        RoleItemList[roleType1].Volicity.SetVale(50f, V + VAdd);
        // The caption uses the enum's numeric value, e.g. a RoleLevel with value 3 gives "LV.3".
        RoleItemList[roleType1].Level.text = "LV." + (int)roleLevelType;


    }

    /// <summary>
    /// 实例化角色升级界面
    /// </summary>
    void getRoleUpgradeData(RoleType roleType, RoleLevel roleLevel)
    {
        int roleType1 = (int)roleType;
        Dictionary<string, object> roleTypeDic = null;
        switch (roleType)
        {
        case RoleType.Normal:
            roleTypeDic = normalRoleDic;
            break;
        case RoleType.Police:
            roleTypeDic = policeRoleDic;
            break;
        case RoleType.Peri:
            roleTypeDic = periRoleDic;
            break;
        case RoleType.SantaClaus:
            roleTypeDic = santaClausRoleDic;
            break;
        case RoleType.ChinaZombie:
            roleTypeDic = chinaZombieRoleDic;
            break;
        }
        string nameData = roleTypeDic["Name"].ToString();
        string staminaData = roleTypeDic["Stamina"].ToString();
        string zombiesNumData = roleTypeDic["ZombiesNum"].ToString();
        // Unlike getRoleData there is no empty-map check, so the level key must exist for every
        // role passed in.
        Dictionary<string, object> temp2 = roleTypeDic["Levels"] as Dictionary<string, object>;
        Dictionary<string, object> temp3 = temp2[roleLevel.ToString()] as Dictionary<string, object>;
        string infoData = temp3["Info"].ToString();
        string TiNengAdd = temp3["StaminaAdd"].ToString();
        string MaxInfectedAdd = temp3["ZombiesNumAdd"].ToString();

        UpgradeItemList[roleType1].NameLab.text = nameData;
        UpgradeItemList[roleType1].LevelLab.text = "LV." + (int)roleLevel;
        // Slider fill is the level divided by 12, e.g. level 3 gives 0.25 and level 10 about 0.83.
        UpgradeItemList[roleType1].LevelSlider.value = ((int)roleLevel) / 12f;
        UpgradeItemList[roleType1].PlayerHeartLab.text = (int.Parse(staminaData) + int.Parse(TiNengAdd)).ToString();
        UpgradeItemList[roleType1].ZombieMaxLab.text = (int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd)).ToString();
        UpgradeItemList[roleType1].RoleInfoLab.text = infoData;
    }

    /// <summary>
    /// 实例化宠物界面
    /// </summary>
    void getPetData(PetAnimalType petType)
    {
        int roleType1 = (int)petType;
        Dictionary<string, object> petTypeDic = null;
        switch (petType)
        {
        case PetAnimalType.One:
            petTypeDic = onePetDic;
            break;
        case PetAnimalType.Two:
            petTypeDic = twoPetDic;
            break;
        case PetAnimalType.Three:
            petTypeDic = threePetDic;
            break;
        }
        string nameData = petTypeDic["Name"].ToString();
        string infoData = petTypeDic["Info"].ToString();

        // Writes the row at (int)petType.
        PetItemList[roleType1].NameLab.text = nameData;
        PetItemList[roleType1].InfoLab.text = infoData;


    }

    public float GetCurrentVolicity()
    {
        // Maps the current character onto a RoleType (Jackson to SantaClaus, Qing to ChinaZombie,
        // Turtle to Tortoise); any other value keeps the Normal default.
        RoleType temp = RoleType.Normal;
        switch (PlayerManager.Instance.CurrentPlayer)
        {
        case Characters.Normal:
            temp = RoleType.Normal;
            break;
        case Characters.Police:
            temp = RoleType.Police;
            break;
        case Characters.Peri:
            temp = RoleType.Peri;
            break;
        case Characters.Jackson:
            temp = RoleType.SantaClaus;
            break;
        case Characters.Qing:
            temp = RoleType.ChinaZombie;
            break;
        case Characters.Turtle:
            temp = RoleType.Tortoise;
            break;
        }

        // Tortoise returns ShenguiV at once, so its JSON is never read here.
        if (temp == RoleType.Tortoise)
        {
            return ShenguiV;
        }
        int roleType1 = (int)temp;
        Dictionary<string, object> roleTypeDic = null;

        switch (temp)
        {
        case RoleType.Normal:
            roleTypeDic = normalRoleDic;
            break;
        case RoleType.Police:
            roleTypeDic = policeRoleDic;
            break;
        case RoleType.Peri:
            roleTypeDic = periRoleDic;
            break;
        case RoleType.SantaClaus:
            roleTypeDic = santaClausRoleDic;
            break;
        case RoleType.ChinaZombie:
            roleTypeDic = chinaZombieRoleDic;
            break;

        }
        //基础数据
        float temV = float.Parse(roleTypeDic["Volicity"].ToString());

        //升级数据
        RoleLevel roleLevel = (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(temp);
        // Speed is the base "Volicity" plus the current level's "V", e.g. 10 plus 2 returns 12;
        // the level is read from PlayerDataMgr rather than from what the panel shows.
        Dictionary<string, object> temp2 = roleTypeDic["Levels"] as Dictionary<string, object>;
        Dictionary<string, object> temp3 = temp2[roleLevel.ToString()] as Dictionary<string, object>;
        float VAdd = float.Parse(temp3["V"].ToString());

        return temV + VAdd;
    }
    public float GetCurrenEnergeNum()
    {
        RoleType temp = RoleType.Normal;
        switch (PlayerManager.Instance.CurrentPlayer)
        {
        case Characters.Normal:
            temp = RoleType.Normal;
            break;
        case Characters.Police:
            temp = RoleType.Police;
            break;
        case Characters.Peri:
            temp = RoleType.Peri;
            break;
        case Characters.Jackson:
            temp = RoleType.SantaClaus;
            break;
        case Characters.Qing:
            temp = RoleType.ChinaZombie;
            break;
        case Characters.Turtle:
            temp = RoleType.Tortoise;
            break;
        }
        // Tortoise returns ShenguiEnergeNum without a JSON lookup.
        if (temp == RoleType.Tortoise)
        {
            return ShenguiEnergeNum;
        }
        int roleType1 = (int)temp;
        Dictionary<string, object> roleTypeDic = null;

        switch (temp)
        {
        case RoleType.Normal:
            roleTypeDic = normalRoleDic;
            break;
        case RoleType.Police:
            roleTypeDic = policeRoleDic;
            break;
        case RoleType.Peri:
            roleTypeDic = periRoleDic;
            break;
        case RoleType.SantaClaus:
            roleTypeDic = santaClausRoleDic;
            break;
        case RoleType.ChinaZombie:
            roleTypeDic = chinaZombieRoleDic;
            break;

        }

        //升级数据
        RoleLevel roleLevel = (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(temp);
        Dictionary<string, object> temp2 = roleTypeDic["Levels"] as Dictionary<string, object>;
        Dictionary<string, object> temp3 = temp2[roleLevel.ToString()] as Dictionary<string, object>;
        // The result is the level's "EPool" value alone, with no base value added.
        float EPool =float.Parse(temp3["EPool"].ToString());
		Debug.LogError("Energe  num ========================"+EPool);
		return EPool;
    }

    /// <summary>
    /// 角色升级
    /// </summary>
    void roleUpgrade(RoleType roleType, RoleLevel currentLevel, RoleLevel nextLevel)
    {
        // Refreshes the held-zombie count before the rest of the panel is filled.
        upgradeContent.CurrentZombieNum.text = PlayerDataMgr.TotalZombieNum.ToString ();
        // At level 10 or higher the panel's upgrade button is hidden and the list caption shows
        // the maxed state; otherwise the button is enabled and shown again, because an earlier
        // maxed role may have hidden it.
        if ((int)currentLevel >= 10)
        {
            upgradeContent.UpgradeButton.gameObject.SetActive(false);
            UpgradeLabelList[(int)roleType].text = "满级";
            UpgradeButtonList[(int)roleType].normalSprite = "sjaj1";
        }
        else
        {
            upgradeContent.UpgradeButton.isEnabled = true;
            upgradeContent.UpgradeButton.gameObject.SetActive(true);
        }

        int roleType1 = (int)roleType;
        //获取role根json对象
        Dictionary<string, object> roleTypeDic = null;
        switch(roleType)
        {
        case RoleType.Normal:roleTypeDic = normalRoleDic;break;
        case RoleType.Police:roleTypeDic = policeRoleDic;break;
        case RoleType.Peri:roleTypeDic = periRoleDic;break;
        case RoleType.SantaClaus:roleTypeDic = santaClausRoleDic;break;
        case RoleType.ChinaZombie:roleTypeDic = chinaZombieRoleDic;break;
        }

        upgradeContent.SetRoleTexture(roleType);

        string staminaData = roleTypeDic["Stamina"].ToString();
        string zombiesNumData = roleTypeDic["ZombiesNum"].ToString();
        Dictionary<string, object> temp2 = roleTypeDic["Levels"] as Dictionary<string, object>;
        Dictionary<string, object> temp3 = temp2[currentLevel.ToString()] as Dictionary<string, object>;
        string infoData = temp3["Info"].ToString();
        string TiNengAdd = temp3["StaminaAdd"].ToString();
        string MaxInfectedAdd = temp3["ZombiesNumAdd"].ToString();
        // These locals share their names with the fields; the copy into the fields further down
        // uses this. to tell them apart.
        float ScoreAdd = float.Parse(temp3["BonusPoints"].ToString());
        float GoldAdd = float.Parse(temp3["GoldPoints"].ToString());

        //当前已升级属性值
        upgradeContent.UpgradeContentList[0].Level.text = "LV." + (int)currentLevel;
        int Tineng = int.Parse(staminaData) + int.Parse(TiNengAdd);
        int maxStamina = int.Parse(roleTypeDic["MaxStamina"].ToString());
        upgradeContent.UpgradeContentList[0].Tineng.SetVale(maxStamina, Tineng);
        int MaxZombie = int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd);
        upgradeContent.UpgradeContentList[0].MaxZombie.SetVale(20, MaxZombie);
        float Jiacheng = float.Parse(temp3["GoldPoints"].ToString());

        upgradeContent.UpgradeContentList[0].Jiacheng.SetVale100(1f / 1f, Jiacheng);
        float Volicity = float.Parse(roleTypeDic["Volicity"].ToString());
        float VolicityAdd = float.Parse(temp3["V"].ToString());
        upgradeContent.UpgradeContentList[0].Sudu.SetVale(50f, Volicity + VolicityAdd);
        // EPool is shown as raw text, not through a bar.
        upgradeContent.UpgradeContentList[0].Epool.text = temp3["EPool"].ToString();

        //下一等级属性值
        Dictionary<string, object> temp4;
        // Past level 10 there is no next entry, so the current level's data is reused and
        // nextLevel is stepped back. For example, current 10 with next 11 shows LV.10 in both
        // columns and reads the cost from level 10.
        if ((int)nextLevel > 10)
        {
            temp4 = temp3;
            nextLevel -= 1;
        }
        else
        {
            temp4 = temp2[nextLevel.ToString()] as Dictionary<string, object>;
        }
        string infoData1 = temp4["Info"].ToString();
        string TiNengAdd1 = temp4["StaminaAdd"].ToString();
        string MaxInfectedAdd1 = temp4["ZombiesNumAdd"].ToString();
        string payGoldAmount = temp4["PayGold"].ToString();
        string payJewelAmount = temp4["PayJewel"].ToString();
        int payGoldInt = int.Parse(payGoldAmount);
        int payJewelInt = int.Parse(payJewelAmount);
        // Both costs are kept for RoleUpgradeSure, which charges only one of them.
        ZombiePayAmount = payGoldInt;
        jewelPayAmount = payJewelInt;


        // When both costs are positive, the jewel display below overwrites the gold one, while
        // RoleUpgradeSure still tries the zombie cost first.
        if (payGoldInt > 0)
        {
            upgradeContent.PayAmountLab.text = payGoldAmount;
            upgradeContent.PayIcon.spriteName = "RT";
            upgradeContent.PayIcon.MakePixelPerfect();
        }
        if (payJewelInt > 0)
        {
            upgradeContent.PayAmountLab.text = payJewelAmount;
            upgradeContent.PayIcon.spriteName = "baoshi";
            upgradeContent.PayIcon.MakePixelPerfect();
        }

        upgradeContent.UpgradeContentList[1].Level.text = "LV." + (int)nextLevel;
        Tineng = int.Parse(staminaData) + int.Parse(TiNengAdd1);
        upgradeContent.UpgradeContentList[1].Tineng.SetVale(maxStamina, Tineng);
        MaxZombie = int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd1);
        upgradeContent.UpgradeContentList[1].MaxZombie.SetVale(20, MaxZombie);
        Jiacheng = float.Parse(temp4["GoldPoints"].ToString());
        upgradeContent.UpgradeContentList[1].Jiacheng.SetVale100(1f / 1f, Jiacheng);
        float VolicityAdd1 = float.Parse(temp4["V"].ToString());
        upgradeContent.UpgradeContentList[1].Sudu.SetVale(50f, Volicity + VolicityAdd1);
        upgradeContent.UpgradeContentList[1].Epool.text = temp4["EPool"].ToString();
        //赋值   体能 最大感染数 积分加成  金币加成
        if (PlayerDataMgr.Instance.GetCurrentRoleUseState(roleType))
        {
            TiNeng = int.Parse(staminaData) + int.Parse(TiNengAdd);
            MaxInfected = int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd);
            this.ScoreAdd = ScoreAdd;
            this.GoldAdd = GoldAdd;
        }
        //界面改变僵尸数量
        RoleItemList[roleType1].ZombieMaxLab.text = (int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd)).ToString();
        RolePetDataMgr.Instance.RoleItemList[roleType1].ZombieMaxLab.text = (int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd)).ToString();
        RolePetDataMgr.Instance.FreshData(roleType, currentLevel);
        getRoleData(roleType, currentLevel);
    }

    public void useRole(RoleType roleType)
    {
        // Reads the stored level, so a new level must be saved before this call for its stats to
        // take effect.
        int currentRoleLevel = PlayerDataMgr.Instance.GetCurrentRoleLevel(roleType);
        Dictionary<string, object> roleTypeDic = null;
        switch (roleType)
        {
        case RoleType.Normal:
            roleTypeDic = normalRoleDic;
            break;
        case RoleType.Police:
            roleTypeDic = policeRoleDic;
            break;
        case RoleType.Peri:
            roleTypeDic = periRoleDic;
            break;
        case RoleType.SantaClaus:
            roleTypeDic = santaClausRoleDic;
            break;
        case RoleType.ChinaZombie:
            roleTypeDic = chinaZombieRoleDic;
            break;
        case RoleType.Tortoise:
            roleTypeDic = tortoiseRoleDic;
            break;
        }
        string staminaData = roleTypeDic["Stamina"].ToString();
        string zombiesNumData = roleTypeDic["ZombiesNum"].ToString();
        string TineAdd = "0";
        string MaxInfectedAdd = "0";
        float ScoresAdd = 0;
        float GoldsAdd = 0;


        Dictionary<string, object> temp2 = roleTypeDic["Levels"] as Dictionary<string, object>;
        // An empty Levels map leaves every bonus at zero, so the stats equal the base values.
        if (temp2.Count > 0)
        {
            Dictionary<string, object> temp3 = temp2[((RoleLevel)currentRoleLevel).ToString()] as Dictionary<string, object>;
            TineAdd = temp3["StaminaAdd"].ToString();
            MaxInfectedAdd = temp3["ZombiesNumAdd"].ToString();
            ScoresAdd = float.Parse(temp3["BonusPoints"].ToString());
            GoldsAdd = float.Parse(temp3["GoldPoints"].ToString());
        }
        // Overwrites the shared stat fields, so the last role passed here decides them.
        TiNeng = (int.Parse(staminaData) + int.Parse(TineAdd));
        MaxInfected = (int.Parse(zombiesNumData) + int.Parse(MaxInfectedAdd));
        ScoreAdd = ScoresAdd;
        GoldAdd = GoldsAdd;
    }

    void usePet(PetAnimalType petType)
    {
        Dictionary<string, object> petTypeDic = null;
        switch (petType)
        {
        case PetAnimalType.One:
            petTypeDic = onePetDic;
            // Also sets PlayerManager's static mount type: One, Two and Three map to Car, Bathtub
            // and Sleigh.
            PlayerManager.SaddleHorseType = PetType.Car;
            break;
        case PetAnimalType.Two:
            petTypeDic = twoPetDic;
            PlayerManager.SaddleHorseType = PetType.Bathtub;
            break;
        case PetAnimalType.Three:
            petTypeDic = threePetDic;
            PlayerManager.SaddleHorseType = PetType.Sleigh;
            break;
        }
        // Pets give flat BonusPoints and GoldPoints with no levels.
        float ScoresAdd = float.Parse(petTypeDic["BonusPoints"].ToString());
        float GoldsAdd = float.Parse(petTypeDic["GoldPoints"].ToString());
        ScoreAdd1 = ScoresAdd;
        GoldAdd1 = GoldsAdd;
    }

    public bool GetPlayerUpgradeInfoData(ref LevelData levelData)
    {
        levelData.TiNeng = TiNeng;
        levelData.MaxInfect = MaxInfected;
        levelData.ScoreAdd = ScoreAdd;
        levelData.GoldAdd = GoldAdd;
        levelData.ScoreAdd1 = ScoreAdd1;
        levelData.GoldAdd1 = GoldAdd1;
        levelData.ScoreAdd2 = scoreAdd2;
        levelData.GoldAdd2 = goldAdd2;
        // Returns true only when both TiNeng and MaxInfected are positive, which holds once
        // useRole or roleUpgrade has set them from a role with positive values; the fields are
        // copied either way.
        if (TiNeng > 0 && MaxInfected > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 使用普通僵尸
    /// </summary>
    public void RoleNormalDo()
    {
        // A role can be used when owned or when it still has use times. The use state is written
        // first, so that both managers' label refreshes mark it as chosen, and useRole then
        // applies its stats.
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Normal) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Normal) > 0)             //僵尸已经激活
        {
            ZombieShowPlay.Instance.ActiveZombie(1);
            PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Normal);
            ChangeRoleUseState();
            RolePetDataMgr.Instance.ChangeRoleUseState();

            useRole(RoleType.Normal);
        }
        else
        {
            // Code 1 selects Normal in RoleBuySure.
            CurrentRoleBuyNo = 1;
            RoleBuySure();
        }
    }

    /// <summary>
    /// 使用警察
    /// </summary>
    public void RolePoliceDo()
    {
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Police) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Police) > 0)
        {
            // The ActiveZombie argument equals this role's purchase code, 3.
            ZombieShowPlay.Instance.ActiveZombie(3);
            PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Police);
            ChangeRoleUseState();
            RolePetDataMgr.Instance.ChangeRoleUseState();
            useRole(RoleType.Police);
        }
        else
        {
            CurrentRoleBuyNo = 3;
            RoleBuySure();
        }
    }
    /// <summary>
    /// 使用皮裤
    /// </summary>
    public void RolePeriDo()
    {
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Peri) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Peri) > 0)
        {
            ZombieShowPlay.Instance.ActiveZombie(2);
            PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Peri);
            ChangeRoleUseState();
            RolePetDataMgr.Instance.ChangeRoleUseState();
            useRole(RoleType.Peri);
        }
        else
        {
            CurrentRoleBuyNo = 2;
            RoleBuySure();
        }
    }
    /// <summary>
    /// 使用雨果
    /// </summary>
    public void RoleSantaClausDo()
    {
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.SantaClaus) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.SantaClaus) > 0)
        {
            ZombieShowPlay.Instance.ActiveZombie(0);
            PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.SantaClaus);
            ChangeRoleUseState();
            RolePetDataMgr.Instance.ChangeRoleUseState();
            useRole(RoleType.SantaClaus);
        }
        else
        {
            CurrentRoleBuyNo = 0;
            RoleBuySure();
        }
    }
    /// <summary>
    /// 使用中国僵尸
    /// </summary>
    public void RoleChinaZombieDo()
    {
        // ChinaZombie needs VIP first and ignores use times; without VIP only the VIP purchase UI
        // opens.
        if (PlayerDataMgr.Instance.GetVIPActiveState())//VIP激活
        {
            if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.ChinaZombie))//已经购买
            {
                ZombieShowPlay.Instance.ActiveZombie(4);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.ChinaZombie);
                ChangeRoleUseState();
                RolePetDataMgr.Instance.ChangeRoleUseState();
                useRole(RoleType.ChinaZombie);
            }
            else
            {
                CurrentRoleBuyNo = 4;
                RoleBuySure();
            }

        }
        else
        {
            RoleUpgradePetMgr.Instance.OpenVIPBuyUI();
        }
    }
    /// <summary>
    /// 使用神龟
    /// </summary>
    public void RoleTortoiseDo()
    {
        // An owned Tortoise needs no action here; its stats come from initRoleUse at Start.
        if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))//没有购买
        {
            CurrentRoleBuyNo = 5;
            RoleBuySure();
        }
    }

    /// <summary>
    /// 选择购买角色
    /// </summary>
    public void RoleBuySure()
    {
        // In test mode every purchase code succeeds immediately, code 1 included.
        if (GameManger.Test)
        {
            Instance.RoleBuySureSucceed();
            return;
        }
        // Codes 0, 2, 4 and 5 only start a PayMgr purchase and change no state here; code 1 has no
        // step outside test mode; code 3 is paid with gems.
        switch (CurrentRoleBuyNo)
        {
        case 0:
            PayMgr.Instance.StartPay(ProductNameType.SantaZombie);

            break;
        case 1:
            break;
        case 2:
            PayMgr.Instance.StartPay(ProductNameType.AiXiaoMei);
            break;
        case 3:
			// Spend returns false when gems are short. On success the role is activated, the
			// charge is reported, the currency labels are refreshed, the bought-role total is
			// raised and RolePetDataMgr is told of the purchase.
			if (PlayerDataMgr.Instance.Spend(Datatype.Gems, 40))
			{
				RoleBuySureSucceed();
				TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.BuyPoliceRole, 20);
				MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
				PlayerDataMgr.TotalBuyRole++;
				RolePetDataMgr.Instance.RoleBuySure();
			}
			else
			{
				PropMgr.Instance.GoldAndGemsNtf.ShowNtf("您的宝石不足，请到商店购买！");
			}
            break;
        case 4:
            PayMgr.Instance.StartPay(ProductNameType.VIP);
            break;

        case 5:
            PayMgr.Instance.StartPay(ProductNameType.RelayZombie);
            break;

        default:
            break;
        }
    }

    /// <summary>
    /// 免费登录购买方法
    /// </summary>
    public void FreeRole(int ID)
    {
        // Runs the same steps per ID as RoleBuySureSucceed, but takes the code as a parameter
        // instead of CurrentRoleBuyNo and skips the player-info refresh and success notice.
        string nameC = "选择";
        string nameU = "升级";
        switch (ID)
        {
        case 0:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.SantaClaus, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.SantaClaus);
                ZombieShowPlay.Instance.ActiveZombie(0);
                useRole(RoleType.SantaClaus);

                // Caption slots follow (int)RoleType, not the ID: ID 0 (SantaClaus) writes slot 3,
                // which changeRoleLabelState also reaches for that role.
                RoleLabelList[3].text = nameC;
                UpgradeLabelList[3].text = nameU;
                break;
            }
        case 1:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Normal, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Normal);
                ZombieShowPlay.Instance.ActiveZombie(1);
                useRole(RoleType.Normal);

                RoleLabelList[0].text = nameC;
                UpgradeLabelList[0].text = nameU;
                break;
            }
        case 2:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Peri, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Peri);
                ZombieShowPlay.Instance.ActiveZombie(2);
                useRole(RoleType.Peri);

                RoleLabelList[2].text = nameC;
                UpgradeLabelList[2].text = nameU;
                break;
            }
        case 3:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Police, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Police);
                ZombieShowPlay.Instance.ActiveZombie(3);
                useRole(RoleType.Police);

                RoleLabelList[1].text = nameC;
                UpgradeLabelList[1].text = nameU;
                jewelSpriteObj.SetActive(false);
                break;
            }
        case 4:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.ChinaZombie, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.ChinaZombie);
                ZombieShowPlay.Instance.ActiveZombie(4);
                useRole(RoleType.ChinaZombie);

                RoleLabelList[4].text = nameC;
                UpgradeLabelList[4].text = nameU;
                break;
            }
        case 5:
            {
                // Tortoise is activated without being set in use or passed to useRole.
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Tortoise, 1);

                RoleLabelList[5].text = "已激活";
                break;
            }
        default:
            break;
        }
        // After any case, RolePetDataMgr and this class recompute their labels from PlayerDataMgr;
        // an unknown ID still runs these refreshes.
        RolePetDataMgr.Instance.RoleBuySure();
        RolePetDataMgr.Instance.ChangeRoleUseState();
        ChangeRoleUseState();

        // Each hint component is refreshed only if its Instance is set and not destroyed, using
        // Unity's object-to-bool test.
        if (RolePetHint.Instance)
        {
            RolePetHint.Instance.DisplayNeedUnlockRoleCount();
        }
        if (RolePetScrollViewHint.Instance)
        {
            RolePetScrollViewHint.Instance.DisplayNeedUnlockRoleSprite();
        }
        if (RoleUpgradePetScrollViewHint.Instance)
        {
            RoleUpgradePetScrollViewHint.Instance.DisplayNeedUnlockRoleSprite();
            RoleUpgradePetScrollViewHint.Instance.DisplayUnlockUpgradeSprite();
        }
    }


    public void RoleBuySureSucceed()
    {
        string nameC = "选择";
        string nameU = "升级";
		Debug.LogError("CurrentRoleBuyNo ==============="+CurrentRoleBuyNo);
        switch (CurrentRoleBuyNo)
        {
        case 0:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.SantaClaus, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.SantaClaus);
                ZombieShowPlay.Instance.ActiveZombie(0);
                useRole(RoleType.SantaClaus);

                RoleLabelList[3].text = nameC;
                UpgradeLabelList[3].text = nameU;
                break;
            }
        case 1:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Normal, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Normal);
                ZombieShowPlay.Instance.ActiveZombie(1);
                useRole(RoleType.Normal);

                RoleLabelList[0].text = nameC;
                UpgradeLabelList[0].text = nameU;
                break;
            }
        case 2:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Peri, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Peri);
                ZombieShowPlay.Instance.ActiveZombie(2);
                useRole(RoleType.Peri);

                RoleLabelList[2].text = nameC;
                UpgradeLabelList[2].text = nameU;
                break;
            }
        case 3:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Police, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.Police);
                ZombieShowPlay.Instance.ActiveZombie(3);
                useRole(RoleType.Police);

                RoleLabelList[1].text = nameC;
                UpgradeLabelList[1].text = nameU;
                jewelSpriteObj.SetActive(false);
                break;
            }
        case 4:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.ChinaZombie, 1);
                PlayerDataMgr.Instance.SetCurrentRoleUseState(RoleType.ChinaZombie);
                ZombieShowPlay.Instance.ActiveZombie(4);
                useRole(RoleType.ChinaZombie);

                RoleLabelList[4].text = nameC;
                UpgradeLabelList[4].text = nameU;
                break;
            }
        case 5:
            {
                PlayerDataMgr.Instance.SetCurrentRoleActiveState(RoleType.Tortoise, 1);
                RoleLabelList[5].text = "已激活";
                break;
            }
        default:
            break;
        }
        RolePetDataMgr.Instance.RoleBuySure();
        RolePetDataMgr.Instance.ChangeRoleUseState();
        ChangeRoleUseState();

        if (RolePetHint.Instance)
        {
            RolePetHint.Instance.DisplayNeedUnlockRoleCount();
        }
        if (RolePetScrollViewHint.Instance)
        {
            RolePetScrollViewHint.Instance.DisplayNeedUnlockRoleSprite();
        }
        if (RoleUpgradePetScrollViewHint.Instance)
        {
            RoleUpgradePetScrollViewHint.Instance.DisplayNeedUnlockRoleSprite();
            RoleUpgradePetScrollViewHint.Instance.DisplayUnlockUpgradeSprite();
        }
        // These two steps are what set this method apart from FreeRole: the player info labels are
        // refreshed and a success notice is shown.
        PlayerInfoDetail.Instance.RefreshLabel();
        NtfMgr.Instance.ShowNtf("购买成功！", NtfSize.min, 1, NtfLabelColorType.Yellow);
    }


    /// <summary>
    /// 使用普通僵尸的角色升级
    /// </summary>
    public void RoleNormalUpgrade()
	{
		// The first-upgrade tutorial step runs only while the "IsFirstUpgrade" pref is 0 and at
		// least 20 zombies are held.
		if (SPPrefs.GetInt ("IsFirstUpgrade", 0) == 0 && PlayerDataMgr.TotalZombieNum >= 20) {
			TutorialMgr.Instance.TTUpgradeStep3 ();
		}
		if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.Normal)) {
			// Records the role for RoleUpgradeSure and opens the panel, then fills it with the
			// stored level and the one above.
			currentRoleUpgradeNo = 0;
			RoleUpgradePetMgr.Instance.OpenRoleUpgradeUI ();
			int temp = PlayerDataMgr.Instance.GetCurrentRoleLevel (RoleType.Normal);
			roleUpgrade (RoleType.Normal, (RoleLevel)temp, (RoleLevel)(temp + 1));

		} else {
			// A role that is not owned is sent to purchase instead of upgrade.
			CurrentRoleBuyNo = 1;
			RoleBuySure ();
		}
	}
	/// <summary>
	/// 使用警察角色升级
	/// </summary>
	public void RolePoliceUpgrade()
    {
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Police))
        {
            currentRoleUpgradeNo = 1;
            RoleUpgradePetMgr.Instance.OpenRoleUpgradeUI();
            int temp = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Police);
            roleUpgrade(RoleType.Police, (RoleLevel)temp, (RoleLevel)(temp + 1));

        }
        else
        {
            CurrentRoleBuyNo = 3;
            RoleBuySure();
        }
    }
    /// <summary>
    /// 使用皮裤角色升级
    /// </summary>
    public void RolePeriUpgrade()
    {
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Peri))
        {
            currentRoleUpgradeNo = 2;
            RoleUpgradePetMgr.Instance.OpenRoleUpgradeUI();
            int temp = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Peri);
            roleUpgrade(RoleType.Peri, (RoleLevel)temp, (RoleLevel)(temp + 1));

        }
        else
        {
            CurrentRoleBuyNo = 2;
            RoleBuySure();
        }
    }
    /// <summary>
    /// 使用雨果角色升级
    /// </summary>
    public void RoleSantaClausUpgrade()
    {
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.SantaClaus))
        {
            currentRoleUpgradeNo = 3;
            RoleUpgradePetMgr.Instance.OpenRoleUpgradeUI();
            int temp = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.SantaClaus);
            roleUpgrade(RoleType.SantaClaus, (RoleLevel)temp, (RoleLevel)(temp + 1));
        }
        else
        {
            CurrentRoleBuyNo = 0;
            RoleBuySure();
        }
    }

    /// <summary>
    /// 中国僵尸升级
    /// </summary>
    public void RoleChinaZombieUpgrade()
    {
        if (PlayerDataMgr.Instance.GetVIPActiveState())//VIP已经激活
        {
            if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.ChinaZombie))//已经购买
            {
                currentRoleUpgradeNo = 4;
                RoleUpgradePetMgr.Instance.OpenRoleUpgradeUI();
                int temp = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.ChinaZombie);
                roleUpgrade(RoleType.ChinaZombie, (RoleLevel)temp, (RoleLevel)(temp + 1));
            }
            else
            {
                CurrentRoleBuyNo = 4;//没有购买
                RoleBuySure();
            }
        }
        else//VIP没有激活
        {
            RoleUpgradePetMgr.Instance.OpenVIPBuyUI();
        }
    }

    /// <summary>
    /// 升级确定按钮
    /// </summary>
    public void RoleUpgradeSure()
    {
        if (SPPrefs.GetInt ("IsFirstUpgrade", 0) == 0 && PlayerDataMgr.TotalZombieNum >= 20) {
            TutorialMgr.Instance.TTUpgradeStep4 ();
        }

        // The zombie cost is tried first; the jewel cost is tried when the zombie cost is 0 or
        // Spend fails. If both costs are 0, nothing is charged and the else branch does nothing
        // either.
        if ((ZombiePayAmount > 0 && PlayerDataMgr.Instance.Spend(Datatype.Zombie, ZombiePayAmount)) || (jewelPayAmount > 0 && PlayerDataMgr.Instance.Spend(Datatype.Gems, jewelPayAmount)))
        {
            PlayerDataMgr.Instance.AddDayRoleUpGradeCnt(1);
            if (jewelPayAmount > 0)
            {
                TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.RoleUpgrade, jewelPayAmount);
            }
            MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
            // Each case raises the stored level by one, rebuilds the panel for the new level and
            // the next, then saves it. roleUpgrade works from its parameters, so saving afterwards
            // still shows the new values: level 4 calls roleUpgrade(5, 6) and stores 5.
            int level = -1;
            switch (currentRoleUpgradeNo)
            {
            case 0:
                level = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Normal);
                level++;
                roleUpgrade(RoleType.Normal, (RoleLevel)level, (RoleLevel)(level + 1));
                PlayerDataMgr.Instance.SetCurrentRoleLevel(RoleType.Normal, level);

                break;
            case 1:
                level = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Police);
                level++;
                roleUpgrade(RoleType.Police, (RoleLevel)level, (RoleLevel)(level + 1));
                PlayerDataMgr.Instance.SetCurrentRoleLevel(RoleType.Police, level);
                break;
            case 2:
                level = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Peri);
                level++;
                roleUpgrade(RoleType.Peri, (RoleLevel)level, (RoleLevel)(level + 1));
                PlayerDataMgr.Instance.SetCurrentRoleLevel(RoleType.Peri, level);
                break;
            case 3:
                level = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.SantaClaus);
                level++;
                roleUpgrade(RoleType.SantaClaus, (RoleLevel)level, (RoleLevel)(level + 1));
                PlayerDataMgr.Instance.SetCurrentRoleLevel(RoleType.SantaClaus, level);
                break;
            case 4:
                level = PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.ChinaZombie);
                level++;
                roleUpgrade(RoleType.ChinaZombie, (RoleLevel)level, (RoleLevel)(level + 1));
                PlayerDataMgr.Instance.SetCurrentRoleLevel(RoleType.ChinaZombie, level);
                break;

            }
        }
        else
        {
            // Failure feedback follows whichever cost is nonzero: the upgrade reminder UI for
            // zombies, otherwise the gems notice.
            if (ZombiePayAmount > 0)
            {

                RoleUpgradePetMgr.Instance.OpenUpgradeReminderUI();
            }
            else if (jewelPayAmount > 0)
            {
				PropMgr.Instance.ShowGoldAndGemsNtf("宝石");
            }
        }
    }

    /// <summary>
    /// VIP购买按钮
    /// </summary>
    public void VIPBuy()
    {
        // Opens the VIP UI and closes the VIP prompt that the ChinaZombie handlers open.
        VIPMgr.Instance.OpenVIPUI(false);
        RoleUpgradePetMgr.Instance.CloseVIPBuyUI();
    }



    /// <summary>
    /// 使用第一个宠物
    /// </summary>
    public void PetOneDo()
    {
		Debug.LogError("PetOneDo: "+PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.One));
		// Same owned-or-use-times rule as roles; an unowned pet One is sent to purchase with code
		// 5.
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.One) || PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.One) > 0)
        {
            PlayerDataMgr.Instance.SetPetUseState(PetAnimalType.One);
            ChangePetUseState();
            RolePetDataMgr.Instance.ChangePetUseState();
            usePet(PetAnimalType.One);
        }
        else
        {
            CurrentPetBuyNo = 5;
            PetBuySure();
        }
    }
    /// <summary>
    /// 使用第二个宠物
    /// </summary>
    public void PetTwoDo()
    {
		Debug.LogError("PetTwoDo: "+PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Two));
        if (PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Two) || PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.Two) > 0)
        {
            PlayerDataMgr.Instance.SetPetUseState(PetAnimalType.Two);
            ChangePetUseState();
            RolePetDataMgr.Instance.ChangePetUseState();
            usePet(PetAnimalType.Two);

        }
        else
        {
            CurrentPetBuyNo = 6;
            PetBuySure();

        }
    }
    /// <summary>
    /// 使用第三个宠物
    /// </summary>
    public void PetThreeDo()
    {
		Debug.LogError("PetThreeDo: "+PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Three));
        if (PlayerDataMgr.Instance.GetCurrentPetActiveState(PetAnimalType.Three) || PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.Three) > 0)
        {
            PlayerDataMgr.Instance.SetPetUseState(PetAnimalType.Three);
            ChangePetUseState();
            RolePetDataMgr.Instance.ChangePetUseState();
            usePet(PetAnimalType.Three);

        }
        else
        {
            CurrentPetBuyNo = 7;
            PetBuySure();
        }
    }


    /// <summary>
    /// 购买宠物
    /// </summary>
    public void PetBuySure()
    {
		Debug.LogError("宠物：" + CurrentPetBuyNo);
        string name = "装备";
        switch (CurrentPetBuyNo)
        {
        case 5:
            // Pet One costs 40 gems through Spend; when gems are short, the message depends on
            // whether FastPet's root object is active.
            if (PlayerDataMgr.Instance.Spend(Datatype.Gems, 40))
            {
                PetBuySureSucceed();
                TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.BuyCarPet, 30);
                MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
            }
            else
            {
                if (FastPet.Instance.mRoot.activeSelf)
                {
                    SceneSelectNtf.Instance.ShowNtf(false);
                }
                else
                {
					PropMgr.Instance.GoldAndGemsNtf.ShowNtf("您的宝石不足，请到商店购买！");
                }
            }
            break;
        case 6:
            // Pets Two and Three only start a PayMgr purchase here.
            PayMgr.Instance.StartPay(ProductNameType.Bathtub);
            break;
        case 7:
            PayMgr.Instance.StartPay(ProductNameType.Sleigh);
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// 购买宠物成功
    /// </summary>
    public void PetBuySureSucceed()
    {
		Debug.LogError("宠物：" + CurrentPetBuyNo);
        string name = "装备";
        switch (CurrentPetBuyNo)
        {
        case 5:
            {
                // Activating a pet also puts it in use; the caption written here is recomputed by
                // ChangePetUseState below.
                PlayerDataMgr.Instance.SetCurrentPetActiveState(PetAnimalType.One, 1);
                PlayerDataMgr.Instance.SetPetUseState(PetAnimalType.One);
                PetLabelList[0].text = name;
                break;
            }
        case 6:
            {
                PlayerDataMgr.Instance.SetCurrentPetActiveState(PetAnimalType.Two, 1);
                PlayerDataMgr.Instance.SetPetUseState(PetAnimalType.Two);
                PetLabelList[1].text = name;
			Debug.LogError("华贵浴缸购买花费6元");
                break;
            }
        case 7:
            {
                PlayerDataMgr.Instance.SetCurrentPetActiveState(PetAnimalType.Three, 1);
                PlayerDataMgr.Instance.SetPetUseState(PetAnimalType.Three);
                PetLabelList[2].text = name;
			Debug.LogError("星之路车购买花费12元");
                break;
            }
        default:
            break;
        }
        // RolePetDataMgr and this class then rebuild every pet label from PlayerDataMgr, and any
        // hint components present are updated.
        RolePetDataMgr.Instance.PetBuySure();
        RolePetDataMgr.Instance.ChangePetUseState();
        ChangePetUseState();

        if (RolePetHint.Instance)
        {
            RolePetHint.Instance.DisplayNeedUnlockPetCount();
        }
        if (RolePetScrollViewHint.Instance)
        {
            RolePetScrollViewHint.Instance.DisplayNeedUnlockPetCount();
            RolePetScrollViewHint.Instance.DispalyNeedUnlockPetSprite();
        }
        if (RoleUpgradePetScrollViewHint.Instance)
        {
            RoleUpgradePetScrollViewHint.Instance.DispalyNeedUnlockPetSprite();
        }
    }

    public void ChangeRoleUseState()
    {
        // Covers the six role values 0 to 5; each call also reruns changeUpgradeState.
        for (int i = 0; i <= 5; i++)
        {
            changeRoleLabelState((RoleType)i);
        }
    }

    void changeRoleLabelState(RoleType type)
    {
        // For an owned role, or one with use times: in use gives the selected look; otherwise the
        // remaining count is shown if there is one. The Tortoise check after this overrides either
        // result, and the price label is hidden.
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(type) || PlayerDataMgr.Instance.GetRoleUseTimes(type) > 0)
        {
            if (PlayerDataMgr.Instance.GetCurrentRoleUseState(type))
            {
                RoleLabelList[(int)type].text = "升级";
                RoleButtonList[(int)type].normalSprite = "sjaj1";
                RoleItemList[(int)type].ShowChoose();
            }
            else
            {
                if (PlayerDataMgr.Instance.GetRoleUseTimes(type) > 0)
                {
                    RoleLabelList[(int)type].text = "可使用" + PlayerDataMgr.Instance.GetRoleUseTimes(type) + "次";
                    RoleButtonList[(int)type].normalSprite = "sjaj";
                    RoleItemList[(int)type].Unchoose();
                }
                else
                {
                    RoleLabelList[(int)type].text = "升级";
                    RoleButtonList[(int)type].normalSprite = "sjaj";
                    RoleItemList[(int)type].Unchoose();
                }

            }
            if (type == RoleType.Tortoise)
            {
                RoleLabelList[(int)type].text = "已激活";
                RoleButtonList[(int)type].normalSprite = "sjaj1";
                RoleItemList[(int)type].ShowChoose();
            }
            priceValueLab[(int)type].gameObject.SetActive(false);
        }
        else
        {
            // Neither owned nor usable: the price is shown and the caption asks for activation.
            priceValueLab[(int)type].gameObject.SetActive(true);
            RoleLabelList[(int)type].text = "激活";
            RoleButtonList[(int)type].normalSprite = "sjaj";
            RoleItemList[(int)type].Unchoose();
        }

        changeUpgradeState();

    }
    void initRoleUse()
    {
        // Applies stats for each role marked in use; because useRole overwrites the fields, a
        // later role wins, and an owned Tortoise is applied last over all of them.
        for (int i = 0; i <= 4; i++)
        {
            if (PlayerDataMgr.Instance.GetCurrentRoleUseState((RoleType)i))
            {
                useRole((RoleType)i);
            }
        }
        if (PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))//已经购买
        {
            useRole(RoleType.Tortoise);
        }
    }

    void changeUpgradeState()
    {
        // Covers only the five upgradable roles; at level 10 or higher the caption shows the maxed
        // state.
        for (int i = 0; i <= 4; i++)
        {
            if (PlayerDataMgr.Instance.GetCurrentRoleActiveState((RoleType)i))
            {
                if (PlayerDataMgr.Instance.GetCurrentRoleLevel((RoleType)i) >= 10)
                {
                    UpgradeLabelList[i].text = "满级";
                    UpgradeButtonList[i].normalSprite = "sjaj1";
                }
                else
                {
                    UpgradeLabelList[i].text = "升级";
                }
            }
            else
            {
                UpgradeLabelList[i].text = "激活";
            }
        }
    }


    public void ChangePetUseState()
    {
        // Covers the three pet values 0 to 2.
        for (int i = 0; i <= 2; i++)
        {
            changePetLabelState((PetAnimalType)i);
        }
    }

    void changePetLabelState(PetAnimalType type)
    {
        // Same ownership and use-times rules as roles, with "已装备" for the pet in use.
        if (PlayerDataMgr.Instance.GetCurrentPetActiveState(type) || PlayerDataMgr.Instance.GetPetUseTimes(type) > 0)
        {
            if (PlayerDataMgr.Instance.GetPetUseState(type))
            {
                PetLabelList[(int)type].text = "已装备";
                PetButtonList[(int)type].normalSprite = "sjaj1";
            }
            else
            {
                if (PlayerDataMgr.Instance.GetPetUseTimes(type) > 0)
                {
                    PetLabelList[(int)type].text = "可使用" + PlayerDataMgr.Instance.GetPetUseTimes(type) + "次";
                    PetButtonList[(int)type].normalSprite = "sjaj";
                }
                else
                {
                    PetLabelList[(int)type].text = "装备";
                    PetButtonList[(int)type].normalSprite = "sjaj";
                }

            }
            petPriceValueLabList[(int)type].gameObject.SetActive(false);
        }
        else
        {
            petPriceValueLabList[(int)type].gameObject.SetActive(true);
            PetLabelList[(int)type].text = "激活";
            PetButtonList[(int)type].normalSprite = "sjaj";
        }


    }

    void initPetUse()
    {
        // Else-if chain: only the first pet found in use, checked in order One, Two, Three, sets
        // the mount type and the pet bonuses.
        if (PlayerDataMgr.Instance.GetPetUseState(PetAnimalType.One))
        {
            usePet(PetAnimalType.One);
        }
        else if (PlayerDataMgr.Instance.GetPetUseState(PetAnimalType.Two))
        {
            usePet(PetAnimalType.Two);

        }
        else if (PlayerDataMgr.Instance.GetPetUseState(PetAnimalType.Three))
        {
            usePet(PetAnimalType.Three);

        }

    }

    /// <summary>
    /// Ten level dictionaries for one role; the constructor pre-adds empty ones so Start can assign
    /// by index.
    /// </summary>
    public class UpgradeInfo
    {
        public List<Dictionary<string, object>> RoleUpgradeDicList = new List<Dictionary<string, object>>();
        public UpgradeInfo()
        {
            for (int i = 0; i < 10; i++)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                RoleUpgradeDicList.Add(dic);
            }
        }
    }

    /// <summary>
    /// 选择效果
    /// </summary>
    public void ChooseRoleItem(int Id)
    {
        Debug.LogError("Choose---------------------------------------------" + Id);
        // Clears the selected look on every row, then marks row Id; Id must be a valid index into
        // RoleItemList.
        for (int i = 0; i < RoleItemList.Count; i++)
        {
            RoleItemList[i].Unchoose();
        }
        RoleItemList[Id].ShowChoose();
    }
}
