/*
 * Drives the role and mount selection screen. Start reads each role's and pet's section of the
 * CharacterInfo JSON into private dictionaries, fills the role and pet panels from them, then sets
 * every button's label and sprite and applies the bonuses of whatever role and pet PlayerDataMgr
 * marks as in use. The public *Do handlers are wired to the buttons: each either switches to an
 * owned or trial role or pet, or starts a purchase through RoleUpgradePetDataMgr. Every role list
 * is indexed by the integer value of RoleType and every pet list by PetAnimalType, so the
 * inspector order of these lists must follow the enums.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KyleMiniJSON;
public class RolePetDataMgr :MonoBehaviour{

	/// <summary>
	/// Set in Awake, so other scripts can reach this manager from their Start onward.
	/// </summary>
	public static RolePetDataMgr Instance;
	void Awake(){
		Instance=this;
	}
	/// <summary>
	/// Gem icon on the Police price; RoleBuySure hides it instead of a price label when buy number
	/// 3 succeeds.
	/// </summary>
	[SerializeField] private GameObject jewelSpriteObj;
	#region  属性
		
		#region  public
		
		
		/// <summary>
		/// Indexed by (int)RoleType in getRoleData, changeRoleLabelState and changeUpgradeState, so
		/// element order must match the enum.
		/// </summary>
		public List<RoleItem> RoleItemList=new List<RoleItem>();
		public List<PetItem> PetItemList=new List<PetItem>();
		/// <summary>
		/// Button captions for each role, indexed like RoleItemList; several methods write to the
		/// same entry in sequence and the last write is what shows.
		/// </summary>
		public List<UILabel> RoleLabelList=new List<UILabel>();
		public List<UILabel> PetLabelList=new List<UILabel>();
		public List<UIButton> RoleButtonList=new List<UIButton>();
		public List<UIButton> PetButtonList=new List<UIButton>();

		#endregion

		#region  private
		/// <summary>
		/// Each of these holds one role's or pet's JSON object, filled once in Start; later lookups
		/// read these cached objects instead of reparsing the file.
		/// </summary>
		private Dictionary<string,object> normalRoleDic=new Dictionary<string,object>();
		private Dictionary<string,object> policeRoleDic=new Dictionary<string,object>();
		private Dictionary<string,object> periRoleDic=new Dictionary<string,object>();
		private Dictionary<string,object> santaClausRoleDic=new Dictionary<string,object>();
		private Dictionary<string,object> chinaZombieRoleDic=new Dictionary<string,object>();
		private Dictionary<string,object> tortoiseRoleDic=new Dictionary<string,object>();
		private Dictionary<string,object> onePetDic=new Dictionary<string,object>();
		private Dictionary<string,object> twoPetDic=new Dictionary<string,object>();
		private Dictionary<string,object> threePetDic=new Dictionary<string,object>();

		/// <summary>
		/// Price labels per role, shown while a role is neither active nor has trial uses left and
		/// hidden otherwise.
		/// </summary>
		[SerializeField] private List<UILabel> priceValueLab=new List<UILabel>();
		[SerializeField] private List<UILabel> petPriceValueLabList=new List<UILabel>();
		[SerializeField] private List<UILabel> roleUseTimesLabList=new List<UILabel>();
		[SerializeField] private List<UILabel> petUseTimesLabList=new List<UILabel>();
		#endregion

    #endregion
    //把json数据先解析一次
    private void Start()
	{



		/*
			读取各种角色和宠物的数据
		*/
		normalRoleDic = loadRoleData (RoleType.Normal);
		// All six role dictionaries must be loaded before any getRoleData, useRole or label update
		// below, because those index straight into them.
		policeRoleDic = loadRoleData (RoleType.Police);
		periRoleDic = loadRoleData (RoleType.Peri);
		santaClausRoleDic = loadRoleData (RoleType.SantaClaus);
		chinaZombieRoleDic = loadRoleData (RoleType.ChinaZombie);
		tortoiseRoleDic=loadRoleData(RoleType.Tortoise);

        // Each role panel is drawn at the level PlayerDataMgr has saved for it; Tortoise is drawn
        // at level One instead.
        getRoleData(RoleType.Normal, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Normal));

        getRoleData (RoleType.Police, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel (RoleType.Police));
		getRoleData (RoleType.Peri, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel (RoleType.Peri));
		getRoleData (RoleType.SantaClaus, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel (RoleType.SantaClaus));
		getRoleData (RoleType.ChinaZombie, (RoleLevel)PlayerDataMgr.Instance.GetCurrentRoleLevel (RoleType.ChinaZombie));
		getRoleData (RoleType.Tortoise,RoleLevel.One);

		onePetDic = loadPetData (PetAnimalType.One);
		twoPetDic = loadPetData (PetAnimalType.Two);
		threePetDic = loadPetData (PetAnimalType.Three);

		getPetData (PetAnimalType.One);
		getPetData (PetAnimalType.Two);
		getPetData (PetAnimalType.Three);
		// Button states are set before initRoleUse and initPetUse apply bonuses, and the tutorial
		// override below runs last so its captions win.
		ChangeRoleUseState ();
		initRoleUse ();

		ChangePetUseState ();
		initPetUse ();
        //检查下有無宠物可用状态,变换状态
        if(TutorialMgr.Instance.IsTutorial)
        {
            SetPurchanse();
        }

    }


	/// <summary>
	/// Parses the whole CharacterInfo file on every call and returns the object under Roles for the
	/// given type. A type outside the switch returns null, and a missing key makes the Dictionary
	/// indexer throw.
	/// </summary>
	private Dictionary<string,object> loadRoleData(RoleType type){
		TextAsset RoleData = Resources.Load ("Json/CharacterInfo")as TextAsset;
		string jsonstr = RoleData.ToString();
		Dictionary<string,object> dic=KyleMiniJSON.Json.Deserialize(jsonstr ) as Dictionary<string,object>;
		Dictionary<string,object> roleTypeDic= dic ["Roles"] as Dictionary<string,object>;
		Dictionary<string,object> currentRoleDic=null;
		switch(type){
		case RoleType.Normal:
			currentRoleDic=roleTypeDic ["Normal"] as Dictionary<string,object>;
			break;
		case RoleType.Police:
			currentRoleDic=roleTypeDic ["Police"] as Dictionary<string,object>;
			break;
		case RoleType.Peri:
			currentRoleDic=roleTypeDic ["Peri"] as Dictionary<string,object>;
			break;
		case RoleType.SantaClaus:
			currentRoleDic=roleTypeDic ["SantaClaus"] as Dictionary<string,object>;
			break;
		case RoleType.ChinaZombie:
			currentRoleDic=roleTypeDic ["ChinaZombie"] as Dictionary<string,object>;
			break;
		case RoleType.Tortoise:
			currentRoleDic=roleTypeDic ["Tortoise"] as Dictionary<string,object>;
			break;
		}
		return currentRoleDic;
	}

	/// <summary>
	/// Returns the JSON object for one level of a role, looked up by the RoleLevel enum name, e.g.
	/// RoleLevel.One reads the key "One" under Levels.
	/// </summary>
	private Dictionary<string,object> loadUpgradeData(RoleType roleType,RoleLevel roleLevelType){
		int num = (int)roleType;
		Dictionary<string,object> roleDic=null;
		Dictionary<string,object> levelDic=null;
		switch(roleType){
		case RoleType.Normal:
			roleDic = normalRoleDic;
			break;
		case RoleType.Police:
			roleDic=policeRoleDic;
			break;
		case RoleType.Peri:
			roleDic=periRoleDic;
			break;
		case RoleType.SantaClaus:
			roleDic=santaClausRoleDic;
			break;
		case RoleType.ChinaZombie:
			roleDic=chinaZombieRoleDic;
			break;
		}
		levelDic=roleDic["Levels"] as Dictionary<string,object>;
		return levelDic [roleLevelType.ToString ()] as Dictionary<string,object>;
	}

	/// <summary>
	/// Same file as loadRoleData, but the pet object is read from the ZuoJi section using the
	/// PetAnimalType name as key.
	/// </summary>
	private Dictionary<string,object> loadPetData(PetAnimalType petType){
		TextAsset RoleData = Resources.Load ("Json/CharacterInfo")as TextAsset;
		string jsonstr = RoleData.ToString();
		Dictionary<string,object> dic=KyleMiniJSON.Json.Deserialize(jsonstr ) as Dictionary<string,object>;
		Dictionary<string,object> roleTypeDic= dic ["ZuoJi"] as Dictionary<string,object>;
		Dictionary<string,object> currentRoleDic=null;
		currentRoleDic=roleTypeDic [petType.ToString ()] as Dictionary<string,object>;
		return currentRoleDic;
	}

	/// <summary>
	/// Public refresh after a level change: redraws that role's stats, then resets captions to
	/// upgrade or max level.
	/// </summary>
	public void FreshData(RoleType roleType,RoleLevel roleLevelType){
		getRoleData (roleType, roleLevelType);
		changeUpgradeState ();
	}

	/*
	 * 读取角色数据
	 * roleType:角色类型
	 * roleLevelType:角色的等级类型
	 * function:根据等级显示角色的属性
	 */
	private void getRoleData(RoleType roleType,RoleLevel roleLevelType){
		// Row in RoleItemList that this role's panel occupies.
		int num = (int)roleType;
		Dictionary<string,object> roleDic=null;
		switch(roleType){
		case RoleType.Normal:
			roleDic = normalRoleDic;
			break;
		case RoleType.Police:
			roleDic=policeRoleDic;
			break;
		case RoleType.Peri:
			roleDic=periRoleDic;
			break;
		case RoleType.SantaClaus:
			roleDic=santaClausRoleDic;
			break;
		case RoleType.ChinaZombie:
			roleDic=chinaZombieRoleDic;
			break;
		case RoleType.Tortoise:
			roleDic=tortoiseRoleDic;
			break;
		}
		// MiniJSON values arrive as objects, so each is turned into a string and parsed as needed.
		string name = roleDic ["Name"].ToString ();
		string stamina = roleDic ["Stamina"].ToString ();
		string zombiesNum = roleDic ["ZombiesNum"].ToString ();
		string roleInfo = roleDic ["RoleInfo"].ToString ();
		// Level bonuses default to zero so roles whose Levels object is empty still show their
		// base stats.
		string staminaAdd = "0";
		string zombiesNumAdd="0";
		int _MaxStamina=int.Parse(roleDic["MaxStamina"].ToString());


		float GoldPoints = 0;
		float v =float.Parse(roleDic["Volicity"].ToString());
		float Vadd=0;

        Dictionary<string, object> levelDic = roleDic["Levels"] as Dictionary<string, object>;

        // Only when the role has level entries is the level-specific bonus added; the key is the
        // enum name of roleLevelType.
        if (levelDic.Count > 0)
        {
            Dictionary<string, object> roleLevelDic = levelDic[roleLevelType.ToString()] as Dictionary<string, object>;
            staminaAdd = roleLevelDic["StaminaAdd"].ToString();
            zombiesNumAdd = roleLevelDic["ZombiesNumAdd"].ToString();
            GoldPoints = float.Parse(roleLevelDic["GoldPoints"].ToString());
            Vadd = float.Parse(roleLevelDic["V"].ToString());
        }
		RoleItemList [num].RoleNameLab.text = name;
		// The shown cap is base plus level bonus, e.g. ZombiesNum 10 and ZombiesNumAdd 3 give
		// "13".
		RoleItemList [num].ZombieMaxLab.text = (int.Parse(zombiesNum)+int.Parse(zombiesNumAdd)).ToString();
		// Passes MaxStamina from the JSON as the bar's maximum and base plus level stamina as its
		// value.
		RoleItemList [num].Tineng.SetVale (_MaxStamina,int.Parse(stamina)+int.Parse(staminaAdd));
        RoleItemList[num].Additive.SetVale100(1,GoldPoints);
		// Speed is passed with a fixed maximum of 50, e.g. Volicity 20 plus V 5 gives a value of
		// 25 out of 50.
		RoleItemList [num].Volicity.SetVale(50,v+Vadd);
		// Uses the numeric value of the level enum, so the caption is "LV." followed by that
		// integer.
		RoleItemList [num].Level.text = "LV."+((int)roleLevelType).ToString ();
	}

	/*
	 * 读取宠物数据
	 * petType:宠物
	 * function:显示宠物
	 */
	private void getPetData(PetAnimalType petType){
		// Pet panel row, indexed by the PetAnimalType value.
		int num = (int)petType;
		Dictionary<string,object> petDic=null;
		switch(petType){
		case PetAnimalType.One:
			petDic = onePetDic;
			break;
		case PetAnimalType.Two:
			petDic=twoPetDic;
			break;
		case PetAnimalType.Three:
			petDic=threePetDic;
			break;
		}
		string name = petDic ["Name"].ToString ();
		string info = petDic ["Info"].ToString ();
		PetItemList [num].NameLab.text = name;
		PetItemList [num].InfoLab.text = info;
	}

	/*
	 * 角色使用函数
	 * roleType:角色类型
	 * function:角色激活之后初始化角色属性，只执行一次
	 */
	public void useRole(RoleType roleType){
		// Unlike getRoleData, the level comes from saved player data rather than a parameter, so
		// this reflects the current upgrade.
		int roleLevel = PlayerDataMgr.Instance.GetCurrentRoleLevel (roleType);
		Dictionary<string,object> roleDic=null;
		switch(roleType){
		case RoleType.Normal:
			roleDic = normalRoleDic;
			break;
		case RoleType.Police:
			roleDic=policeRoleDic;
			break;
		case RoleType.Peri:
			roleDic=periRoleDic;
			break;
		case RoleType.SantaClaus:
			roleDic=santaClausRoleDic;
			break;
		case RoleType.ChinaZombie:
			roleDic=chinaZombieRoleDic;
			break;
		case RoleType.Tortoise:
			roleDic=tortoiseRoleDic;
			break;
		}
		string stamina = roleDic ["Stamina"].ToString ();
		string zombiesNum = roleDic ["ZombiesNum"].ToString ();
		string staminaAdd = "0";
		string zombiesNumAdd="0";

		float GoldPoints = 0;
		float BonusPoints = 0;

		// Level data adds BonusPoints here, which getRoleData does not display.
		Dictionary<string,object> levelDic = roleDic ["Levels"] as Dictionary<string,object>;
		if (levelDic.Count > 0) {
			Dictionary<string,object> roleLevelDic = levelDic [((RoleLevel)roleLevel).ToString()] as Dictionary<string,object>;
			staminaAdd = roleLevelDic ["StaminaAdd"].ToString ();
			zombiesNumAdd = roleLevelDic ["ZombiesNumAdd"].ToString ();
			BonusPoints = float.Parse (roleLevelDic ["BonusPoints"].ToString ());
			GoldPoints = float.Parse (roleLevelDic ["GoldPoints"].ToString ());
		}

		// These four values on RoleUpgradePetDataMgr carry the chosen role's stamina, infection
		// cap and score and gold bonuses; each call overwrites the previous role's values.
		RoleUpgradePetDataMgr.Instance.TiNeng = int.Parse(stamina)+int.Parse(staminaAdd);
		RoleUpgradePetDataMgr.Instance.MaxInfected = int.Parse(zombiesNum)+int.Parse(zombiesNumAdd);
		RoleUpgradePetDataMgr.Instance.ScoreAdd = BonusPoints;
		RoleUpgradePetDataMgr.Instance.GoldAdd = GoldPoints;
	}

	/*
	 * 宠物使用函数
	 * petType:宠物类型
	 * function:宠物激活后初始化宠物属性，只执行一次
	 */
	private void usePet(PetAnimalType petType){
        // Sets the mount type PlayerManager uses for the chosen pet, then stores its bonuses.
        Dictionary<string, object> petDic = null;
        switch (petType)
        {
            case PetAnimalType.One:
                petDic = onePetDic;
                PlayerManager.SaddleHorseType = PetType.Car;
                break;
            case PetAnimalType.Two:
                petDic = twoPetDic;
                PlayerManager.SaddleHorseType = PetType.Bathtub;
                break;
            case PetAnimalType.Three:
                petDic = threePetDic;
                PlayerManager.SaddleHorseType = PetType.Sleigh;
                break;
        }
        float BonusPoints = float.Parse(petDic["BonusPoints"].ToString());
        float GoldPoints = float.Parse(petDic["GoldPoints"].ToString());
        // Pet bonuses go into the fields ending in 1, separate from the role's ScoreAdd and
        // GoldAdd, so a role bonus and a pet bonus are both kept.
        RoleUpgradePetDataMgr.Instance.ScoreAdd1 = BonusPoints;
        RoleUpgradePetDataMgr.Instance.GoldAdd1 = GoldPoints;
    }


	 #region 角色操作逻辑

	public void RoleNormalDo(){
		// A role can be switched to if it is owned or still has trial uses; otherwise the click
		// starts a purchase.
		if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.Normal) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Normal) > 0) {
			// ActiveZombie takes the same number as the role's buy number: 1 Normal, 3 Police, 2
			// Peri, 0 SantaClaus, 4 ChinaZombie.
			ZombieShowPlay.Instance.ActiveZombie (1);
			PlayerDataMgr.Instance.SetCurrentRoleUseState (RoleType.Normal);
			ChangeRoleUseState ();
			RoleUpgradePetDataMgr.Instance.ChangeRoleUseState ();
			useRole (RoleType.Normal);
		} else {
			
			// Buy number 1 means Normal; RoleBuySure below maps each buy number to its caption
			// row.
			RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo=1;
			RoleUpgradePetDataMgr.Instance.RoleBuySure ();
		}

		// In the tutorial the Normal button is first reset to its tutorial caption; on the
		// choose-character step it is then marked as selected and the tutorial advances.
		if (TutorialMgr.Instance.IsTutorial)
		{
			SetPurchanse();
			if (TutorialMgr.Instance._CurrentState==TutorialMgr.TutorialState.ChooseCharacter)
			{
				SetPurchansed();

				TutorialMgr.Instance.NextStep();
			}
		}




    }
    /// <summary>
    /// Delays the pet screen by half a second; the coroutine is started by name, so the method name
    /// must stay in step with this string.
    /// </summary>
    public void ShowPetUI()
    {
        //等待播放宠物动画
        StartCoroutine("waitForShowPet");
    }

    IEnumerator waitForShowPet()
    {
        yield return new WaitForSeconds(0.5f);
        RolePetMgr.Instance.ShowPet();
        RolePetMgr.Instance.DisplayScrollViewPet();
    }
		
    public void RolePoliceDo(){
		if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.Police) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Police) > 0) {
            ZombieShowPlay.Instance.ActiveZombie(3);
            PlayerDataMgr.Instance.SetCurrentRoleUseState (RoleType.Police);
			ChangeRoleUseState ();
			RoleUpgradePetDataMgr.Instance.ChangeRoleUseState ();
			useRole (RoleType.Police);
		} else {
            

            // Police is bought directly for 40 gems here instead of going through RoleBuySure;
            // Spend returns false when the player cannot pay.
            bool isCanBuy= PlayerDataMgr.Instance.Spend(Datatype.Gems, 40);
            if (isCanBuy)
            {
                RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo = 3;
                // After a successful spend the purchase is confirmed, the currency counters
                // refreshed and the global purchase count increased.
                RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
                PlayerDataMgr.TotalBuyRole ++;
            }
            else
            {
                // Failed payment shows the notification with a false flag.
                SceneSelectNtf.Instance.ShowNtf(false);
            }
		}
	}

	public void RolePeriDo(){
		if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.Peri) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Peri) > 0) {
			ZombieShowPlay.Instance.ActiveZombie (2);
			PlayerDataMgr.Instance.SetCurrentRoleUseState (RoleType.Peri);
			ChangeRoleUseState ();
			RoleUpgradePetDataMgr.Instance.ChangeRoleUseState ();
			useRole (RoleType.Peri);


		} else {
            Debug.LogError("Buy Peril");
            RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo=2;
			RoleUpgradePetDataMgr.Instance.RoleBuySure ();

		}


	}

	public void RoleSantaClausDo(){
		if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.SantaClaus) || PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.SantaClaus) > 0) {
			ZombieShowPlay.Instance.ActiveZombie (0);
			PlayerDataMgr.Instance.SetCurrentRoleUseState (RoleType.SantaClaus);
			ChangeRoleUseState ();
			RoleUpgradePetDataMgr.Instance.ChangeRoleUseState ();
			useRole (RoleType.SantaClaus);

		} else {
			RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo=0;
			RoleUpgradePetDataMgr.Instance.RoleBuySure ();

		}
	}

	public void RoleChinaZombieDo(){
		// ChinaZombie needs VIP first; without it the VIP purchase UI opens. Unlike other roles,
		// trial uses are not checked here.
		if (PlayerDataMgr.Instance.GetVIPActiveState()) {
			if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.ChinaZombie)) {
				ZombieShowPlay.Instance.ActiveZombie (4);
				PlayerDataMgr.Instance.SetCurrentRoleUseState (RoleType.ChinaZombie);
				ChangeRoleUseState ();
				RoleUpgradePetDataMgr.Instance.ChangeRoleUseState ();
				useRole (RoleType.ChinaZombie);

			} else {
				RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo=4;
				RoleUpgradePetDataMgr.Instance.RoleBuySure ();

			}
		} else {
			RoleUpgradePetMgr.Instance.OpenVIPBuyUI ();
		}

	}

	/// <summary>
	/// Tortoise has no switch-to branch; clicking only buys it when it is not yet active, and
	/// clears the quick-purchase flag on JieLiMgr.
	/// </summary>
	public void RoleTortoiseDo(){
		
		if(! PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.Tortoise)){
			RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo=5;
			RoleUpgradePetDataMgr.Instance.RoleBuySure ();
            JieLiMgr.Instance.IsQuickPurchase = false;
		}
	}

    /// <summary>
    /// Same purchase as RoleTortoiseDo but leaves JieLiMgr.IsQuickPurchase untouched.
    /// </summary>
    public void RoleTortoiseDoFast()
    {

        if (!PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise))
        {
            RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo = 5;
            RoleUpgradePetDataMgr.Instance.RoleBuySure();
        }
    }

    /// <summary>
    /// Updates the caption of a just-bought role using the buy number stored on
    /// RoleUpgradePetDataMgr. Buy numbers are not list indices: 0 writes row 3, 1 row 0, 2 row 2, 3
    /// row 1, 4 row 4 and 5 row 5. The caption becomes "选择" (select), or "已激活" (activated) for
    /// number 5, and the price is hidden.
    /// </summary>
    public void RoleBuySure(){
		string str = "选择";
		switch(RoleUpgradePetDataMgr.Instance.CurrentRoleBuyNo){
		case 0:
			RoleLabelList [3].text = str;
			priceValueLab [3].gameObject.SetActive (false);
			break;
		case 1:
			RoleLabelList [0].text = str;
			priceValueLab [0].gameObject.SetActive (false);
			break;
		case 2:
			RoleLabelList [2].text = str;
			priceValueLab [2].gameObject.SetActive (false);
			break;
		case 3:
			RoleLabelList [1].text = str;
			jewelSpriteObj.SetActive(false);
			break;
		case 4:
			RoleLabelList [4].text = str;
			priceValueLab [4].gameObject.SetActive (false);
			break;
		case 5:
			RoleLabelList [5].text = "已激活";
			priceValueLab [5].gameObject.SetActive (false);
			break;
		}
	}
	#endregion 

	#region 宠物操作逻辑
	public void PetOneDo(){
		// Same rule as roles: owned or with trial uses left means equip, otherwise buy number 5, 6
		// or 7 for pets One, Two and Three.
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState (PetAnimalType.One) || PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.One) > 0) {
			PlayerDataMgr.Instance.SetPetUseState (PetAnimalType.One);
			ChangePetUseState ();
			RoleUpgradePetDataMgr.Instance.ChangePetUseState ();
			usePet (PetAnimalType.One);
		} else {
			RoleUpgradePetDataMgr.Instance.CurrentPetBuyNo=5;
			RoleUpgradePetDataMgr.Instance.PetBuySure ();
            MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
		}
	}

	public void PetTwoDo(){
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState (PetAnimalType.Two) || PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.Two) > 0) {
			PlayerDataMgr.Instance.SetPetUseState (PetAnimalType.Two);
			ChangePetUseState ();
			RoleUpgradePetDataMgr.Instance.ChangePetUseState ();
			usePet (PetAnimalType.Two);
		} else {
			RoleUpgradePetDataMgr.Instance.CurrentPetBuyNo=6;
			RoleUpgradePetDataMgr.Instance.PetBuySure ();

		}
	}

	public void PetThreeDo(){
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState (PetAnimalType.Three) || PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.Three) > 0) {
			PlayerDataMgr.Instance.SetPetUseState (PetAnimalType.Three);
			ChangePetUseState ();
			RoleUpgradePetDataMgr.Instance.ChangePetUseState ();
			usePet (PetAnimalType.Three);
			// In the tutorial, equipping pet Three on the choose-pet step marks it equipped and
			// advances the tutorial.
			if (TutorialMgr.Instance.IsTutorial)
			{
				SetPurchanse();
				if (TutorialMgr.Instance._CurrentState==TutorialMgr.TutorialState.ChoosePet)
				{
					SetPurchansed();

					TutorialMgr.Instance.NextStep();
				}
			}
		} else {
			RoleUpgradePetDataMgr.Instance.CurrentPetBuyNo=7;
			RoleUpgradePetDataMgr.Instance.PetBuySure ();

		}
	}

	/// <summary>
	/// Maps pet buy numbers 5, 6 and 7 to caption rows 0, 1 and 2 and sets them to "装备" (equip).
	/// </summary>
	public void PetBuySure(){
        Debug.LogError("有调用吗！");
		string str = "装备";
		switch(RoleUpgradePetDataMgr.Instance.CurrentPetBuyNo){
		case 5:
			PetLabelList [0].text = str;
			break;
		case 6:
			PetLabelList [1].text = str;
			break;
		case 7:
			PetLabelList [2].text = str;
			break;
		}
	}
	#endregion

	#region 操作宠物和角色的按键状态和显示状态

	/*
	 * 只用于角色状态改变
	 * function:按钮文字改变，角色信息选中状态改变
	 */
	public void ChangeRoleUseState(){
		// Walks every role from 0 up to Tortoise, so Tortoise must be the last RoleType value.
		for (int i = 0; i <= (int)RoleType.Tortoise; i++) {
			changeRoleLabelState ((RoleType)i);
		}
        //检查下有無可用状态,变换状态
        if (TutorialMgr.Instance.IsTutorial)
        {
            SetPurchanse();
        }
    }

    private void changeRoleLabelState(RoleType type){
		// Owned or trial roles show upgrade or "可使用N次" (usable N times) and the unselected sprite,
		// or upgrade and the selected sprite when in use. Roles without either show "激活"
		// (activate) with the price visible.
		if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (type) || PlayerDataMgr.Instance.GetRoleUseTimes(type) > 0) {
			if (PlayerDataMgr.Instance.GetCurrentRoleUseState (type)) {
				RoleLabelList [(int)type].text = "升级";
				RoleButtonList [(int)type].normalSprite = "sjaj1";
				RoleItemList [(int)type].ShowChoose ();
			} else {
				if (PlayerDataMgr.Instance.GetRoleUseTimes(type) > 0) {
					RoleLabelList [(int)type].text = "可使用" + PlayerDataMgr.Instance.GetRoleUseTimes(type) + "次";
				} else {
					RoleLabelList [(int)type].text = "升级";
				}
				RoleButtonList [(int)type].normalSprite = "sjaj";
				RoleItemList [(int)type].Unchoose ();
			}
			// Tortoise, once available, always reads as activated and selected, overriding the
			// branch above.
			if (type == RoleType.Tortoise) {
				RoleLabelList [(int)type].text = "已激活";
				RoleButtonList [(int)type].normalSprite = "sjaj1";
				RoleItemList [(int)type].ShowChoose ();
			}
			priceValueLab [(int)type].gameObject.SetActive(false);

		} else {
			priceValueLab [(int)type].gameObject.SetActive(true);
			RoleLabelList [(int)type].text = "激活";
			RoleButtonList [(int)type].normalSprite = "sjaj";
			RoleItemList [(int)type].Unchoose ();
		}
		// Runs after every single role, so for any active role the caption ends as upgrade or max
		// level even if a trial count was written above.
		changeUpgradeState ();
	}

	/// <summary>
	/// Tutorial captions for the Normal role (activate) and pet Three (try once), written over
	/// whatever the normal state logic set.
	/// </summary>
	public void SetPurchanse(){
		RoleLabelList [0].text = "激活";
		RoleButtonList [0].normalSprite = "sjaj";
		PetLabelList [2].text = "试用一次";
		PetButtonList[2].normalSprite = "sjaj";
	}

	/// <summary>
	/// Counterpart shown once the tutorial step is done: the Normal role selected and pet Three
	/// equipped.
	/// </summary>
	public void SetPurchansed()
	{
		RoleLabelList [0].text = "已选择";
		RoleButtonList [0].normalSprite = "sjaj1";
		PetLabelList [2].text = "已装备";
		PetButtonList[2].normalSprite = "sjaj1";
	}

	private void initRoleUse(){
		// Applies bonuses for each in-use role up to ChinaZombie; if several are flagged, the last
		// one processed wins since useRole overwrites the same fields.
		for (int i = 0; i <= (int)RoleType.ChinaZombie; i++) {
			if (PlayerDataMgr.Instance.GetCurrentRoleUseState ((RoleType)i)) {
				useRole ((RoleType)i);
			}
		}
		// Tortoise is applied whenever it is active, regardless of in-use state, and after the
		// loop, so its values replace any earlier role's.
		if (PlayerDataMgr.Instance.GetCurrentRoleActiveState (RoleType.Tortoise)) {
			useRole (RoleType.Tortoise);
		}
	}

	/*
	 * 只是用于宠物状态改变
	 */
	public void ChangePetUseState(){
		// Updates every pet from 0 up to Three, then reapplies the tutorial override.
		for (int i = 0; i <= (int)PetAnimalType.Three; i++) {
			changePetLabelState ((PetAnimalType)i);
		}
        //检查下有無可用状态,变换状态
        if (TutorialMgr.Instance.IsTutorial)
        {
            SetPurchanse();
        }
    }

    /// <summary>
    /// Pets follow the same three-way caption rule as roles: equipped, trial count or equip, or
    /// activate with price shown.
    /// </summary>
    private void changePetLabelState(PetAnimalType type){
		if (PlayerDataMgr.Instance.GetCurrentPetActiveState (type) || PlayerDataMgr.Instance.GetPetUseTimes(type)>0) {
			if (PlayerDataMgr.Instance.GetPetUseState (type)) {
				PetLabelList [(int)type].text = "已装备";
				PetButtonList [(int)type].normalSprite = "sjaj1";
			} else {
				if (PlayerDataMgr.Instance.GetPetUseTimes (type) > 0) {
					PetLabelList [(int)type].text = "可使用" + PlayerDataMgr.Instance.GetPetUseTimes (type) +"次";
				} else {
					PetLabelList [(int)type].text = "装备";
				}
				PetButtonList [(int)type].normalSprite = "sjaj";
			}
			petPriceValueLabList[(int)type].gameObject.SetActive(false);
		} else {
			petPriceValueLabList[(int)type].gameObject.SetActive(true);
			PetLabelList [(int)type].text = "激活";
			PetButtonList [(int)type].normalSprite = "sjaj";
		}
	}

	private void initPetUse(){
		// Only the first in-use pet in the order One, Two, Three is applied, so just one mount
		// type and bonus is set.
		if (PlayerDataMgr.Instance.GetPetUseState (PetAnimalType.One)) {
			usePet (PetAnimalType.One);
		} else {
			if (PlayerDataMgr.Instance.GetPetUseState (PetAnimalType.Two)) {
				usePet (PetAnimalType.Two);
			} else {
				if (PlayerDataMgr.Instance.GetPetUseState (PetAnimalType.Three)) {
					usePet (PetAnimalType.Three);
				}
			}
		}
	}

	/// <summary>
	/// Clears every panel's highlight and then highlights the given index, which must be within
	/// RoleItemList.
	/// </summary>
	public void ChooseRoleItem(int Id){
		for (int i = 0; i < RoleItemList.Count; i++) {
			RoleItemList [i].Unchoose ();
		}
		RoleItemList [Id].ShowChoose ();
	}

	private void changeUpgradeState(){
		// Only roles up to ChinaZombie are covered, so the Tortoise caption is left as set
		// elsewhere.
		for (int i = 0; i <= (int)RoleType.ChinaZombie; i++) {
			if (PlayerDataMgr.Instance.GetCurrentRoleActiveState ((RoleType)i)) {
				int roleLevel = PlayerDataMgr.Instance.GetCurrentRoleLevel ((RoleType)i);
				// Level 9 or above counts as max level, e.g. a role at level 9 shows "满级" with the
				// selected sprite, while level 8 shows upgrade.
				if (roleLevel >= 9) {
					RoleLabelList [i].text = "满级";
					RoleButtonList [i].normalSprite = "sjaj1";
				} else {
					RoleLabelList [i].text = "升级";
				}
			} else if (PlayerDataMgr.Instance.GetRoleUseTimes ((RoleType)i) <= 0) {
				RoleLabelList [i].text = "激活";
			}
		}
	}

	#endregion
}
