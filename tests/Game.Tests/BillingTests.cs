using System.Linq;
using UnityEngine;
using Xunit;

// Paying through the phone's carrier billing: the shop's gem pack reaches the phone, and only the SDK's success callback grants it.
[Collection("Engine")]
public class BillingTests
{
    // A manager as Loading instantiates it from its LoadPfb/ prefab.
    static T Live<T>() where T : Component { return new GameObject(typeof(T).Name + "(Clone)").AddComponent<T>(); }

    // The main menu's shop with the pay managers, on a phone with this SIM.
    static void OpenShop(string sim)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Phone.Calls.Clear();
        Phone.SIM = sim;
        Live<PlayerDataMgr>();
        Live<MainMenuButtonEventMgr>();
        Live<introduceMgr>();
        Live<ShopMgr>();
        Live<PayResultCallBack>();
        Live<YDMMMgr>();
        Live<UnicomWoMgr>();
        Live<AYXSDKMgr>();
        Live<PayMgr>();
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
    [InlineData("1,", "YDMMMgr(Clone)")]
    [InlineData("2,13800000000", "UnicomWoMgr(Clone)")]
    [InlineData("3,", "AYXSDKMgr(Clone)")]
    public void SdkSuccessForThePayCodeGrantsTheGemsOnce(string sim, string sdk)
    {
        OpenShop(sim);
        GameObject.Find(sdk).SendMessage("Handler_PaySucceed", BilledCode());
        Engine.Step(0.2f);
        Assert.Equal(70, PlayerDataMgr.GemsNum);
    }
}
