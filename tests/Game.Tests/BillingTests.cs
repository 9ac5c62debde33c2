using System.Linq;
using UnityEngine;
using Xunit;

// Paying through the phone's carrier billing: the shop's gem pack reaches the phone, and only the SDK's success callback grants it.
[Collection("Engine")]
public class BillingTests
{
    // The main menu's shop with the pay managers, on a phone with this SIM.
    static void OpenShop(string sim)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Phone.Calls.Clear();
        Phone.SIM = sim;
        new GameObject("PlayerDataMgr").AddComponent<PlayerDataMgr>();
        new GameObject("MainMenuButtonEventMgr").AddComponent<MainMenuButtonEventMgr>();
        new GameObject("introduceMgr").AddComponent<introduceMgr>();
        new GameObject("ShopMgr").AddComponent<ShopMgr>();
        new GameObject("PayResultCallBack").AddComponent<PayResultCallBack>();
        new GameObject("YDMMMgr").AddComponent<YDMMMgr>();
        new GameObject("UnicomWoMgr").AddComponent<UnicomWoMgr>();
        new GameObject("AYXSDKMgr").AddComponent<AYXSDKMgr>();
        new GameObject("PayMgr").AddComponent<PayMgr>();
        Engine.Step(0.2f);
        ShopMgr.Instance.JewelBuyOne();
        Engine.Step(0.2f);
    }

    static string BilledCode() { return (string)Phone.Calls.Single(c => c.method == "Billing").args[0]; }

    [Theory]
    [InlineData("1,")]
    [InlineData("2,13800000000")]
    [InlineData("3,")]
    public void GemPackIsBilledOnThePhoneAndGrantsNothingUnpaid(string sim)
    {
        OpenShop(sim);
        Assert.Equal("006", BilledCode());
        Assert.Equal(0, PlayerDataMgr.GemsNum);
    }

    [Theory]
    [InlineData("1,", "YDMMMgr")]
    [InlineData("2,13800000000", "UnicomWoMgr")]
    [InlineData("3,", "AYXSDKMgr")]
    public void SdkSuccessForThePayCodeGrantsTheGemsOnce(string sim, string sdk)
    {
        OpenShop(sim);
        GameObject.Find(sdk).SendMessage("Handler_PaySucceed", BilledCode());
        Engine.Step(0.2f);
        Assert.Equal(70, PlayerDataMgr.GemsNum);
    }
}
