using UnityEngine;
using System.Collections.Generic;

public class YDMMMgr : MonoBehaviour {
    // singleton pattern
    public static YDMMMgr Instance;

    public Dictionary<string, object> PayCodeDic;//计费点字典
    private List<int> payCodeKeyList;//计费点Key值的List
    private List<string> payCodeValueList;//计费点Value值的List
    private string payCode = string.Empty;//真正请求的计费点

    void Awake() {
        Instance = this;
    }
    /// <summary>
    /// 接口1：支付的时候调用此方法。payCode：请求的计费点
    /// </summary>
    public void StartPay(ProductNameType productNameType) {
        if (payCodeKeyList == null || payCodeValueList == null) {
            payCodeKeyList = new List<int>();
            payCodeValueList = new List<string>();
            for (int i = 0; i < PayCodeDic.Count; i++) {
                payCodeKeyList.Add(i);
                payCodeValueList.Add(PayCodeDic[((ProductNameType)i).ToString()].ToString());
            }
        }
        payCode = PayCodeDic[productNameType.ToString()].ToString();
#if UNITY_ANDROID
        Debug.LogError("Pay Code =======" + payCode);
        if (introduceMgr.Instance.Test) {
            return;
        }
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("Billing", payCode);
            }
        }
#endif
    }


    /*缴费成功*/
    public void Handler_PaySucceed(string payCode) {
        ProductNameType name = ProductNameType.Default;
        if (PayCodeDic.ContainsValue(payCode)) {
            for (int i = 0; i < PayCodeDic.Count; i++) {
                if (payCodeValueList[i] == payCode) {
                    name = (ProductNameType)payCodeKeyList[i];
                    break;
                }
            }
        }
        switch (name) {
            case ProductNameType.NewerBigGift:{
                    NetNtfMgr.Instance.StopWaitWithNtf("恭喜您购买新手大礼包成功!");
                    Gift.Instance.PurchanseNewerGiftSuccessHander();
                    Gift.Instance.closeGiftUI();
                    (MainMenuButtonEventMgr.Instance as MainMenuButtonEventMgr).EnableGift();
                }break;
            case ProductNameType.FreePlayBigGift:{
                    NetNtfMgr.Instance.StopWaitWithNtf("恭喜您购买畅玩大礼包成功!");
                    Gift.Instance.PurchansePlayGiftSuccessHander();
                    Gift.Instance.closeGiftUI();
                    (MainMenuButtonEventMgr.Instance as MainMenuButtonEventMgr).EnableGift();
                }break;
            case ProductNameType.PropBigGift:{
                    NetNtfMgr.Instance.StopWaitWithNtf("恭喜您购买道具大礼包成功!");
                    Gift.Instance.PurchanseToolsGiftSuccessHander();
                } break;
            case ProductNameType.AiXiaoMei: {
                    RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                    if (introduceMgr.Instance) {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                } break;
            case ProductNameType.SantaZombie: {
                    Debug.LogError("Buy Shneg ttttttttttttttttttt");
                    RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                    if (introduceMgr.Instance) {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                } break;
            case ProductNameType.DiamondSixty: {
                    ShopMgr.Instance.JewelBuyOneSucceed();
                } break;
            case ProductNameType.DiamondOneHundredNinety: {
                    ShopMgr.Instance.JewelBuyTwoSucceed();
                    if (SceneSelectNtf.Instance) {
                        SceneSelectNtf.Instance.Quit();
                    }
                }break;
            case ProductNameType.Rebirth: {
                    ReviveMgr.Instance.PuechaseReviveSucceed();
                } break;
            case ProductNameType.VIP:{
                    VIPMgr.Instance.GetVIPAwardSucceed();
                    if (ToolPurchaseNtf.Instance) {
                        ToolPurchaseNtf.Instance.Quit();
                    }
                }break;
            case ProductNameType.Bathtub: {
                    RoleUpgradePetDataMgr.Instance.PetBuySureSucceed();
                    if (introduceMgr.Instance) {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                }break;
            case ProductNameType.Sleigh: {
                    introduceMgr.Instance.SetAreadyPurchased();
                    RoleUpgradePetDataMgr.Instance.PetBuySureSucceed();
                } break;
            case ProductNameType.AddEnoughLove: {
                    PurchanseHeart.Instance.PurchaseSucceed();
                } break;
            case ProductNameType.RelayZombie: {
                    RoleUpgradePetDataMgr.Instance.RoleBuySureSucceed();
                    if (JieLiMgr.Instance) {
                        JieLiMgr.Instance.PurchaseSucces();
                    }
                    if (introduceMgr.Instance) {
                        introduceMgr.Instance.SetAreadyPurchased();
                    }
                    if (BLLMove.Instance) {
                        if (ReviveMgr.Instance) {
                            ReviveMgr.Instance.Purchase(1);
                        }
                        NtfMgr.Instance.ShowNtf("恭喜你购买接力僵尸成功!", NtfSize.min, 1, NtfLabelColorType.Yellow);
                        BLLMove.Instance.ReFreshJieLiState();
                    }
                } break;
            case ProductNameType.UnlockLevels: {
                    MapSelectMgr.Instance.UnlockLevelSucceed();
                } break;
            default:
                break;
        }
    }
    /*缴费失败*/
    public void Handler_PayFailed(string payCode) {
        if (Time.timeScale == 0) Time.timeScale = 1f;
        ProductNameType name = ProductNameType.Default;
        if (PayCodeDic.ContainsValue(payCode)) {
            for (int i = 0; i < PayCodeDic.Count; i++) {
                if (payCodeValueList[i] == payCode) {
                    name = (ProductNameType)payCodeKeyList[i];
                    break;
                }
            }
        }
        switch (name) {
            case ProductNameType.NewerBigGift: {
                } break;
            case ProductNameType.FreePlayBigGift: {
                } break;
            case ProductNameType.PropBigGift: {
                } break;
            case ProductNameType.AiXiaoMei: {
                } break;
            case ProductNameType.SantaZombie: {
                } break;
            case ProductNameType.DiamondSixty: {
                } break;
            case ProductNameType.DiamondOneHundredNinety: {
                } break;
            case ProductNameType.Rebirth: {
                    ReviveMgr.Instance.PuechaseReviveFailed();
                } break;
            case ProductNameType.VIP: {
                } break;
            case ProductNameType.Bathtub: {
                } break;
            case ProductNameType.Sleigh: {
                } break;
            case ProductNameType.AddEnoughLove: {
                } break;
            case ProductNameType.RelayZombie: {
                } break;
            case ProductNameType.UnlockLevels: {
                } break;
            default:
                break;
        }
    }

    /*缴费取消操作*/
    public void Handler_PayFailed_2(string Msg) {
        Time.timeScale = 1f;
    }
}
