/*
 * Opens and closes the shop popup with a scale tween and a mask, trades gems for gold, and starts
 * real-money gem purchases. OpenShopUI sets PlayerDataMgr.Instance.IsAllowExit to false. Closing
 * plays the tween in reverse and runs closeFirstMask when it finishes, which sets the flag back to
 * true. When the second gem pack succeeds, the item named by CurrentQuickToBuyType is used right
 * away and the field is reset to No.
 */
using UnityEngine;

public class ShopMgr : MonoBehaviour
{
    public static ShopMgr Instance;
    [SerializeField]
    private TweenScale ts;

    [SerializeField]
    private GameObject FirstMaskObj;

    /// <summary>
    /// Set outside this class to record which item a quick purchase was for. JewelBuyTwoSucceed
    /// uses it once and then clears it.
    /// </summary>
    public QuickToBuyType CurrentQuickToBuyType;
    private EventDelegate eventDel = new EventDelegate();

    void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
        if (FirstMaskObj.activeSelf)
        {
            FirstMaskObj.SetActive(false);
        }
        if (this.ts.gameObject.activeSelf)
        {
            // Shrinks the panel to almost zero so the first forward play grows it from nothing.
            this.ts.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
            this.ts.gameObject.SetActive(false);
        }
    }

    public void OpenShopUI()
    {
        PlayerDataMgr.Instance.IsAllowExit = false;
        FirstMaskObj.SetActive(true);
        this.ts.gameObject.SetActive(true);
        this.ts.onFinished.Clear();
        this.ts.PlayForward();
    }
    public void CloseShop()
    {
        closeShopUI();
    }
    /// <summary>
    /// Does the same as OpenShopUI but leaves IsAllowExit unchanged.
    /// </summary>
    private void openShopUI()
    {
        FirstMaskObj.SetActive(true);
        this.ts.gameObject.SetActive(true);
        this.ts.onFinished.Clear();
        this.ts.PlayForward();
    }
    private void closeShopUI()
    {
        // Clearing before adding means each reverse runs closeFirstMask exactly once.
        this.ts.onFinished.Clear();
        eventDel.target = this;
        eventDel.methodName = "closeFirstMask";
        this.ts.onFinished.Add(eventDel);
        this.ts.PlayReverse();
    }
    private void closeFirstMask()
    {
        FirstMaskObj.SetActive(false);
        this.ts.gameObject.SetActive(false);
        PlayerDataMgr.Instance.IsAllowExit = true;
    }
    /// <summary>
    /// Spends 50 gems, records the charge and adds 2750 gold. If the gem spend is refused, nothing
    /// is added and a notice asks the player to buy gems.
    /// </summary>
    public void GoldBuyOne()
    {
        if (PlayerDataMgr.Instance.Spend(Datatype.Gems, 50))
        {
            TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.Buy2500Gold, 50);

            PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, 2750);
            MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
       
        }
        else
        {
            NtfMgr.Instance.ShowNtf("宝石不足，请购买宝石！", NtfSize.min, 2, NtfLabelColorType.Yellow);
        }
    }
    public void GoldBuyTwo()
    {
        // Spends 160 gems for 9600 gold, following the same flow as GoldBuyOne.
        if (PlayerDataMgr.Instance.Spend(Datatype.Gems, 160))
        {
            TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.Buy8000Gold, 160);

            PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, 9600);
            MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
          
        }
        else
        {
            NtfMgr.Instance.ShowNtf("宝石不足，请购买宝石！", NtfSize.min, 2, NtfLabelColorType.Yellow);
        }

    }

    public void JewelBuyOne()
    {
        PayMgr.Instance.StartPay(ProductNameType.DiamondSixty);
    }

    /// <summary>
    /// Grants 70 gems for the first gem pack and refreshes the counters.
    /// </summary>
    public void JewelBuyOneSucceed()
    {
        PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, 70);
        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();

    }

    public void JewelBuyTwo()
    {
        PayMgr.Instance.StartPay(ProductNameType.DiamondOneHundredNinety);

    }

    /// <summary>
    /// Grants 180 gems. Then, if a quick purchase is pending, it calls the matching handler on a
    /// fixed slot: SkillItemList slots 0 to 4, JieliSkillItemList slots 0 to 2, or the tutorial's
    /// fast meat item.
    /// </summary>
    public void JewelBuyTwoSucceed()
    {
        PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, 180);
        Debug.LogError("CurrentQuickToBuyType =" + CurrentQuickToBuyType);
        switch (this.CurrentQuickToBuyType)
        {
            case QuickToBuyType.BigMedical:
                HPAndRMove.Instance.SkillItemList[0].BigBnagHandle();
                //直接吃大礼包
                break;
            case QuickToBuyType.UViruses:
                HPAndRMove.Instance.SkillItemList[1].TVirusHandle();
                //直接吃U病毒
                break;
            case QuickToBuyType.RainBow:
                HPAndRMove.Instance.SkillItemList[2].RainBowHandle();
                //直接吃兔子
                break;
            case QuickToBuyType.Meat:
                HPAndRMove.Instance.SkillItemList[3].MeatHandle();
                //直接吃肉
                break;
            case QuickToBuyType.Magnet:
                HPAndRMove.Instance.SkillItemList[4].MagnetHandle();
                //直接吃磁铁
                break;
            case QuickToBuyType.MultiBody:
                HPAndRMove.Instance.JieliSkillItemList[0].MultiBodyHandle();
                //直接吃 分身
                break;
            case QuickToBuyType.TVirus:
                HPAndRMove.Instance.JieliSkillItemList[1].TVirusHandle();
                //直接吃 T病毒
                break;
            case QuickToBuyType.Roll:
                HPAndRMove.Instance.JieliSkillItemList[2].RollHandle();
                //直接吃  滚雪球
                break;
            case QuickToBuyType.fastMeat:
                TutorialMgr.Instance.FastMeatItem.MeatHandle();//直接吃极速肉块
                break;

            default:
                break;
        }
        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
        // Resetting to No makes the next pack purchase grant gems only, with no item used.
        CurrentQuickToBuyType = QuickToBuyType.No;

    }
}
