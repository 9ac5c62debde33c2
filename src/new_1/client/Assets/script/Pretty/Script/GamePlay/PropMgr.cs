/*
 * Drives the tool shop screen, which loads twelve tool entries from a JSON resource, shows the
 * picked slot's name, text and price, and buys it with gold or gems. The handlers One to th12 call
 * closeAllSelectedSprite, then changeDataState with their index, then store the selection. So the
 * index 0 to 11 links ItemList, propInfoList, _CurrentSelectId and the JSON keys One to th12 in
 * that order. PurchaseTool spends currency through PlayerDataMgr and grants through PropItemUI.
 * TutorialMgr state gates buying, the start button and which panels survive Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KyleMiniJSON;

public class PropMgr : MonoBehaviour {

    /// <summary>
    /// One tool entry as read from JSON; all four fields are strings, so price mark and price are
    /// parsed with int.Parse where used, and a non-numeric value throws there.
    /// </summary>
    public struct PropertyInformation
    {
        public string PropertyName;
        public string PropertyInfo;
        public string PropertyPriceMark;
        public string PropertyPrice;
    }


    #region 任务道具子系统

    #region 成员

    /// <summary>
    /// Set in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static PropMgr Instance;

    [SerializeField]
    private List<GameObject> ItemList = new List<GameObject>();

    [SerializeField]
    private GameObject rootObj;
    [SerializeField]
    private UILabel propNameLab;
    [SerializeField]
    private UILabel propInfoLab;
    [SerializeField]
    private UISprite propPriceIconSprite;
    [SerializeField]
    private UILabel propPriceLab;

    //当前选中道具的类型
    [SerializeField]
    private ToolsInshopType _CurrentType;

    /// <summary>
    /// Index of the selected slot, 0 to 11, used by PurchaseTool for both propInfoList and
    /// ItemList; it keeps its serialized value until a slot handler runs.
    /// </summary>
    [SerializeField]
    private int _CurrentSelectId;

    //无法购买提示
    public ToolPurchaseNtf ntf;
    //宝石或金币不足提示
    public GoldAndGemsHint GoldAndGemsNtf;

    //专属道具标志
    [SerializeField]
    private GameObject VipSprite;


    public UIPanel ToolBigBang;
    public UIPanel ToolEquip;

    //手指图片
    public GameObject Finger;
    /// <summary>
    /// Filled once in Start with twelve entries in JSON key order, so entry i belongs to the
    /// handler that passes index i.
    /// </summary>
    private BetterList<PropertyInformation> propInfoList = new BetterList<PropertyInformation>();
    private string welcomeInfo = string.Empty;
    [SerializeField]
    private GameObject NextPageBtn;
    [SerializeField]
    private UISlider NextPageSlider;

    [SerializeField]
    private int StartDir = 1;

    public UILabel Pagelabel;

    public UISprite CurrentSlectItemSpr;

    public UISprite CurrentSlectItemSpr_Main;

    public GameObject descObjZuhebao1;

    public GameObject descObjZuhebao2;

    /// <summary>
    /// Last starter roll from RandomGiveTool, holding ToolsInshopType values as ints.
    /// </summary>
    public List<int> RandomStToolsList = new List<int>();
    #endregion

    #region Unity3D回调
    /// <summary>
    /// DestoryTtPanel reads TutorialMgr.Instance here, so TutorialMgr must have set its instance
    /// before this Awake runs.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        DestoryTtPanel();
    }

    // Use this for initialization
    void Start()
    {
        
        // Must finish before any slot handler or PurchaseTool runs, since both index propInfoList.
        loadJsonForProperty();

        TutorialStartBtn.SetActive(false);

    }
    #endregion 

    public void ShowNextpage()
    {
        if(StartDir==1)
        {
            // The running tween is stopped by name first so two tweens never fight over the slider
            // value; starting it by string is what lets StopCoroutine(string) find it.
            StopCoroutine("TweenSlider");
            Vector3 temp = NextPageBtn.transform.localScale;
            StartCoroutine("TweenSlider", 0.95f);

            Pagelabel.text = "第二页";
            StartDir *= -1;

        }
        else
	  {
		
	  }
    }

    public void ShowPrepage()
    {
        if (StartDir == 1)
        {
           
        }
        else
        {
            StopCoroutine("TweenSlider");
            Vector3 temp = NextPageBtn.transform.localScale;
            StartCoroutine("TweenSlider", 0f);

            Pagelabel.text = "第一页";
            StartDir *= -1;
        }
    }

    /// <summary>
    /// Moves the slider toward end at 2 units per second of scaled time, one step per frame, then
    /// snaps to end to absorb overshoot. Example: 0 to 0.95 takes about 0.48 seconds, and a
    /// 0.02-second frame adds 0.04.
    /// </summary>
    private IEnumerator TweenSlider(float end)
    {
        float start = NextPageSlider.value;
        float Speed = 2f;
        if(start<end)
        {
                while(start<end)
                {
                    yield return 1;
                    start += Time.deltaTime * Speed;
                    NextPageSlider.value = start;


                }

        }
        else
        {
                while(start>end)
                {
                    yield return 1;
                    start -= Time.deltaTime * Speed;
                    NextPageSlider.value = start;


                }
        }
        NextPageSlider.value = end;

    }






    
    #region 方法
    //打开道具UI
    public void OpenPropUI()
    {
        // These MainMenu flags are set before the root is shown.
        MainMenu.IsDisplayRolePet = true;
        MainMenu.IsDisplayProp = true;
        rootObj.SetActive(true);
    }

    public void RandomGiveTool()
    {
        // Clears the ST_ flag for enum values 0 to 11 so tools from an earlier roll never carry
        // over; each key is "ST_" followed by the enum name.
        for (int i=0;i<12;i++)
        {
            ToolsInshopType index = (ToolsInshopType)i;
            SPPrefs.DeleteKey("ST_"+index.ToString());
        }

        // Only this character gets starter tools; for others every flag stays cleared and
        // RandomStToolsList keeps its previous content.
        if (PlayerManager.Instance.CurrentPlayer==Characters.Jackson)
        {
            //兔子随机两种道具
            List<int> StToolslist = new List<int>();

            //随机两种道具    伤害为3  XRebo为8
            StToolslist.Add(3);
            StToolslist.Add(8);
            RandomStToolsList = StToolslist;
            // Each chosen value sets its ST_ key to 1.
            for (int i = 0; i < StToolslist.Count;i++ )
            {
                ToolsInshopType index = (ToolsInshopType)StToolslist[i];
                SPPrefs.SetInt("ST_"+index.ToString(),1);
                Debug.LogError("suiji huode **********************************************"+index.ToString());
            }

        }

    }
    /// <summary>
    /// Returns X distinct numbers from 0..N-1 in ascending order by starting with all N and
    /// removing N-X at random positions. Example N=5, X=2: from 0..4 three random removals might
    /// leave 1 and 3. With X at or above N nothing is removed; a negative X asks for more removals
    /// than entries, and RemoveAt on the empty list throws.
    /// </summary>
    public List<int> RandomGet_N_X(int N, int X)
    {
        List<int> n_list = new List<int>(N);
        //先填满数据        
        for (int k = 0; k < N; k++)
        {
            n_list.Add(k);
        }

        for (int j = 0; j < (N - X); j++)
        {
            int i = Random.Range(0, n_list.Count);//这种随机取到的值不会相同的；
            n_list.RemoveAt(i);
        }
        return n_list;
    }


    /// <summary>
    /// Slot indices that changeDataState marks as unusable in challenge mode (GameMode.TZ).
    /// </summary>
    public List<int> NotUseChangleMode = new List<int>();

    //关闭道具UI
    public void DisablePropUI()
    {
        // Hides the screen without the return to the role/pet view that ClosePropUI performs.
        rootObj.SetActive(false);
    }

    //主界面返回按钮调用
    public void ClosePropUI()
    {
        rootObj.SetActive(false);
        MainMenu.Instance.BackRolePetUI();
    }

    //初始化显示个数
    private void InitPropnum()
    {

    }

    //销毁两个不用的UI
    public void DestoryTtPanel()
    {
        // Outside the tutorial the two tutorial panels are removed; Destroy on a UIPanel removes
        // that component, not its GameObject.
        if (!TutorialMgr.Instance.IsTutorial)
        {
            if (ToolBigBang != null)
            {
                Destroy(ToolBigBang);
            }

            if (ToolEquip != null)
            {
                Destroy(ToolEquip);
            }
        }
    }


    /// <summary>
    /// 选择改变道具
    /// </summary>
    public void One()
    {
        // Order matters: closeAllSelectedSprite clears every highlight, the VIP mark and both
        // bundle descriptions, then changeDataState lights this slot and fills the labels, and
        // only then is the selection stored.
        closeAllSelectedSprite();
        changeDataState(0);
        _CurrentType = ToolsInshopType.BigMedical;
        _CurrentSelectId = 0;

    }

    public void Two()
    {
        closeAllSelectedSprite();
        changeDataState(1);
        _CurrentType = ToolsInshopType.Rebon;
        _CurrentSelectId = 1;

    }

    public void Three()
    {
        closeAllSelectedSprite();
        changeDataState(2);
        _CurrentType = ToolsInshopType.DWill;
        _CurrentSelectId = 2;
    }

    public void Four()
    {
        closeAllSelectedSprite();
        changeDataState(3);
        _CurrentType = ToolsInshopType.RainBow;
        _CurrentSelectId = 3;
    }

    public void Five()
    {
        closeAllSelectedSprite();
        changeDataState(4);
        _CurrentType = ToolsInshopType.RWing;
        _CurrentSelectId = 4;
    }

    public void Six()
    {
        closeAllSelectedSprite();
        changeDataState(5);
        _CurrentType = ToolsInshopType.UViruses;
        _CurrentSelectId = 5;
    }


    public void Seven()
    {
        closeAllSelectedSprite();
        changeDataState(6);
        _CurrentType = ToolsInshopType.DWing;
        _CurrentSelectId = 6;

        // Turned on after the clear above; slots 6 and 7 (DWing, GWill) carry the VIP mark and are
        // the types PurchaseTool blocks without VIP.
        VipSprite.SetActive(true);

    }

    public void Eight()
    {
        closeAllSelectedSprite();
        changeDataState(7);
        _CurrentType = ToolsInshopType.GWill;
        _CurrentSelectId = 7;

        VipSprite.SetActive(true);

    }

    public void th9()
    {
        closeAllSelectedSprite();
        changeDataState(8);
        _CurrentType = ToolsInshopType.MageNet;
        _CurrentSelectId = 8;

    }

    public void th10()
    {
        closeAllSelectedSprite();
        changeDataState(9);
        _CurrentType = ToolsInshopType.ToolPack;
        _CurrentSelectId = 9;
        // Slot 9 shows the second bundle description, while slot 11 shows the first.
        descObjZuhebao1.SetActive(false);
        descObjZuhebao2.SetActive(true);

    }

    public void th11()
    {
        closeAllSelectedSprite();
        changeDataState(10);
        _CurrentType = ToolsInshopType.Meat;
        _CurrentSelectId = 10;

    }

    public void th12()
    {
        closeAllSelectedSprite();
        changeDataState(11);
        _CurrentType = ToolsInshopType.RevivePack;
        _CurrentSelectId = 11;

        descObjZuhebao1.SetActive(true);
        descObjZuhebao2.SetActive(false);
    }

    //购买道具
    public void PurchaseTool()
    {
        // During the tutorial, buying works only in the ChooseTool step; in any other step nothing
        // is spent.
        if (TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState != TutorialMgr.TutorialState.ChooseTool)
        {//教学模式里拆穿自己购买道具的功能
            return;
        }

        //购买限制
        if(_CurrentType==ToolsInshopType.GWill||_CurrentType==ToolsInshopType.DWing)
        {
            // Without active VIP the purchase notice is shown and nothing is spent.
            if(!PlayerDataMgr.Instance.GetVIPActiveState())
            {
                ntf.ShowNtf("VIP专属道具,请先激活VIP!");
                return;
            }
        }
        
        // Mark "1" charges gold; any other mark, including "2", charges gems.
        Datatype Type = ( (propInfoList[_CurrentSelectId].PropertyPriceMark == "1") ? Datatype.Gold : Datatype.Gems);
        int price = int.Parse(propInfoList[_CurrentSelectId].PropertyPrice);
        //判断金币或宝石
        if (PlayerDataMgr.Instance.Spend(Type, price))
        {

            if(Type==Datatype.Gems)
            {
                // Only gem spending is reported to TalkingDataMgr.
                TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.BuyProp, price);
            }
            
            //购买道具
            if (_CurrentSelectId==9)//万能药
            {

                int[] tempArr = {0,8,5,3,4};
                foreach (var v in tempArr)
                {
                    PropItemUI Temp = ItemList[v].GetComponent<PropItemUI>();
                    if (Temp)
                    {
                        Temp.Purchase(1);
                        //刷新金币宝石显示
                        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
                    }
                }

            }
            else if (_CurrentSelectId==11)//复活大礼包
            {

                int[] tempArr = { 1, 2, 10 };
                foreach (var v in tempArr)
                {
                    PropItemUI Temp = ItemList[v].GetComponent<PropItemUI>();
                    if (Temp)
                    {
                        Temp.Purchase(1);
                        //刷新金币宝石显示
                        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
                    }
                }
            }
            else
            {
                PropItemUI Temp = ItemList[_CurrentSelectId].GetComponent<PropItemUI>();
                if (Temp)
                {
                    Temp.Purchase(1);
                    //刷新金币宝石显示
                    MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
                    Debug.LogError("Purchase Success!------------------------------------");
                }
            }
           

            

        }
        else
        {
            //提示不足
            if (Type==Datatype.Gems)
            {
                GoldAndGemsNtf.ShowNtf("您的宝石不足，请到商店购买！");
            }
            else
            {
                GoldAndGemsNtf.ShowNtf("您的金币不足，请到商店兑换！"); 
            }
        }

        // Runs after both success and shortage, so in the ChooseTool step the tutorial advances
        // even when the purchase failed.
        if(TutorialMgr.Instance.IsTutorial&&TutorialMgr.Instance._CurrentState==TutorialMgr.TutorialState.ChooseTool)
        {
            TutorialMgr.Instance.NextStep();
        }
    }

    #endregion 

    #region 内部函数
    /// <summary>
    /// Reads Resources/Json/PropertyInfo with MiniJSON. It needs PropertyWelcomeInfo.WelcomeInfo
    /// and a PropertyInfo object with keys One to th12, each holding PropertyName, PropertyInfo,
    /// PropertyPriceMark and PropertyPrice. A missing key throws KeyNotFoundException. Entries are
    /// appended in the listed order, which fixes their indices 0 to 11, so call it only once.
    /// </summary>
    private void loadJsonForProperty()
    {
        TextAsset resourceJson = Resources.Load("Json/PropertyInfo") as TextAsset;
        string content = resourceJson.ToString();
        Dictionary<string, object> dict = Json.Deserialize(content) as Dictionary<string, object>;

        //Load Welcome info
        Dictionary<string, object> temp1 = dict["PropertyWelcomeInfo"] as Dictionary<string, object>;
        welcomeInfo = temp1["WelcomeInfo"].ToString();

        //Load PropertyInfo
        Dictionary<string, object> temp2 = dict["PropertyInfo"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_1 = temp2["One"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_2 = temp2["Two"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_3 = temp2["Three"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_4 = temp2["Four"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_5 = temp2["Five"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_6 = temp2["Six"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_7 = temp2["Seven"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_8 = temp2["Eight"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_9 = temp2["th9"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_10 = temp2["th10"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_11 = temp2["th11"] as Dictionary<string, object>;
        Dictionary<string, object> temp2_12 = temp2["th12"] as Dictionary<string, object>;



        BetterList<object> temp2List = new BetterList<object>();
        temp2List.Add(temp2_1);
        temp2List.Add(temp2_2);
        temp2List.Add(temp2_3);
        temp2List.Add(temp2_4);
        temp2List.Add(temp2_5);
        temp2List.Add(temp2_6);
        temp2List.Add(temp2_7);
        temp2List.Add(temp2_8);
        temp2List.Add(temp2_9);
        temp2List.Add(temp2_10);
        temp2List.Add(temp2_11);
        temp2List.Add(temp2_12);


        for (int i = 0; i < temp2List.size; ++i)
        {
            PropertyInformation info;
            info = new PropertyInformation();

            info.PropertyName = (temp2List[i] as Dictionary<string, object>)["PropertyName"].ToString();
            info.PropertyInfo = (temp2List[i] as Dictionary<string, object>)["PropertyInfo"].ToString();
            info.PropertyPriceMark = (temp2List[i] as Dictionary<string, object>)["PropertyPriceMark"].ToString();
            info.PropertyPrice = (temp2List[i] as Dictionary<string, object>)["PropertyPrice"].ToString();

            propInfoList.Add(info);
        }
    }

    /// <summary>
    /// Clears every item's highlight and hides the VIP mark and both bundle descriptions, leaving
    /// nothing selected.
    /// </summary>
    private void closeAllSelectedSprite()
    {
        for(int i=0;i<ItemList.Count;i++)
        {
            ItemList[i].GetComponent<PropItemUI>().DisableSelected();
        }

        
        VipSprite.SetActive(false);
        descObjZuhebao1.SetActive(false);
        descObjZuhebao2.SetActive(false);
    }

    //获取道具特殊信息
    public string GetLevelPropInfo(string Name)
    {
        UpdateToolType type = UpdateToolType.BigBo;
        string descInfo = string.Empty;

        switch (Name)
        {
            case "巨人药剂":
                type = UpdateToolType.BigBo;
                int level = SPPrefs.GetInt(type + "_LV", 0);//默认等级0级
                object BigboTemp = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.BigBo, level);
                BigBo bigb = (BigBo)BigboTemp;

                descInfo =  "变大疾行" + bigb.Meter + "米,每局限用" + bigb.Utine_OneRun + "次.";


                break;

            case "彩虹之桥":
                type = UpdateToolType.RainBow;
                int level_rainb = SPPrefs.GetInt(type + "_LV", 0);//默认等级0级
                object Rainb = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.RainBow, level_rainb);
                RainBowSt raist = (RainBowSt)Rainb;

                descInfo = "身披无敌彩虹向前疾行" + raist.Meter + "米,每局限用" + raist.Utine_OneRun + "次.";

                break;

            case "U病毒":
                type = UpdateToolType.Uv;
                int level_uv = SPPrefs.GetInt(type + "_LV", 0);//默认等级0级
                object Uv = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.Uv, level_uv);
                UVir uv = (UVir)Uv;

                descInfo = "瞬间恢复" + uv.Tili + "体能,每局限用" + uv.Utine_OneRun + "次.";

                break;

            case "死亡意志":
                type = UpdateToolType.deathWill;
                int level_deathWill = SPPrefs.GetInt(type + "_LV", 0);//默认等级0级
                object state=ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.deathWill, level_deathWill);
                DeathWillSt DeaTemp = (DeathWillSt)state;

                descInfo = "死亡后凭借毅力冲刺" + DeaTemp.Meter + "米,每局限用" + DeaTemp.Utine_OneRun + "次.";

                break;

            case "强力磁铁":
                type = UpdateToolType.Magnet;
                int level_magnet = SPPrefs.GetInt(type + "_LV", 0);//默认等级0级
                object magnet = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.Magnet, level_magnet);
                MagNetSt t = (MagNetSt)magnet;

                descInfo = "强力吸附周围人类,持续" + t.Meter + "米,每局限用" + t.Utine_OneRun + "次.";

                break;

            case "恶魔之翼":
                type = UpdateToolType.DemoWing;
                int level_DemoWing = SPPrefs.GetInt(type + "_LV", 0);//默认等级0级
                object DemoWing = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.DemoWing, level_DemoWing);
                DemoWingSt tempDem = (DemoWingSt)DemoWing;
                descInfo = "开局狂冲" + tempDem.Meter + "米,并附加吸附效果,每局限用"
                    + tempDem.Utine_OneRun + "次.";
                break;

            case "亡灵意志":
                type = UpdateToolType.golftWill;
                int level_golft = SPPrefs.GetInt(type + "_LV", 0);//默认等级0级
                object golft = ToolsUpdate.Instance.GetToolUpdateInfo(UpdateToolType.golftWill, level_golft);
                GolftSt GolftTemp = (GolftSt)golft;

                descInfo = "死亡后凭借毅力冲刺" + GolftTemp.Meter + "米,并附加吸附效果,每局限用" + GolftTemp.Utine_OneRun +"次.";
                break;
                

        }
        
        return descInfo;

    }

    /// <summary>
    /// Highlights slot index and fills name, description and price from propInfoList[index]. The
    /// JSON description is replaced when GetLevelPropInfo returns text, which it is called twice to
    /// test and then use.
    /// </summary>
    private void changeDataState(int index)
    {
        ItemList[index].GetComponent<PropItemUI>().EnableSelected();

        PropertyInformation info = propInfoList[index];
        propNameLab.text = info.PropertyName;
        propInfoLab.text = info.PropertyInfo;
        if(GetLevelPropInfo(info.PropertyName)!=string.Empty)
        {
            
            propInfoLab.text = GetLevelPropInfo(info.PropertyName);

        }

        //显示当前关卡模式无法使用
        if(MainMenu.Instance._CurrentModel==GameMode.TZ)
        {
            Debug.LogError("Index =============" + index);
            // In challenge mode a listed index gets the JSON text plus a note wrapped in NGUI
            // color markup, replacing any level-based text.
            if (NotUseChangleMode.Contains(index))
            {
                propInfoLab.text = info.PropertyInfo + "\n[590920]注：挑战模式不可用！[-]";
            }
        }

        // Mark 1 shows the gold icon and 2 the other icon; any other value leaves the previous
        // icon.
        int mark = int.Parse(info.PropertyPriceMark);
        //判断宝石还是金币
        if (mark==1)
        {
            propPriceIconSprite.spriteName = "jin1";
        }
        else if(mark==2)
        {
            propPriceIconSprite.spriteName = "baoxiang1";
        }
        propPriceLab.text = info.PropertyPrice;

    }
   #endregion

    /// <summary>
    /// 显示教学时道具伤害性改装和兔子装备特效节目
    /// </summary>
    public void ShowTutorialToolEquip()
    {
        // Raises both panels' depth tenfold; HideTutorialToolEquip divides by 10, so calls must
        // pair up, e.g. depth 3 becomes 30 and back to 3.
        ToolBigBang.depth *= 10;
        ToolEquip.depth *= 10;

        Finger.SetActive(true);
    }
    /// <summary>
    /// 关闭教学时道具伤害性改装和兔子装备特效节目
    /// </summary>
    public void HideTutorialToolEquip()
    {
        ToolBigBang.depth /= 10;
        ToolEquip.depth /= 10;

        Finger.SetActive(false);

    }

    public void ShowGoldAndGemsNtf(string ntfstr)
    {
        // Wraps the given currency name in the shortage sentence; ShowGoldNtf shows its text as
        // given.
        GoldAndGemsNtf.ShowNtf("您的" + ntfstr + "不足，请到商店兑换！");
    }

    public void ShowGoldNtf(string ntfstr)
    {
        GoldAndGemsNtf.ShowNtf(ntfstr);
    }
    #region 改装

    #endregion

    public GameObject TutorialStartBtn;

    public void ShowTutorialStartBtn()
    {
        TutorialStartBtn.SetActive(true);
    }


    /// <summary>
    /// Starts the run for the current mode (CG, TZ or WJ); other modes do nothing. In the
    /// tutorial's ChooseToolOk step the start button is hidden afterwards.
    /// </summary>
    public void Next()
    {
        if (MainMenu.Instance._CurrentModel == GameMode.CG)
        {
            
            Debug.LogError("Next 1111111111111111111111");
            MainMenu.Instance.ChuangGuan();
        }
        else if (MainMenu.Instance._CurrentModel == GameMode.TZ)
        {
            MainMenu.Instance.Tiaozhan();
        }
        else if (MainMenu.Instance._CurrentModel == GameMode.WJ)
        {
            MainMenu.Instance.Wujin();
        }

        //隐藏按钮
        if (TutorialMgr.Instance.IsTutorial && TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.ChooseToolOk)
        {
            TutorialStartBtn.SetActive(false);
        }
    }

    public void Back()
    {
        // Same as the main menu's return button.
        ClosePropUI();
    }
}
    #endregion
