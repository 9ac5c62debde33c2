using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The shops, the paid offers through the phone's carrier billing, settings, pause and the back key.
public class ShopTests : IDisposable
{
    /// <summary>
    /// Tests that change the SIM leave "1," behind for the next test's boot.
    /// </summary>
    public void Dispose() { Phone.SIM = "1,"; }

    // The game closed and started again on the same phone: what is kept stays.

    [Fact]
    public void GoldBoughtWithGemsShowsOnTheMenuAndIsKept()
    {
        TestGame.Boot();
        Click("MainMenuButtonEventMgr.OpenGoldUI ShopMgr.GoldBuyOne");
        // One buy turns 1000 gold and 100 gems into 3750 gold and 50 gems.
        Assert.Equal("3750", Show("MainMenuButtonEventMgr.goldLab"));
        Assert.Equal("50", Show("MainMenuButtonEventMgr.jewelLab"));
        // the analytics services keep what the game sends (Umeng: that the game became active)
        Assert.Equal("[VirtualCoinCharge:Buy2500Gold:50]", Show("TalkingDataGA.Events"));
        Assert.Equal("[ActiveGame]", Show("Umeng.Analytics.Events"));

        // The values must survive a relaunch, which proves they were stored and not only shown.
        TestGame.Relaunch();
        Assert.Equal("3750", Show("MainMenuButtonEventMgr.goldLab"));
        Assert.Equal("50", Show("MainMenuButtonEventMgr.jewelLab"));
    }

    [Fact]
    public void GoldWithoutEnoughGemsIsRefused()
    {
        TestGame.Boot();
        Click("ShopMgr.GoldBuyTwo");
        // A refused buy leaves the starting 1000 gold and 100 gems.
        Assert.Equal(1000, PlayerDataMgr.GoldNum);
        Assert.Equal(100, PlayerDataMgr.GemsNum);
        Assert.Equal("宝石不足，请购买宝石！", NtfMgr.Instance.twMin.GetComponent<UILabel>().text);
    }

    [Fact]
    public void ShopTabsSpendCoinsAndDiamondsAndShowThem()
    {
        TestGame.Boot();
        // The diamonds are written to the prefs straight away, without any purchase.
        SPPrefs.SetInt("Diamonds", 100); // a player who has diamonds
        Click("ShopUI.OpenCoinUI CoinsBuy.AddCoin5 ShopUI.OpenPropertyUI PropertyBuy.DunBuy ShopUI.OpenGiftBagUI GiftBagBuy.MiddleGiftBagBuy ShopUI.OpenStaminaUI StaminaBuyMgr.AddStaminaTwo");
        Assert.Equal("500", Show("DiamondCoinMgr.coinLab"));
        Assert.Equal("10", Show("ShopBtnHandle.DiamondLab"));
        Assert.Equal("x7", Show("MainMenuTopButtonMgr.staminaLab"));
        Assert.Equal(new[] { 6, 5, 5 }, new[] { ShopData.Instance.Duns, ShopData.Instance.SpeedShoes, ShopData.Instance.VirusPrototypes });
    }

    [Theory]
    [InlineData("ShopUI.OpenCoinUI CoinsBuy.AddCoin4")]
    [InlineData("ShopUI.OpenPropertyUI PropertyBuy.SpeedShoeBuy")]
    [InlineData("ShopUI.OpenGiftBagUI GiftBagBuy.BigGiftBagBuy")]
    public void ShopTabBuysWithoutCoinsOrDiamondsAreRefused(string clicks)
    {
        TestGame.Boot();
        Click(clicks);
        // Every count stays at zero: a refused buy takes and gives nothing.
        Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { ShopData.Instance.Coins, ShopData.Instance.Diamonds, ShopData.Instance.SpeedShoes, ShopData.Instance.VirusPrototypes });
    }

    [Fact]
    public void OlderStoreShowsItsFramesAndGivesHearts()
    {
        TestGame.Boot();
        Click("UISTore.ActiveHearts");
        Assert.Equal("shown", Show("UISTore.HeartActive"));
        Assert.Equal("hidden", Show("UISTore.GoldActive"));
        Click("UISTore.BuyHeart1");
        Assert.Equal(15, PlayerDataMgr.PlayerHearts);
        Assert.Equal("shown", Show("StoreNtf.Root"));
    }

    // Each paid offer bills its pay code on the phone, which answers unpaid: nothing is granted. Only the carrier
    // SDK's success callback for that code grants the product, exactly once.
    [Theory]
    [InlineData("1,", "YDMMMgr", "MainMenuButtonEventMgr.OpenJewelUI ShopMgr.JewelBuyOne", "006", "Jewel", 170)]
    [InlineData("2,13800000000", "UnicomWoMgr", "MainMenuButtonEventMgr.OpenJewelUI ShopMgr.JewelBuyOne", "006", "Jewel", 170)]
    [InlineData("3,", "AYXSDKMgr", "MainMenuButtonEventMgr.OpenJewelUI ShopMgr.JewelBuyOne", "006", "Jewel", 170)]
    [InlineData("1,", "YDMMMgr", "ShopMgr.JewelBuyTwo", "007", "Jewel", 280)]
    [InlineData("1,", "YDMMMgr", "MainMenuButtonEventMgr.OpenNewerGift Gift.PurchanseNewerGift", "001", "Gold", 6000)]
    [InlineData("1,", "YDMMMgr", "MainMenuButtonEventMgr.OpenInfinitPlayGift Gift.PurchansePlayGift", "002", "InfinitPlay", 1)]
    [InlineData("1,", "YDMMMgr", "MainMenuButtonEventMgr.OpenToolsGift Gift.PurchanseToolsGift", "003", "RainBow", 20)]
    [InlineData("1,", "YDMMMgr", "ExitMgr.SureMethod", "003", "RainBow", 20)]
    [InlineData("1,", "YDMMMgr", "MainMenuButtonEventMgr.OpenVIPUI VIPMgr.GetVIPAward", "009", "VIP", 1)]
    [InlineData("1,", "YDMMMgr", "MainMenuButtonEventMgr.OpenStaminalUI PurchanseHeart.Purchase", "012", "PlayerHearts", 5)]
    [InlineData("1,", "YDMMMgr", "introduceMgr.IntroduceCharacterJieLi introduceMgr.Lingqu", "013", "CharactersTortoise", 1)]
    public void PaidOfferIsGrantedOnlyByTheSuccessCallback(string sim, string sdk, string clicks, string payCode, string kept, int granted)
    {
        // The SIM is set before Boot, since each row expects its own SDK object to exist
        // afterwards.
        Phone.SIM = sim;
        TestGame.Boot();
        // Two hearts leave room for the heart offer's grant to show as 5.
        PlayerDataMgr.PlayerHearts = 2; // short of hearts, so that filling them shows
        // The exceptions are counted after Boot, so only those raised by this offer count.
        int before = SPPrefs.GetInt(kept), exceptions = Debug.ExceptionCount;
        // The calls are cleared so Single sees only this offer's bill and fails if it bills twice.
        Phone.Calls.Clear();

        Click(clicks);
        Assert.Equal(payCode, (string)Phone.Calls.Single(c => c.method == "Billing").args[0]);
        Assert.Equal(before, SPPrefs.GetInt(kept));

        // The success arrives as the SDK's own message on its clone, carrying the pay code billed.
        GameObject.Find(sdk + "(Clone)").SendMessage("Handler_PaySucceed", payCode);
        Engine.Step(0.2f);
        Assert.Equal(granted, SPPrefs.GetInt(kept));
        Assert.Equal(exceptions, Debug.ExceptionCount);
    }

    // The start's commands do what a player can: a grant that only a paid bill calls, and a typed value that is no input, are refused.
    [Fact]
    public void TheStartGrantsNothingUnpaid()
    {
        TestGame.Boot();
        // Each refusal is the host's answer; the gems staying at 100 and VIP staying off confirm
        // nothing slipped through.
        Assert.Equal("ShopMgr.JewelBuyOneSucceed: only a paid bill grants that", GameHost.Execute("click ShopMgr.JewelBuyOneSucceed"));
        Assert.Equal("PlayerDataMgr.GemsNum: not an input", GameHost.Execute("type PlayerDataMgr.GemsNum 5000"));
        Assert.Equal("PlayerDataMgr.SetVIPActiveState: no such handler", GameHost.Execute("click PlayerDataMgr.SetVIPActiveState True"));
        Engine.Step(1f);
        Assert.Equal(100, PlayerDataMgr.GemsNum);
        Assert.False(PlayerDataMgr.Instance.GetVIPActiveState());
    }

    [Fact]
    public void NewbieGiftIsOfferedUntilBought()
    {
        TestGame.Boot();
        // It is called twice because the first call offers nothing.
        Gift.Instance.OpenRandomGiftUI(); // the first end of a run offers nothing, the next one a gift
        Gift.Instance.OpenRandomGiftUI();
        Assert.True(Gift.Instance.GiftArray[0].activeSelf);

        Click("Gift.PurchanseNewerGift");
        GameObject.Find("YDMMMgr(Clone)").SendMessage("Handler_PaySucceed", "001");
        Engine.Step(1f);
        Gift.Instance.OpenRandomGiftUI();
        Assert.False(Gift.Instance.GiftArray[0].activeSelf);
    }

    // The offers when a run ends (GameManger's death path opens them): the first relay is free, later ones are billed.
    [Fact]
    public void FirstRelayIsFreeThenBilled()
    {
        TestGame.Boot();
        Phone.Calls.Clear();
        Click("JieLiMgr.OpenJieliUI");
        Assert.Equal("免费接力", Show("JieLiMgr.BtnContentLab"));
        // The free relay is used up, so on reopening the label no longer reads free.
        Click("JieLiMgr.PurchaseJieli JieLiMgr.OpenJieliUI");
        Assert.Equal("接力", Show("JieLiMgr.BtnContentLab"));
        Assert.DoesNotContain(Phone.Calls, c => c.method == "Billing");

        Click("JieLiMgr.PurchaseJieli");
        // The paid relay bills the same code as the tortoise offer above, and unpaid the role
        // stays locked.
        Assert.Equal("013", (string)Phone.Calls.Single(c => c.method == "Billing").args[0]);
        Assert.False(PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Tortoise));
    }

    [Fact]
    public void UnpaidReviveLeavesTheReviveOfferOpen()
    {
        TestGame.Boot();
        ReviveMgr.Instance.OpenReviveUI(false);
        Click("ReviveMgr.PuechaseRevive");
        // Unpaid, time runs at normal speed and the revive offer stays up.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(GameState.GameRevive, GameManger._CurrentGameState);
        Assert.Equal("shown", Show("ReviveMgr.ts"));
    }

    [Fact]
    public void MusicAndSoundSwitchesAreKeptAndShown()
    {
        TestGame.Boot();
        Click("MainMenuButtonEventMgr.OpenSetting Setting.MusicButtonControl Setting.EffectButtonControl Setting.Quit");
        Assert.True(SoundManager.Instance.MusicSource.mute && SoundManager.Instance.EffectSource.mute);
        SoundManager.Instance.PlayOneShot(EffectMusicType.Coins);
        // Muted sources stay silent even for a one-shot effect.
        Assert.False(SoundManager.Instance.EffectSource.isPlaying || SoundManager.Instance.MusicSource.isPlaying);

        TestGame.Relaunch();
        Assert.Equal("shown", Show("Setting.MusicOffObj"));
        Assert.Equal("shown", Show("Setting.SoundOffObj"));
        Assert.True(SoundManager.Instance.MusicSource.mute && SoundManager.Instance.EffectSource.mute);
    }

    static void PressBack()
    {
        // The key is held for 0.1 s, then the half second lets the exit dialog open.
        Input.SetKey(KeyCode.Escape, true);
        Engine.Step(0.1f);
        Input.SetKey(KeyCode.Escape, false);
        Engine.Step(0.5f);
    }

    static void CreateUser()
    {
        GameHost.Execute("type UserCreateMgr.inputName Zed");
        Click("UserCreateMgr.CreateUser");
        float until = Time.time + 3f; // the sign-in and the notice come and go
        TestGame.StepUntil(() => Time.time > until);
        // The back-key tests depend on this flag once the user exists.
        Assert.True(PlayerDataMgr.Instance.IsAllowExit);
    }

    [Fact]
    public void BackKeyAsksBeforeExiting()
    {
        TestGame.Boot();
        CreateUser();
        PressBack();
        Assert.Equal("shown", Show("ExitMgr.ts"));
        // The exit dialog pauses time, and closing it restores 1.
        Assert.Equal(0f, Time.timeScale);

        Click("ExitMgr.CloseThis");
        Assert.Equal("hidden", Show("ExitMgr.ts"));
        Assert.Equal(1f, Time.timeScale);
        PressBack();
        int quits = Application.QuitCount;
        Click("ExitMgr.ExitMethod");
        Assert.Equal(quits + 1, Application.QuitCount);
    }

    // The exit offer's tools pack billed on China Mobile (YDMMMgr) and on the other carriers (PayResultCallBack), unpaid: the game runs on.
    [Theory]
    [InlineData("1,")]
    [InlineData("2,13800000000")]
    public void AnUnpaidExitOfferClosesAndTheGameRunsOn(string sim)
    {
        Phone.SIM = sim;
        TestGame.Boot();
        CreateUser();
        int tools = SPPrefs.GetInt("RainBow");
        PressBack();
        // The exit offer bills the tools pack; unpaid, the RainBow count is unchanged.
        Click("ExitMgr.SureMethod");
        Engine.Step(1f);
        Assert.Equal("hidden", Show("ExitMgr.ts"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(tools, SPPrefs.GetInt("RainBow"));
    }

    // Settings, help desk, about and help: shown while open, and the back key waits until they close.
    [Theory]
    [InlineData("MainMenuButtonEventMgr.OpenSetting", "Setting.RootTw", "Setting.Quit")]
    [InlineData("FunctionMgr.OpenKeFu", "Kefu.RootTw", "Kefu.Quit")]
    [InlineData("AiYouXiMoreMgr.OpenAboutUI", "AiYouXiMoreMgr.aboutTS", "AiYouXiMoreMgr.CloseAboutUI")]
    [InlineData("AiYouXiMoreMgr.OpenHelpUI", "AiYouXiMoreMgr.helpTS", "AiYouXiMoreMgr.CloseHelpUI")]
    public void BackKeyWaitsWhileAPanelIsOpen(string open, string panel, string close)
    {
        TestGame.Boot();
        CreateUser();
        Click(open);
        Assert.Equal("shown", Show(panel));
        PressBack();
        // The exit dialog stays hidden while the panel is open.
        Assert.Equal("hidden", Show("ExitMgr.ts"));

        Click(close);
        Engine.Step(1f);
        Assert.Equal("hidden", Show(panel));
        Assert.True(PlayerDataMgr.Instance.IsAllowExit);
    }

    // Pause in a run (UIRT.PauseGame shows it): continue counts 3, 2, 1, Go! and the run goes on.
    [Fact]
    public void ContinueAfterPauseCountsDownAndResumes()
    {
        TestGame.Boot();
        Click("LocalPauseCtr.ShowPauseUI");
        Assert.Equal("shown", Show("LocalPauseCtr._Root"));
        Click("LocalPauseCtr.Continue");
        Assert.Equal("hidden", Show("LocalPauseCtr._Root"));
        // Continue starts the count at 3 at once; 4.2 s reaches Go!.
        Assert.Equal("3", UIMgr.Instance.TimeCntLabel.text);

        Engine.Step(4.2f);
        Assert.Equal("Go!", UIMgr.Instance.TimeCntLabel.text);
        Assert.Equal(GameState.GameRunning, GameManger._CurrentGameState);
    }
}
