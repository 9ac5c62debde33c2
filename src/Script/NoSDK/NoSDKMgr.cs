/*
 * Grants purchases without any billing SDK: PayMgr calls Handler_PaySucceed directly when SDKType
 * is NoSDK. Each product type is routed to the manager that applies its reward, and the charge is
 * then reported to TalkingDataMgr. The reward calls follow PayResultCallBack's success path but
 * leave out its notices, the gift button and UI changes, and the extra relay-zombie revive steps.
 * The failure handler lists the same products, but only Rebirth reacts.
 */
using UnityEngine;

public class NoSDKMgr : MonoBehaviour
{
    public static NoSDKMgr Instance;
    /// <summary>
    /// Set true here and again in Awake; while it is false, a success grants nothing and skips the
    /// TalkingData report.
    /// </summary>
    bool isPay = true;
    void Awake()
    {
        Instance = this;
        isPay = true;
    }

    /// <summary>
    /// Takes the product type directly, unlike the SDK managers that receive a pay code string, so
    /// no reverse lookup is needed.
    /// </summary>
    public void Handler_PaySucceed(ProductNameType type)
    {
        if (isPay)
        {
            switch (type)
            {
                case ProductNameType.NewerBigGift://购买新手大礼包
                    Gift.Instance.PurchanseNewerGiftSuccessHander();
                    break;

                case ProductNameType.FreePlayBigGift: //购买畅玩大礼包
                    Gift.Instance.PurchansePlayGiftSuccessHander();
                    break;

                case ProductNameType.PropBigGift: //购买道具大礼包
                    Gift.Instance.PurchanseToolsGiftSuccessHander();
                    break;

                // Both role purchases here take one path: RoleBuySureSucceed, then marking the
                // intro screen as purchased when one is loaded.
                case ProductNameType.AiXiaoMei: //爱小妹
                    RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                    if (introduceMgr.Instance)
                    {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                    break;

                case ProductNameType.SantaZombie: //圣诞僵尸
                    RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                    if (introduceMgr.Instance)
                    {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                    break;

                case ProductNameType.DiamondSixty:  //钻石60颗
                    ShopMgr.Instance.JewelBuyOneSucceed();
                    break;

                // After the larger diamond pack, the scene-select notice is closed if it is
                // present, which the smaller pack does not do.
                case ProductNameType.DiamondOneHundredNinety://钻石190颗
                    ShopMgr.Instance.JewelBuyTwoSucceed();
                    if (SceneSelectNtf.Instance)
                    {
                        SceneSelectNtf.Instance.Quit();
                    }
                    break;

                case ProductNameType.Rebirth://原地复活
                    ReviveMgr.Instance.PuechaseReviveSucceed();
                    break;

                case ProductNameType.VIP://VIP购买成功
                    VIPMgr.Instance.GetVIPAwardSucceed();
                    if (ToolPurchaseNtf.Instance)
                    {
                        ToolPurchaseNtf.Instance.Quit();
                    }
                    break;

                case ProductNameType.Bathtub://浴盆
                    RoleUpgradePetDataMgr.Instance.PetBuySureSucceed();
                    if (introduceMgr.Instance)
                    {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                    break;

                case ProductNameType.Sleigh: //雪橇
                    // Sleigh marks the intro screen as purchased before calling PetBuySureSucceed,
                    // the reverse of Bathtub's order.
                    introduceMgr.Instance.SetAreadyPurchased();
                    RoleUpgradePetDataMgr.Instance.PetBuySureSucceed();
                    break;

                case ProductNameType.AddEnoughLove://充满爱心
                    PurchanseHeart.Instance.PurchaseSucceed();
                    break;

                // Relay zombie counts as a role purchase and also notifies JieLiMgr when that
                // manager is loaded.
                case ProductNameType.RelayZombie://接力僵尸
                    RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                    if (JieLiMgr.Instance)
                    {
                        JieLiMgr.Instance.PurchaseSucces();
                    }

                    if (introduceMgr.Instance)
                    {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                    break;

                case ProductNameType.UnlockLevels: //解锁关卡

                    MapSelectMgr.Instance.UnlockLevelSucceed();

                    break;


                // Default and any unlisted type grant nothing, but the charge is still reported
                // below.
                default:
                    break;
            }



            // Runs for every type while isPay is true, Default included.
            TalkingDataMgr.Instance.ChargeSuccess(type);
        }
        else
        {

        }
    }

    /// <summary>
    /// Only a failed Rebirth is handled, by letting ReviveMgr react; every other case does nothing.
    /// </summary>
    public void Handler_PayFailed(ProductNameType type)
    {
        switch (type)
        {
            case ProductNameType.NewerBigGift://购买新手大礼包
                break;

            case ProductNameType.FreePlayBigGift: //购买畅玩大礼包
                break;

            case ProductNameType.PropBigGift: //购买道具大礼包
                break;

            case ProductNameType.AiXiaoMei: //爱小妹
                break;

            case ProductNameType.SantaZombie: //圣诞僵尸
                break;


            case ProductNameType.DiamondSixty:  //钻石60颗
                break;

            case ProductNameType.DiamondOneHundredNinety:
                break;


            case ProductNameType.Rebirth:
                ReviveMgr.Instance.PuechaseReviveFailed();
                break;

            case ProductNameType.VIP:

                break;

            case ProductNameType.Bathtub:
                break;

            case ProductNameType.Sleigh:
                break;


            case ProductNameType.AddEnoughLove:
                break;

            case ProductNameType.RelayZombie:
                break;


            case ProductNameType.UnlockLevels: //解锁关卡

                break;


            default:
                break;
        }
    }
}
