/*
 * Handles one flippable chest card in an eight-flip lottery round. A click runs RunALottery, which
 * counts the flip in static counters shared by all cards. Unless the flip is free or all-open mode
 * is on, it also charges gems by tier, then plays a rotation tween. When the rotation ends,
 * changeLotteryState reads the card's reward code from CardMove, shows the reward, grants it
 * through getLottery and plays the rotation back. Because the counters are static, the price and
 * the round end depend on how many flips have happened, not on which card was clicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardItem : MonoBehaviour {

    /// <summary>
    /// Shared pool of indexes. Each revealed card removes one random entry from it.
    /// </summary>
    public static List<int> LotteryImgsIndexList = new List<int>();

    [HideInInspector]
    public BoxCollider Collider;

    /// <summary>
    /// Set once the card starts flipping, so later clicks on this card skip the whole flip branch.
    /// </summary>
    [HideInInspector]
    public bool IsRunALottery = false;

    public UISprite ChildSprite;

    /// <summary>
    /// 1-based position into CardMove.ArrayLotteryItem, assigned when the card flips.
    /// </summary>
    public int OpenChestIndex;

    //奖励类型
    public enum LotteryType
    {
        JinBi,//金币
        BaoShi,//宝石
        Tili,//体力
        JiSuZhiYi,//急速之翼
        JuRenYaoJi,//巨人药剂
        UBingDu,//U病毒
        CaiHongZhiQiao,//彩虹之桥
        JingCha,//警察
        LaFengPaoChe,//喇风泡车
        ChongSheng,//重生
        XingZhiLuChe,//星之路车
        SiWangYiZhi,//死亡遗志
        ShengDan,//圣诞

    }

    private LotteryType lotterItemType;

    public UISprite LotterySprite;
    public UILabel LotteryNumLab;
    public UILabel LotteryHintLab;

    private int lotteryNum;

    private TweenRotation tr;
    private TweenAlpha ta;

    private UISprite sprite;
    private string lotterySpriteName = string.Empty;
    private Vector3 trFrom = Vector3.zero;
    private Vector3 trTo = new Vector3(0, -90, 0);

    /// <summary>
    /// Flips counted across all cards. Price tiers and the round end at multiples of 8 read this
    /// value.
    /// </summary>
    public static int HaveOpenChestCount = 0;

    /// <summary>
    /// Highest chest index handed out so far. It is used to give each flipped card a fresh index.
    /// </summary>
    public static int tempOpenChestIndex = 0;

    private EventDelegate ed = new EventDelegate();

    static Dictionary<string, int> ku;

    void Start()
    {
        Collider = this.GetComponent<BoxCollider>();
        tr = this.GetComponent<TweenRotation>();
        ta = ChildSprite.GetComponent<TweenAlpha>();
        ta.duration = 0.3f;
        sprite = GetComponent<UISprite>();
        // oneShot makes NGUI drop the delegate after it fires once.
        ed.oneShot = true;
    }

    void OnClick()
    {
        RunALottery();
    }


    //开始翻牌
    public void RunALottery()
    {
   
        // Counted before the IsRunALottery check. The failed-payment path below undoes the
        // increment.
        HaveOpenChestCount++;


        if (!IsRunALottery)
        {

            // Saved so that a failed payment can roll the index back.
            int prevTempOpenChestIndex = tempOpenChestIndex;
            // Normally the count is ahead of the index, so the card takes the count; for example,
            // the third flip gets index 3. Otherwise the card takes the next index past the
            // highest one used.
            if (HaveOpenChestCount > tempOpenChestIndex)
            {
                OpenChestIndex = HaveOpenChestCount;
                tempOpenChestIndex = OpenChestIndex;
            }
            else
            {
                OpenChestIndex = tempOpenChestIndex = tempOpenChestIndex + 1;
            }

            if (!CardMove.Instance.IsOpenAllChest)//等于false 如果等于true则是全开
            {

                // Price of this flip by count: flip 1 costs 5 gems, 2 costs 10, 3 costs 15, 4
                // costs 20, 5 and 6 cost 30, and 7 and 8 cost 35. Any other count leaves the label
                // unchanged.
                switch (HaveOpenChestCount)
                {
                    case 1:
                        CardMove.Instance.LabUseJewelAcount.text = "5";
                        break;
                    case 2:
                        CardMove.Instance.LabUseJewelAcount.text = "10";
                        break;
                    case 3:
                        CardMove.Instance.LabUseJewelAcount.text = "15";
                        break;
                    case 4:
                        CardMove.Instance.LabUseJewelAcount.text = "20";
                        break;
                    case 5:
                    case 6:
                        CardMove.Instance.LabUseJewelAcount.text = "30";
                        break;
                    case 7:
                    case 8:
                        CardMove.Instance.LabUseJewelAcount.text = "35";
                        break;
                }

                 // With too few gems, this opens the shop and restores both counters, so the card
                 // can be tried again with IsRunALottery still false.
                 if (PlayerDataMgr.GemsNum < int.Parse(CardMove.Instance.LabUseJewelAcount.text))
                 {
                     LotteryMgr.Instance.OpenGoShoppingUI();
                     HaveOpenChestCount--;
                     tempOpenChestIndex = prevTempOpenChestIndex;
                     return;
                 }
                 // A free flip only clears the flag and swaps the hints. Otherwise the price is
                 // reported to TalkingDataMgr and spent.
                 if (PlayerDataMgr.Instance.IsFreeLottery)
                 {
                     PlayerDataMgr.Instance.IsFreeLottery = false;
                     CardMove.Instance.HintObj.SetActive(true);
                     CardMove.Instance.HintObj2.SetActive(false);

                 }
                 else
                 {
                     TalkingDataMgr.Instance.VirtualCoinChargeRequest(VirtualCoinChargeType.Lottery, int.Parse(CardMove.Instance.LabUseJewelAcount.text)); 
                     PlayerDataMgr.Instance.Spend(Datatype.Gems, int.Parse(CardMove.Instance.LabUseJewelAcount.text));

                 }
                 // Rescales the remaining-cost label: it undoes the 0.8 factor, subtracts this
                 // price and reapplies 0.8. Starting from 144: 144 times 1.25 is 180, minus 5 is
                 // 175, and 175 times 0.8 is 140.
                 int num = int.Parse((int.Parse(CardContentHandle.Instance.LeftCostLab.text) * 1.25f).ToString());
                 num -= int.Parse(CardMove.Instance.LabUseJewelAcount.text);
                 CardContentHandle.Instance.LeftCostLab.text = (num * 0.8f).ToString();
                 MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
            }


            // The card is marked and made unclickable before the tween starts, so another click
            // cannot start a second flip.
            IsRunALottery = true;
            NoAllowClick();
            tr.onFinished.Clear();
            ed.target = this;
            ed.methodName = "changeLotteryState";
            // changeLotteryState runs when the forward rotation ends.
            tr.onFinished.Add(ed);
            tr.PlayForward();


            // Preloads the label with the next flip's price. After the eighth flip (case 9), the
            // price and gem sprite are hidden and the hint says all chests are open.
            switch (HaveOpenChestCount+1)
            {
                case 1:
                    CardMove.Instance.LabUseJewelAcount.text = "5";
                    break;
                case 2:
                    CardMove.Instance.LabUseJewelAcount.text = "10";
                    break;
                case 3:
                    CardMove.Instance.LabUseJewelAcount.text = "15";
                    break;
                case 4:
                    CardMove.Instance.LabUseJewelAcount.text = "20";
                    break;
                case 5:
                case 6:
                    CardMove.Instance.LabUseJewelAcount.text = "30";
                    break;
                case 7:
                case 8:
                    CardMove.Instance.LabUseJewelAcount.text = "35";
                    break;
                case 9:
                    CardMove.Instance.LabHint.text = "宝箱已全部打开！";
                    CardMove.Instance.LabUseJewelAcount.enabled = false;
                    CardMove.Instance.SpriteJewel.enabled = false;
                    break;
            }

            // In all-open mode, a full round switches the button to open-again without hiding the
            // labels and returns before IsAgainLottery is set.
            if (CardMove.Instance.IsOpenAllChest && HaveOpenChestCount % 8 == 0)
            {
                CardContentHandle.Instance.AgainOpenChestFunc();
                return;
            }


            // At a round end in single-flip mode, the cost labels are hidden as well.
            if (HaveOpenChestCount % 8 == 0)
            {              
                CardContentHandle.Instance.AgainOpenChestFunc(true);
            }
            CardMove.Instance.IsAgainLottery = true;
            
            
        }
    }

    //改变图片信息
    private void changeLotteryState()
    {

        // OpenChestIndex is 1-based, so index 1 reads the first entry.
        string lotteryStr = CardMove.Instance.ArrayLotteryItem[OpenChestIndex - 1];

        // Each two-digit code sets the sprite, label text, reward type and amount. An unmatched
        // code keeps whatever values the card held before.
        switch (lotteryStr)
        {
            case "11":
                LotterySprite.spriteName = "10";
                LotteryNumLab.text = "+200";
                lotterItemType = LotteryType.JinBi;
                lotteryNum = 200;
                break;
            case "12":
                LotterySprite.spriteName = "9";
                LotteryNumLab.text = "+2";
                lotterItemType = LotteryType.BaoShi;
                lotteryNum = 2;
                break;
            case "13":
                LotterySprite.spriteName = "14";
                LotteryNumLab.text = "+1";
                lotterItemType = LotteryType.Tili;
                lotteryNum = 1;
                break;
            case "21":
                LotterySprite.spriteName = "10";
                LotteryNumLab.text = "+400";
                lotterItemType = LotteryType.JinBi;
                lotteryNum = 400;
                break;
            case "22":
                LotterySprite.spriteName = "1";
                LotteryNumLab.text = "+1";
                lotterItemType = LotteryType.JiSuZhiYi;
                lotteryNum = 1;
                break;
            case "23":
                LotterySprite.spriteName = "8";
                LotteryNumLab.text = "+1";
                lotterItemType = LotteryType.JuRenYaoJi;
                lotteryNum = 1;
                break;
            case "31":
                LotterySprite.spriteName = "9";
                LotteryNumLab.text = "+6";
                lotterItemType = LotteryType.BaoShi;
                lotteryNum = 6;
                break;
            case "32":
                LotterySprite.spriteName = "3";
                LotteryNumLab.text = "+1";
                lotterItemType = LotteryType.UBingDu;
                lotteryNum = 1;
                break;
            case "33":
                LotterySprite.spriteName = "14";
                LotteryNumLab.text = "+2";
                lotterItemType = LotteryType.Tili;
                lotteryNum = 2;
                break;
            case "41":
                LotterySprite.spriteName = "10";
                LotteryNumLab.text = "+500";
                lotterItemType = LotteryType.JinBi;
                lotteryNum = 500;
                break;
            case "42":
                LotterySprite.spriteName = "4";
                LotteryNumLab.text = "+2";
                lotterItemType = LotteryType.CaiHongZhiQiao;
                lotteryNum = 2;
                break;
            case "43":
                LotterySprite.spriteName = "1";
                LotteryNumLab.text = "+2";
                lotterItemType = LotteryType.JiSuZhiYi;
                lotteryNum = 2;
                break;
            case "51":
                LotterySprite.spriteName = "8";
                LotteryNumLab.text = "+2";
                lotterItemType = LotteryType.JuRenYaoJi;
                lotteryNum = 2;
                break;
            case "52":
                LotterySprite.spriteName = "11";
                LotteryNumLab.text = "+3次";
                lotterItemType = LotteryType.JingCha;
                lotteryNum = 3;
                break;
            case "53":
                LotterySprite.spriteName = "9";
                LotteryNumLab.text = "+15";
                lotterItemType = LotteryType.BaoShi;
                lotteryNum = 15;
                break;
            case "61":
                LotterySprite.spriteName = "10";
                LotteryNumLab.text = "+988";
                lotterItemType = LotteryType.JinBi;
                lotteryNum = 988;
                break;
            case "62":
                LotterySprite.spriteName = "13";
                LotteryNumLab.text = "+3次";
                lotterItemType = LotteryType.LaFengPaoChe;
                lotteryNum = 3;
                break;
            case "63":
                LotterySprite.spriteName = "7";
                LotteryNumLab.text = "+1";
                lotterItemType = LotteryType.ChongSheng;
                lotteryNum = 1;
                break;
            case "71":
                LotterySprite.spriteName = "4";
                LotteryNumLab.text = "+3";
                lotterItemType = LotteryType.CaiHongZhiQiao;
                lotteryNum = 3;
                break;
            case "72":
                LotterySprite.spriteName = "15";
                LotteryNumLab.text = "+2次";
                lotterItemType = LotteryType.XingZhiLuChe;
                lotteryNum = 2;
                break;
            case "73":
                LotterySprite.spriteName = "9";
                LotteryNumLab.text = "+25";
                lotterItemType = LotteryType.BaoShi;
                lotteryNum = 25;
                break;
            case "81":
                LotterySprite.spriteName = "6";
                LotteryNumLab.text = "+4";
                lotterItemType = LotteryType.SiWangYiZhi;
                lotteryNum = 4;
                break;
            case "82":
                LotterySprite.spriteName = "12";
                LotteryNumLab.text = "+2次";
                lotterItemType = LotteryType.ShengDan;
                lotteryNum = 2;
                break;
            case "83":
                LotterySprite.spriteName = "14";
                LotteryNumLab.text = "+4";
                lotterItemType = LotteryType.Tili;
                lotteryNum = 4;
                break;
        }
        // Removes one random entry from the shared pool so it cannot be picked again.
        int index = Random.Range(0, LotteryImgsIndexList.Count);
        int num = CardMove.LotteryImgsIndexArray[LotteryImgsIndexList[index]];
        LotteryImgsIndexList.RemoveAt(index);

        // Hides the card back before the reward sprite and labels are shown.
        sprite.enabled = false;
        getLottery(lotterItemType, lotteryNum);
        LotterySprite.gameObject.SetActive(true);
        LotteryNumLab.gameObject.SetActive(true);
        LotteryHintLab.gameObject.SetActive(true);

        displayLottery();
    }


    //获得奖励
    private void getLottery(LotteryType type, int num)
    {
        switch (type)
        {
            case LotteryType.JinBi:
                PlayerDataMgr.Instance.AddStaticData(Datatype.Gold, num);
                break;
            case LotteryType.BaoShi:
                PlayerDataMgr.Instance.AddStaticData(Datatype.Gems, num);
                break;
            case LotteryType.Tili:
                // With Unlimited equal to 1, nothing is added and the refresh at the end is
                // skipped too.
                if (PlayerDataMgr.Instance.Unlimited == 1)
                {
                    return;
                }
                // Hearts are capped at 5, and temp is the overflow. With 3 hearts, a reward of 4
                // gives 4-(5-3)=2, so hearts become 5 and an error is logged. A reward of 1 gives
                // -1, so hearts become 4.
                int temp = num - (5 - PlayerDataMgr.PlayerHearts);
                if (temp > 0)
                {
                    PlayerDataMgr.PlayerHearts = 5;
                    Debug.LogError("向邮件发送未送完爱心！");
                }
                else if (temp == 0)
                {
                    PlayerDataMgr.PlayerHearts = 5;
                }
                else
                {
                    PlayerDataMgr.PlayerHearts += num;
                }
                break;
            case LotteryType.JiSuZhiYi:
                propertyAdd(ToolsInshopType.RWing, num);
                break;
            case LotteryType.JuRenYaoJi:
                propertyAdd(ToolsInshopType.BigMedical, num);
                break;
            case LotteryType.UBingDu:
                propertyAdd(ToolsInshopType.UViruses, num);
                break;
            case LotteryType.CaiHongZhiQiao:
                propertyAdd(ToolsInshopType.RainBow, num);
                break;
            case LotteryType.JingCha:
                PlayerDataMgr.Instance.SetRoleUseTimes(RoleType.Police, PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.Police) + num);
                break;
            case LotteryType.LaFengPaoChe:
                PlayerDataMgr.Instance.SetPetUseTimes(PetAnimalType.One, PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.One) + num);
                break;
            case LotteryType.ChongSheng:
                propertyAdd(ToolsInshopType.Rebon, num);
                break;
            case LotteryType.XingZhiLuChe:
                PlayerDataMgr.Instance.SetPetUseTimes(PetAnimalType.Three, PlayerDataMgr.Instance.GetPetUseTimes(PetAnimalType.Three) + num);
                break;
            case LotteryType.SiWangYiZhi:
                propertyAdd(ToolsInshopType.DWill, num);
                break;
            case LotteryType.ShengDan:
                PlayerDataMgr.Instance.SetRoleUseTimes(RoleType.SantaClaus, PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.SantaClaus) + num);
                break;
        }

        // Refreshes the gold, gem and stamina display after any grant.
        MainMenuButtonEventMgr.Instance.RefreshGoldJewelStaminaNo();
        
    }




    //正面显示
    private void displayLottery()
    {
        tr.onFinished.Clear();
        // The all-open flag is cleared after each card. Only at a round end is EnableButtonFunc
        // chained onto the reverse rotation, and only then is CardMove.IsShow set.
        if (CardMove.Instance.IsOpenAllChest)
        {
            CardMove.Instance.IsOpenAllChest = false;
            if (HaveOpenChestCount % 8 == 0)
            {
                ed.target = CardMove.Instance;
                CardMove.IsShow = true;
                ed.methodName = "EnableButtonFunc";
                tr.onFinished.Add(ed);
            }

        }
        // Rotates the card back to its start pose, which now shows the reward.
        tr.PlayReverse();
        
    }


    /// <summary>
    /// Re-enables clicks, fades the child sprite in, and restores CardMove's buttons and the cost
    /// labels.
    /// </summary>
    public void AllowClick()
    {
        Collider.enabled = true;
        ta.PlayForward();
        CardMove.Instance.EnableButtonFunc("0");
        CardContentHandle.Instance.LeftLabelShow(true);
    }

    public void NoAllowClick()
    {
        Collider.enabled = false;
        ta.PlayReverse();
    }

    /// <summary>
    /// Item counts are stored in SPPrefs under the enum name, and a missing key counts as 0.
    /// </summary>
    private void propertyAdd(ToolsInshopType type, int num)
    {
        int staminaNum = SPPrefs.GetInt(type.ToString(), 0);
        SPPrefs.SetInt(type.ToString(), staminaNum + num);
    }
}
