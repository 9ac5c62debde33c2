using System.Collections.Generic;

public enum ZombieType
{
    ZombieNormal = 0,//僵尸
	ZombiePolice,//警察僵尸
	ZombieMerchant,//商贩僵尸
	ZombieMiner,//矿工僵尸
	ZombieRuffian,//小混混僵尸
	ZombieSoldier,//军人僵尸
    ZombieTuZhu //好玩的图筑
}
public enum MeatType
{ 
   BakeMeat=0,
   BakePork,
   /// <summary>
   /// Meat is an alias of BakeMeat, both 0. ToString on 0 may give either name, and a switch cannot
   /// list both as separate cases.
   /// </summary>
   Meat = BakeMeat,
}
/// <summary>
/// The order differs from ProperType, where Magnet is 3 rather than 2, so casting a value between
/// the two enums does not keep the item.
/// </summary>
public enum PropType
{
    
    Tool_RoastPig=0,//烧猪
	Tool_Drumstick,//烤肉
	Tool_Magnet,///吸铁石
	Tool_Medicine_Blue,//蓝药
	Tool_Medicine_Green,//绿药
	Tool_BaoXiang,
}


public enum RoleType
{
    Normal = 0,
    Police,
    Peri,
    SantaClaus,
    ChinaZombie,
    Tortoise,
    Default,
}

public enum RoleLevel
{
    /// <summary>
    /// The zombie counts in these comments double per level from Two: 2 亿 at Two, 4 亿 at Three, up
    /// to 512 亿 at Ten.
    /// </summary>
    Zero = 0,//活着不就行了
    One,//中国式往前跑
    Two,//僵尸末日2亿僵尸
    Three,//究极僵尸4亿僵尸
    Four,//僵尸世界战争8亿僵尸
    Five,//不死军团越府致胜16亿僵尸
    Six,//异变侵袭32亿僵尸
    Seven,//致命亲吻64亿僵尸
    Eight,//为爱成魔128亿僵尸
    Nine,//共舞炼狱256亿僵尸
    Ten,//末世屠戮512亿僵尸

}

//场景类型
public enum SceneType
{
    FOREST = 0,//森林 墓地
    RESIDENTIAL,  //小镇
    CAVE,//洞穴 冰川
    MOUNT,//山峰 沙漠
    START,//接入页
    /// <summary>
    /// Iceland is 5 here but 3 in UnlockSceneType, so a scene value cannot be cast between the two
    /// enums.
    /// </summary>
    Iceland,//远古冰川
    Tutorial,//教学关，车载场景
    NONE,
}
public enum SkillType
{
    BigBang = 0,
    RainBow,
    TVirus,
    MultiBody,
    Roll,

	Meat,//加速
	Magnet//吸铁

}
public enum LocalSkillType
{
    /// <summary>
    /// Numbering starts at 1, so default(LocalSkillType) is 0, which names no member.
    /// </summary>
    JXZJ=1,
    KZZY=2,
    LZCF=3,
    WLJT=4,
    RZFX=5,
}

public enum PlayerAI
{
    UnderRun = 0,
    AddZombie,
    FastForward,
    DeathRun,
	Armor,
	Enstrong,//牛奶
	EnlargeEnerge,
	AddMeat,
	Magnet,
	Pork,//限时加速
	FastWing,
    
    DemonWing,
    Die,
    FastRun,//不用了
    ArmyGroup,
	SpeedDown,//aigei降速
	EnergyPool,

	FastRoll,
	MultiBody,
    Feibiao,//飞镖
    PoliceVariation,
    AXMZhaohuan,
    STLuche,//天推-食玩
    QingWL,

    TurtleZhaohuan,
}


public  enum QuickToBuyType
{
    /// <summary>
    /// No takes 0, so BigMedical, UViruses and RainBow are each one higher here than in
    /// ToolsInshopType (1, 2, 3 against 0, 1, 2).
    /// </summary>
    No = 0,
    BigMedical,
    UViruses,
    RainBow,
    Meat,
    Magnet,
    MultiBody,
    TVirus,
    Roll,
    fastMeat,
}


public enum RankType
{
	MyRank=0,
    WorldRank,
    FriendRank

}

public enum ProperType
{
    Barrel = 0,
    Drumstick,
    Dun,
    Magnet,
    Medicine_Blue,
    Medicine_Green,
    RoastPig,
    Shoes,
    BaoXiang
}
public enum ToolsInshopType
{
    BigMedical = 0,
    UViruses,
    RainBow,
    RWing,
    DWing,
    DWill,
    GWill, 
    Rebon, 
    MageNet,
    Meat,
    ToolPack,
    RevivePack,
}
public enum NtfLabelColorType
{
    Yellow = 0,
    White,
    OutLine
    
}
public enum NtfSize
{
    min = 0,
    mid,
    max,
    
}
public enum UpdateToolType
{
    BigBo = 0,
    Uv,
    RainBow,
    deathWill,
    Magnet,
    DemoWing,
    golftWill,
}
public enum RewardType
{
    Gems = 0,
    Gold


}

/// <summary>
/// A struct's fields start at default, so the three lists are null until assigned, and their items
/// are untyped objects.
/// </summary>
struct JsonQuest
{
    public int index;
    public string sentence;
    public string keyword;
    public List<object> RewardType;
    public List<object> RewardNum;
    public List<object> Level;
}
public struct AData//一条任务
{
    public bool active;
    public int index;
    public string keyword;
    public AQuestType quest;
    /// <summary>
    /// AData is a struct, so calling SetActive on a copy, such as a value read through a list
    /// indexer or a foreach variable, leaves the stored element unchanged.
    /// </summary>
    public void SetActive(bool value) { active = value; }
}

public enum LoginDayType
{
    One = 0,
    Two,
    Three,
    Four,
    Five,
    Six,
    Seven
}
public enum MailType
{
    SystemMailType = 0,
    MyMailType,
}

public enum LcellType//树的部分
{
    LeftChild = 0,
    RightChild,
    Normal,

}
public enum TunnleType//隧道的类型
{
    S1_T = 0,//从树出发进通道
    S2_T,
    S3_T,
    S4_T,
    T_S1,//进树
    T_S2,
    T_S3,
    T_S4,
    T_T,
}

public enum TaskState
{
    notFinished = 0,
    Finished,
    Lingqu
}

public enum NPCType
{
    General =0,
    Police,
    Pedlar,
    Soldier,
    Ruffian,
    Miner,
    Aborigines,
    Faller,
    Trap//地面陷阱

}
/// <summary>
/// This enum has the same members and values as SIMType (YD 0 to Default 3), so a value keeps its
/// meaning when cast between them.
/// </summary>
public enum PackgeType//运营版本
{
    YD = 0,
    LT,
    DX,
    Default, 
}
public enum NetRequestType//网络请求
{
    Init = 0,
    CreateUser,
    UpdateUserInfo,
    GetUserInfo,
    UpdateHighScore,
    GetFriendList,
    AddFriend,
    DeleteFriend,
	GetRequestFriendsList,
	MakeFriend,
	IgnoreFriendRequest,
    GetRecommendFriendsList,
    GetWorldRankList,
    GetMyRankList,
    GetFriendRankList,
    SendHP,
    GetHP,
    SignIn,
    GetSystemMail,
    GetMyMail,
    Announcement,
	UpdateVIPInfo,
	GetNewMsgStatus,
	GetUIStyle,
	UpdatePhoneNum
}

public struct UVir//uv参数
{
  public int Tili; //infect 
  public int Utine_OneRun;//运行一局消耗
  public int Cost_Jb; //花费金币
  public int Cost_Bs;//花费钻石 
   

}

public struct RainBowSt//彩虹道具
{
    public int Meter;//跑多远增加
    public int Utine_OneRun;//运行一局增加 
    public int Cost_Jb; //花费金币
    public int Cost_Bs;//花费钻石 
}

public struct MagNetSt//吸铁石
{
    public int Meter;//跑多远增加
    public int Utine_OneRun;//运行一局增加 
    public int Cost_Jb; //花费金币
    public int Cost_Bs;//花费钻石 
}

public struct BigBo//巨人药剂
{
    public int Meter;
    public int Utine_OneRun;
    public int Cost_Jb;
    public int Cost_Bs;
}

public struct DeathWillSt//死亡意志
{
    public int Meter;
    public int Utine_OneRun;
    public int Cost_Jb;
    public int Cost_Bs;
}

public struct DemoWingSt//恶魔之翼
{
    public int Meter;
    public int Utine_OneRun;
    public int Cost_Jb;
    public int Cost_Bs;
}

public struct GolftSt//亡灵意志
{
    public int Meter;
    public int Utine_OneRun;
    public int Cost_Jb;
    public int Cost_Bs;
}

public struct UpgradeCost//升级需要的信息
{
    public int Level; //等级
    public int Needgold;//需求的金币数
    public int Needviruses;//需求的病毒
    public int Needviruses2;//需求的p2级病毒
    public int NeedDiamonds;//需要的钻石
    public int UnlockGold;//解锁金币
    public int UnlockDiamond;//解锁钻石

}

public struct RankDataItem//排行榜信息
{
    public string UserId;//id
    public string UserName;//姓名
    public string Icon;
    public string Score;//分数
    public int RankPosition;//名次
    public string IsVIP;//是否是vip
    public string SendHPstatus;//体力
	public string Province;//省份
}
public struct RankDataItm//排行榜
{
    public string UserId;//id
    public string UserName;//姓名
    public string Icon;
    public string Score;//分数
    public string WorldRankPosition;//世界排名
    public string IsVIP;//是否是vip
}

public struct MailDataItem //邮件信息
{
    public string UserId;
    public string UserName;
    public string Icon;
    public string IsVIP;
    public string ItemId;
    public string ItemValue;
    public string Info;
}
public struct MySelfData //自己玩家的基本信息
{
    public int WordRank;
    public int FriendRank;
    public int HeadImageId;
    public string NickName;
    public string ID;
    public int AchieveMent;
    public bool HasData;
}
public struct FriendDataItem//好友信息
{
    public string UserId;
    public string UserName;
    public string Icon;
    public int G_Rank;
    public int IsVip;
    public int Score;
    public int SendHpstatus;
    public string Province;
}
public struct FriendItemData//好友排行
{
    public int Rank;
    public int HeadImageId;
    public string NickName;
    public string ID;
    public int AchieveMent;
    public int Hero1Level;
    public int Hero2Level;
    public int Hero3Level;
    public int Hero4Level;
    public int RAndSend;
    public bool HasSendRequest;
}
public struct AdfItemData//添加好友
{
    public int HeadImageId;
    public string NickName;
    public string ID;
    public int AchieveMent;
}
public struct DeletFriendData//删除好友
{
    public string Hero1Level;
    public string Hero2Level;
    public string Hero3Level;
    public string Hero4Level;
}
public enum SIMType//运营商
{
    YD = 0,
    LT,
    DX,
    Default,
}


public struct LevelData
{
	public int  	TiNeng;
	
	public int 		MaxInfect;
	
	public float 	ScoreAdd;
	public float 	GoldAdd;
	
	public float 	ScoreAdd1;
	public float    GoldAdd1;
	
	public float 	ScoreAdd2;
	public float 	GoldAdd2;


}
public enum TutorialRoadsType
{
    NormalRoad = 0,
    WelcomRoad,
    LA,
    RA,
    ZombieRoad,
    TouchScreenRoad1,
    TouchScreenRoad2,
    PowerUpRoad,
    JumpRoad,
    PetRoad,
    StartAdventureRoad,


}

public enum UnlockSceneType
{
    //顺序要等同于 ScenesID
    Graveyard = 0,
    City = 1,
    Desert,
    Iceland,
    /// <summary>
    /// Default is pinned to 4, right after Iceland at 3. A member added after Iceland would also
    /// get 4 and collide with Default.
    /// </summary>
    Default = 4,
}

#region LOOP_TYPE
/** Loop type.
*/
public enum LOOP_TYPE //LOOP_TYPE是LOOP_TYPE的类型
{	LOOP,	//循环播放
	LOOP_REVERSE,	//往返播放
};
#endregion

public enum SkyAndFogType
{ 
   City = 0,
   Desert,
   Gemetery,
   Ice,
}

public enum PetType//宠物类型
{
    Car = 0,
    Bathtub,
    Sleigh
            
}

public enum RoleUpgradePetSliderType
{ 
  RoleSliderType=0,
  UpgradeSliderType,
  PetSliderType
}

public enum ProductNameType
{
    NewerBigGift=0,
    FreePlayBigGift,
    PropBigGift,
    AiXiaoMei,
    SantaZombie,
    DiamondSixty,
    DiamondOneHundredNinety,
    Rebirth,
    VIP,
    Bathtub,
    Sleigh,
    AddEnoughLove,
    RelayZombie,
	UnlockLevels,
    Default
}

public enum PetAnimalType
{ 
    One=0,
    Two,
    Three,
    Default

}
//风格类型
public enum TextAnimLoopType
{
	/// <summary>
	/// Here NONE takes 0 and LOOP is 1, while in LOOP_TYPE LOOP is 0, so values cannot be cast
	/// between these two enums.
	/// </summary>
	NONE = 0,
	LOOP,
	LOOP_REVERSE
};
//字体显示轴
public enum TextDisplayAxis
{
	HORIZONTAL = 0,
	VERTICAL
};

//百分比读取方式，（EXCEL不能有小数点，0.85读取后乘以100）
public enum ValueProgression
{
    Constant = 0,
    Random = 1,
    Eased = 2,
}

//商店界面的滑块菜单的状态
public enum ShopSliderType
{ 
  GoldSliderType=0,
  JewelSliderType,
  StaminaSliderType
}

/// <summary>
/// 档案用虚拟币的充值类型
/// </summary>
public enum VirtualCoinChargeType 
{ 
   Buy2500Gold=0,//充值2500金币
   Buy8000Gold,//充值8000金币
   BuyPoliceRole,//购买警察角色
   BuyCarPet,//购买汽车
   RoleUpgrade,//角色升级
   Lottery,//抽奖
   UnlockLevels,//解锁关卡
   BuyProp,//购买道具
   BuySlillOneInGame,//关卡内购买技能一
   BuySlillTwoInGame,//关卡内购买技能二
   BuySlillThreeInGame,//关卡内购买技能三
   BuySlillFourInGame,//关卡内购买技能四
   BuySlillFiveInGame,//关卡内购买技能五
   BuyRelaySkillOne,//接力模式内购买技能一
   BuyRelaySkillTwo,//接力模式内购买技能二
   BuyRelaySkillThree,//接力模式内购买技能三

   
}


public enum GameMode
{
    CG = 0,
    TZ,
    WJ,
    ZW,
    ModeLess,
    Multipler,
    /// <summary>
    /// Tiaozhan through TrainingGround all equal TZ (1), so none of them can be told apart from TZ
    /// at runtime. ToString on 1 may return any of these names, and a switch cannot use two of them
    /// as cases.
    /// </summary>
    Tiaozhan = TZ,//challenge mode under the other versions' names
    Normal = TZ,
    GQ = TZ,
    RUN = TZ,
    BOSS = TZ,
    TrainingGround = TZ,
}
public enum BossType
{
    None = 0,
    Plane,
    Robot,
    IronMan,
    Tank,
}
public enum ChildRoadType
{
    NONE = 0,
    LEFT,
    RIGHT,
}
public enum CellType
{
    Normal = 0,
    TurnLeft,
    TurnRight,
    T,
}
public enum ForceChooseType
{
    T = 0,
    L,
    R,
}
public enum ChangleMode
{
    Gold = 0,
    Gems,
}
public enum ChestButtonType
{
    Open = 0,
    Refresh,
}
public enum FriendItemType
{
    MyFriend = 0,
    ADF,
    AddFriend,
}
public enum FriendSliderType
{
    /// <summary>
    /// ADF is 2 here but 1 in FriendItemType, and AddFriend is the reverse, so a value cast between
    /// the two enums swaps them.
    /// </summary>
    MyFriendSliderType = 0,
    AddFriendSliderType,
    ADFSliderType,
}
public enum BillSDKType
{
    YDMM = 0,
    LTW,
    AYX,
    YDJD,
    SanWang,
    NoSDK,
}
public enum BackMusicType
{
    GameLaunch = 0,
    SceneSelected,
    ChineseStyle,
    WesternTown,
    DeadlyDesert,
    Iceland,
    Default,
}
public enum EffectMusicType
{
    BombEffect = 0,
    BombZombie,
    CarExos,
    Coins,
    Crash,
    Infect,
    Jump,
    PlayerDie,
    Reduceheart,
    Reward,
    ShotLaser,
    ShotMissile,
    ShotWang,
    Smile,
    Smook,
    StarOccur,
    TimeDi,
    TimeGo,
    bigBang,
    feibiao,
    health,
    land,
}
public enum Datatype
{
    Gold = 0,
    Gems,
    Heart,
    Zombie,
}
public enum DieType
{
    Damage = 0,
}
public enum CellStatus
{
    INPOOL = 0,
}
public enum GameLevelType
{
    A = 0,
    B,
    C,
}
public enum BtnSide
{
    Left = 0,
    Right,
}
/// <summary>
/// This enum has no members, so every value, including the default 0, is unnamed.
/// </summary>
public enum ChallengeType
{
}

namespace AnimationOrTween
{
	/// <summary>
	/// What should happen when the animation finished playing?
	/// </summary>

	
	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
	}

	/// <summary>
	/// Direction the animation should play in when the OnClick event happens.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Forward and Reverse are negatives of each other, so negating a cast value swaps them
		/// while Toggle stays 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What the script should do when the animation finishes playing.
	/// </summary>

	public enum DisableCondition
	{
	    /// <summary>
	    /// Do not disable the game object.
	    /// </summary>

	    DoNotDisable = 0,

	    /// <summary>
	    /// Disable the game object after playing the backwards animation.
	    /// </summary>

	    DisableAfterReverse = -1,

	    /// <summary>
	    /// Disable the game object after the forward animation completes.
	    /// </summary>

	    DisableAfterForward = 1,
	}

	/// <summary>
	/// What should happen if the tween gets a play call while it's already playing in the same direction.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing. Let it continue playing.
		/// </summary>
		DoNothing = 0,

		/// <summary>
		/// If the animation is currently playing in reverse, play it forward from where the animation is.
		/// </summary>
		EnableThenPlay = 1,

		/// <summary>
		/// Ignore the tween's disabled state -- always play forward.
		/// </summary>
		IgnoreDisabledState = 2,
	}
}
