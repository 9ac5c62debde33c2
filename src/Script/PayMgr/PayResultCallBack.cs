/*
 * Applies the outcome of a carrier payment that arrives as a pay code. Each SDK manager passes its
 * PayCodeDic and the two parallel lists it built in StartPay. The code is matched to a list index,
 * the index is cast back to ProductNameType, and a switch runs that product's reward or failure
 * handling. A code that is not a value in the dictionary leaves the type at Default, which matches
 * no product.
 */
using UnityEngine;
using System.Collections.Generic;
using GIFT;

//付费回调管理
public class PayResultCallBack : MonoBehaviour 
{

    public static PayResultCallBack Instance;

    void Awake()
    {
        Instance = this;
    }

  

    #region 成功回调

    //成功回调
    public void BillingSucceedCallBack(string payCode,
        Dictionary<string, object> PayCodeDic,
        List<int> payCodeKeyList,
        List<string> payCodeValueList)
    {
        // Stays Default when the code is unknown, which falls through to the no-op default case.
        ProductNameType productNameType = ProductNameType.Default;

        // ContainsValue compares the boxed values with the string by value. The loop then relies
        // on the lists built in the manager's StartPay, which must have run before any callback.
        if (PayCodeDic.ContainsValue(payCode))
        {
            // Index i pairs payCodeValueList[i] with the enum value payCodeKeyList[i]. For
            // example, if PayCode maps product 3 to code X, a callback with X is found at i = 3
            // and gives (ProductNameType)3. If two products share a code, the first match wins.
            for (int i = 0; i < PayCodeDic.Count; i++)
            {
                if (payCodeValueList[i] == payCode)
                {
                    productNameType = (ProductNameType)payCodeKeyList[i];
                    break;
                }
            }
        }
        // Each case calls the managers that grant that product; the three gift packs also show a
        // success notice here, which NoSDKMgr skips.
        switch (productNameType)
        {
            case ProductNameType.NewerBigGift://购买新手大礼包

                // The newer and free-play gift packs end the waiting notice with a success
                // message, swap the buy button for its bought marker, close the gift UI and
                // re-enable the gift menu button.
                NetNtfMgr.Instance.StopWaitWithNtf("恭喜您购买新手大礼包成功!");
              
                FunctionMgr.Instance.NewerBtn.SetActive(false);
                FunctionMgr.Instance.NewerHasBuyObj.SetActive(true);

                Gift.Instance.PurchanseNewerGiftSuccessHander();
                Gift.Instance.closeGiftUI();
                MainMenuButtonEventMgr.Instance.EnableGift();

                break;

            case ProductNameType.FreePlayBigGift: //购买畅玩大礼包

                NetNtfMgr.Instance.StopWaitWithNtf("恭喜您购买畅玩大礼包成功!");
               
                FunctionMgr.Instance.InfinitPlayBtn.SetActive(false);
                FunctionMgr.Instance.InfinitPlayHasBuyObj.SetActive(true);

                Gift.Instance.PurchansePlayGiftSuccessHander();
                Gift.Instance.closeGiftUI();

                MainMenuButtonEventMgr.Instance.EnableGift();
                break;

            case ProductNameType.PropBigGift: //购买道具大礼包

                NetNtfMgr.Instance.StopWaitWithNtf("恭喜您购买道具大礼包成功!");
              
                Gift.Instance.PurchanseToolsGiftSuccessHander();

                break;

            case ProductNameType.AiXiaoMei: //爱小妹

                RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                if (introduceMgr.Instance)
                {
                    introduceMgr.Instance.SetAreadyPurchased();
                }
                break;

            case ProductNameType.SantaZombie: //圣诞僵尸

                Debug.LogError("Buy Shneg ttttttttttttttttttt");

                RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                if (introduceMgr.Instance)
                {
                    introduceMgr.Instance.SetAreadyPurchased();
                }
                break;

            case ProductNameType.DiamondSixty:  //钻石60颗
                
                ShopMgr.Instance.JewelBuyOneSucceed();

                break;

            // The larger diamond pack also closes the scene-select notice when one is open; the
            // 60-diamond pack does not.
            case ProductNameType.DiamondOneHundredNinety:
                
               
                ShopMgr.Instance.JewelBuyTwoSucceed();

                if (SceneSelectNtf.Instance)
                {
                    SceneSelectNtf.Instance.Quit();
                }

                break;

            case ProductNameType.Rebirth://原地复活

                ReviveMgr.Instance.PuechaseReviveSucceed();
                break;

            // The VIP reward is granted, then the tool purchase notice is closed if it is present.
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

                introduceMgr.Instance.SetAreadyPurchased();
                RoleUpgradePetDataMgr.Instance.PetBuySureSucceed();

                break;

            case ProductNameType.AddEnoughLove://充满爱心

                PurchanseHeart.Instance.PurchaseSucceed();

                break;

            case ProductNameType.RelayZombie://接力僵尸
                RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                if (JieLiMgr.Instance)
                {
                    JieLiMgr.Instance.PurchaseSucces();
                }

                if(introduceMgr.Instance)
                {
                    introduceMgr.Instance.SetAreadyPurchased();
                }
                // The extra revive, the notice and the relay-state refresh run only when BLLMove
                // is loaded; ReviveMgr.Purchase(1) also needs ReviveMgr to be present.
                if (BLLMove.Instance)
                {
                    if (ReviveMgr.Instance)
                    {
                        ReviveMgr.Instance.Purchase(1);
                    }

                    NtfMgr.Instance.ShowNtf("恭喜你购买接力僵尸成功!", NtfSize.min, 1, NtfLabelColorType.Yellow);

                    BLLMove.Instance.ReFreshJieLiState();
                }

                break;

            case ProductNameType.UnlockLevels: //解锁关卡

                MapSelectMgr.Instance.UnlockLevelSucceed();

                break;

            default:
                break;
        }
    }

    #endregion


    #region 失败回调

    //失败回调
    public void BillingFailedCallBack(string payCode,
        Dictionary<string, object> PayCodeDic,
        List<int> payCodeKeyList,
        List<string> payCodeValueList)
    {
        // A failure restores normal time only if the game was paused at exactly 0, so a slowed
        // timescale is left as it is.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }

        // Same reverse lookup as the success path, with the same precondition on the lists.
        ProductNameType productNameType = ProductNameType.Default;

        if (PayCodeDic.ContainsValue(payCode))
        {
            for (int i = 0; i < PayCodeDic.Count; i++)
            {
                if (payCodeValueList[i] == payCode)
                {
                    productNameType = (ProductNameType)payCodeKeyList[i];
                    break;
                }
            }
        }

        switch (productNameType)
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


            // Rebirth is the only failure with a reaction; every other product case does nothing.
            case ProductNameType.Rebirth:
                ReviveMgr.Instance.PuechaseReviveFailed();
                break;

            case ProductNameType.VIP:

                break;

            case ProductNameType.Bathtub:
                   
                break;

            case ProductNameType.Sleigh:  //雪橇
                    
                break;

           
            case ProductNameType.AddEnoughLove:  //充满爱心
                break;

            case ProductNameType.RelayZombie:  //接力僵尸
                    
                break;

            case ProductNameType.UnlockLevels: //解锁关卡
                
                break;



            default:
                break;
        }

    }

    #endregion

}
