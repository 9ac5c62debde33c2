/*
 * Checks role purchase and upgrade, the tools bought before a run and their upgrades, the
 * lottery's chests and the regular quests. Most steps fire chains of UI buttons through
 * TestGame.Click and read widgets back with Show. Each test starts from a freshly booted game, all
 * but the role-card test past the tutorial. The asserts imply 100 starting gems. ToToolsPage is
 * the shared click chain to the tools screen. The Prizes table with Kept and OpenAndCheckPrizes
 * turns each opened chest's code into the kept value it should raise.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestGame;
using Object = UnityEngine.Object;

// Roles and mounts, tools before a run, tool upgrades, the lottery, quests.
public class RolesTests
{
    // A player past the tutorial on the main menu.
    static void BootPastTutorial()
    {
        TestGame.Boot();
        TutorialMgr.Instance.SkipTutorial();
    }

    /// <summary>
    /// Reaches the tools screen through endless mode's rank and role pages. It is prefixed to tool
    /// clicks, and the BigBo lookup needs that screen open.
    /// </summary>
    const string ToToolsPage = "MainMenu.InterIntoWj RankMgr.NextBtnMsg RolePetMgr.Next";

    [Fact]
    public void RoleMenuBuysThePoliceForFortyGemsAndUpgradesItWithZombies()
    {
        BootPastTutorial();
        Click("MainMenuButtonEventMgr.OpenRoleUI RoleUpgradePetDataMgr.RolePoliceDo");
        // Starting gems of 100 minus the police's price of 40.
        Assert.Equal(60, PlayerDataMgr.GemsNum);
        Assert.True(PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Police));
        Assert.Equal(Characters.Police, PlayerManager.Instance.CurrentPlayer);

        PlayerDataMgr.TotalZombieNum = 20; // the zombies runs brought home
        // Twenty banked zombies buy level 1 and are spent entirely, leaving 0.
        Click("RoleUpgradePetDataMgr.RolePoliceUpgrade RoleUpgradePetDataMgr.RoleUpgradeSure");
        Assert.Equal(1, PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Police));
        Assert.Equal(0, PlayerDataMgr.TotalZombieNum);
        // The card at index 1 of the upgrade list shows the new level.
        Assert.Equal("LV.1", RoleUpgradePetDataMgr.Instance.RoleItemList[1].Level.text);
    }

    [Fact]
    public void ModePagesChooseTheBoughtRoleForTheRunPayingOnce()
    {
        BootPastTutorial();
        // Bought from the endless role page, the police costs the same 40 gems, counts one role
        // bought and becomes the current player.
        Click("MainMenu.InterIntoWj RankMgr.NextBtnMsg RolePetDataMgr.RolePoliceDo");
        Assert.Equal(60, PlayerDataMgr.GemsNum);
        Assert.Equal(1, PlayerDataMgr.TotalBuyRole);
        Assert.Equal(Characters.Police, PlayerManager.Instance.CurrentPlayer);
        Click("RolePetMgr.Next");
        // The role page's next button then opens the tools page.
        Assert.Equal("shown", Show("PropMgr.rootObj"));
    }

    [Fact]
    public void ARoleWonForTrialShowsItsUsesLeft()
    {
        BootPastTutorial();
        SPPrefs.SetInt("SantaClausUseTimes", 2); // the lottery's prize of two runs with Santa Claus
        // Relaunching makes the start read the stored use count rather than one already loaded.
        TestGame.Relaunch();
        Click("MainMenu.InterIntoWj RankMgr.NextBtnMsg");
        Assert.Equal("可使用2次", RolePetDataMgr.Instance.RoleLabelList[(int)RoleType.SantaClaus].text);
    }

    [Theory]
    [InlineData("MainMenuButtonEventMgr.OpenRoleUI RoleUpgradePetDataMgr.RolePoliceDo", "GoldAndGemsHint.Root")]
    [InlineData("MainMenu.InterIntoWj RankMgr.NextBtnMsg RolePetDataMgr.RolePoliceDo", "SceneSelectNtf.Root")]
    public void ThePoliceIsRefusedWithoutFortyGems(string clicks, string prompt)
    {
        BootPastTutorial();
        PlayerDataMgr.GemsNum = 30;
        Click(clicks);
        Assert.Equal(30, PlayerDataMgr.GemsNum);
        Assert.False(PlayerDataMgr.Instance.GetCurrentRoleActiveState(RoleType.Police));
        Assert.Contains("shown", Show(prompt));
    }

    [Fact]
    public void UpgradeWithoutEnoughZombiesOpensTheReminder()
    {
        BootPastTutorial();
        // The normal role's upgrade with no zombies banked stays at level 0 and shows the reminder
        // mask instead.
        Click("MainMenuButtonEventMgr.OpenRoleUI RoleUpgradePetDataMgr.RoleNormalUpgrade RoleUpgradePetDataMgr.RoleUpgradeSure");
        Assert.Equal(0, PlayerDataMgr.Instance.GetCurrentRoleLevel(RoleType.Normal));
        Assert.Equal("shown", Show("RoleUpgradePetMgr.ThirdMaskObj"));
    }

    [Fact]
    public void RoleCardsShowTheLevelTableAndTheUpgradeAndUnlockPanels()
    {
        // Only booted, without skipping the tutorial, so the role card is read as a new player
        // sees it.
        TestGame.Boot();
        Assert.EndsWith("| 600", Show("RoleSelectItem.mTiNengLabel")); // Normal, level 1, as Json/CharacterInfo has it
        Click("RoleSelectItem.showUpgrade RoleSelectItem.ShowUnlock");
        Assert.Equal("LV.1", Show("UpgradeMgr.LevelLab"));
        Assert.Equal("shown", Show("UnLock.tTran"));
    }

    [Fact]
    public void ToolsAreBoughtWithGoldOrGemsAndKept()
    {
        BootPastTutorial();
        // BigMedical is bought with gold and Rebon with gems: gold drops to 500 and gems from 100
        // to 90. Each is kept as a count of 1.
        Click(ToToolsPage + " PropMgr.One PropMgr.PurchaseTool PropMgr.Two PropMgr.PurchaseTool");
        Assert.Equal(500, PlayerDataMgr.GoldNum);
        Assert.Equal(90, PlayerDataMgr.GemsNum);
        Assert.Equal(1, SPPrefs.GetInt("BigMedical", 0));
        Assert.Equal(1, SPPrefs.GetInt("Rebon", 0));
        Assert.StartsWith("X1 | X1 | X0", Show("PropItemUI.numtext"));
    }

    [Theory]
    [InlineData("PropMgr.One", "BigMedical", "您的金币不足，请到商店兑换！")]
    [InlineData("PropMgr.Two", "Rebon", "您的宝石不足，请到商店购买！")]
    [InlineData("PropMgr.Seven", "DWing", "VIP专属道具,请先激活VIP!")]
    public void ToolsAreRefusedWithoutGoldGemsOrVIP(string tool, string kept, string prompt)
    {
        BootPastTutorial();
        PlayerDataMgr.GoldNum = 0;
        // The VIP row keeps 100 gems, so only the missing VIP can refuse it. The other rows have
        // neither gold nor gems.
        PlayerDataMgr.GemsNum = tool == "PropMgr.Seven" ? 100 : 0;
        Click(ToToolsPage + " " + tool + " PropMgr.PurchaseTool");
        Assert.Equal(0, SPPrefs.GetInt(kept, 0));
        // The refusal text may show on either hint widget, so both texts are joined before
        // searching.
        Assert.Contains(prompt, Show("GoldAndGemsHint.NtfText") + Show("ToolPurchaseNtf.NtfText"));
    }

    [Fact]
    public void WastelandSurvivorStartsWithRandomTools()
    {
        BootPastTutorial();
        PlayerDataMgr.Instance.SetRoleUseTimes(RoleType.SantaClaus, 2); // as the lottery's Christmas prize gives
        Click("MainMenu.InterIntoWj RankMgr.NextBtnMsg RolePetDataMgr.RoleSantaClausDo RolePetMgr.Next PropMgr.Next");
        // Starting the run with Santa Claus lays two random tools, here 3 and 8, each kept once.
        // One of the two trial uses is spent.
        Assert.True(TestGame.StepUntil(() => STRandomGiveTool.Instance.RootObj.activeSelf));
        Assert.Equal(new[] { 3, 8 }, PropMgr.Instance.RandomStToolsList);
        Assert.Equal(1, SPPrefs.GetInt("ST_RWing", 0));
        Assert.Equal(1, SPPrefs.GetInt("ST_MageNet", 0));
        Assert.Equal(1, PlayerDataMgr.Instance.GetRoleUseTimes(RoleType.SantaClaus));
    }

    /// <summary>
    /// Finds the BigBo upgrade item among the live Tool_Up_Item objects. First throws unless the
    /// tools screen is open.
    /// </summary>
    static Tool_Up_Item BigBo { get { return Object.FindObjectsOfType<Tool_Up_Item>().First(t => t._Type == UpdateToolType.BigBo); } }

    [Fact]
    public void ToolsLevelUpToFiveForGoldThenGems()
    {
        BootPastTutorial();
        Click(ToToolsPage); // the upgrades are on the tools screen
        PlayerDataMgr.GoldNum = 3000;
        // Six presses with 3000 gold: the level caps at 5, gold ends at 0 and gems drop from 100
        // to 70.
        for (int i = 0; i < 6; i++) BigBo.L_Update();
        Assert.Equal(5, SPPrefs.GetInt("BigBo_LV", 0));
        Assert.Equal(0, PlayerDataMgr.GoldNum);
        Assert.Equal(70, PlayerDataMgr.GemsNum);
        Assert.Equal("LV.5 (MAX)", BigBo.Grid.Level.text);
        Assert.Equal("变大疾行1000米,每局限用3次.", BigBo.Desc_Label.text);
    }

    [Fact]
    public void ToolUpgradeIsRefusedWithoutGold()
    {
        BootPastTutorial();
        Click(ToToolsPage);
        PlayerDataMgr.GoldNum = 0;
        // With no gold, the first level is refused: the stored level stays 0 and the gold hint
        // opens.
        BigBo.L_Update();
        Assert.Equal(0, SPPrefs.GetInt("BigBo_LV", 0));
        Assert.Contains("您的金币不足", Show("GoldAndGemsHint.NtfText"));
    }

    // What each chest holds (CardMove.ArrayLotteryItem) and what it grants: the kept value's key and the amount.
    static readonly string[] Prizes = ("11 Gold 200,12 Jewel 2,13 PlayerHearts 0,21 Gold 400,22 RWing 1,23 BigMedical 1,31 Jewel 6,32 UViruses 1,33 PlayerHearts 0,"
        + "41 Gold 500,42 RainBow 2,43 RWing 2,51 BigMedical 2,52 PoliceUseTimes 3,53 Jewel 15,61 Gold 988,62 PetOneUseTimes 3,63 Rebon 1,"
        + "71 RainBow 3,72 PetThreeUseTimes 2,73 Jewel 25,81 DWill 4,82 SantaClausUseTimes 2,83 PlayerHearts 0").Split(',');

    /// <summary>
    /// Reads a kept count with a default of 0, except PlayerHearts, whose default is 5 so an unset
    /// count compares as a full set.
    /// </summary>
    static int Kept(string key) { return SPPrefs.GetInt(key, key == "PlayerHearts" ? 5 : 0); }

    // Opens chests (the lottery screen, the deal by the chest button, then the clicks given) and checks each opened chest's prize was granted for the gems paid.
    static void OpenAndCheckPrizes(string clicks, int opened, int paid)
    {
        Click("MainMenuButtonEventMgr.OpenLotteryUI");
        Click("CardContentHandle.OpenChestButton"); // once the screen has wired it
        // Four seconds lets the deal finish before any chest is clicked.
        Engine.Step(4f);
        // Keys are the distinct second fields of Prizes. Each key's kept value is read before the
        // clicks.
        var keys = Prizes.Select(p => p.Split(' ')[1]).Distinct().ToArray();
        var before = keys.ToDictionary(k => k, Kept);
        Click(clicks);
        Engine.Step(2f);
        // The first opened codes in ArrayLotteryItem are matched to Prizes entries by prefix and
        // split into code, key and amount.
        var won = CardMove.Instance.ArrayLotteryItem.Take(opened).Select(code => Prizes.First(p => p.StartsWith(code)).Split(' ')).ToArray();
        // Each key is expected at its earlier value plus the summed amounts won under it, less the
        // gems paid for Jewel. For example, winning 12 Jewel 2 with 5 paid expects Jewel to end 3
        // lower.
        foreach (var k in keys)
            Assert.Equal(before[k] + won.Where(w => w[1] == k).Sum(w => int.Parse(w[2])) - (k == "Jewel" ? paid : 0), Kept(k));
    }

    [Theory]
    [InlineData(false, 5)]
    [InlineData(true, 0)]
    public void LotteryOpensAChestForGemsTheFirstFreeAfterSignIn(bool free, int paid)
    {
        BootPastTutorial();
        PlayerDataMgr.Instance.IsFreeLottery = free; // the day's sign-in reward gives a free chest
        OpenAndCheckPrizes("CardItem.OnClick", 1, paid);
        Assert.False(PlayerDataMgr.Instance.IsFreeLottery);
        // After one chest opens, free or paid, the next chest's price shows 10.
        Assert.Equal("10", Show("CardMove.LabUseJewelAcount"));
    }

    [Theory]
    [InlineData(false, 144)]
    [InlineData(true, 140)]
    public void LotteryButtonOpensAllChestsAtOnceTheFirstFreeAfterSignIn(bool free, int paid)
    {
        BootPastTutorial();
        // The 300 gems cover all eight chests: 144, or 140 with the first one free.
        PlayerDataMgr.GemsNum = 300;
        PlayerDataMgr.Instance.IsFreeLottery = free;
        OpenAndCheckPrizes("CardContentHandle.OpenChestButton", 8, paid); // dealt, the button opens them all
        // Every dealt card must be flagged as opened.
        Assert.DoesNotContain("False", Object.FindObjectsOfType<CardItem>().Select(c => c.IsRunALottery.ToString()));
    }

    [Fact]
    public void ToolsWonInTheLotteryShowOnTheToolsScreen()
    {
        BootPastTutorial();
        PlayerDataMgr.GemsNum = 300;
        OpenAndCheckPrizes("CardContentHandle.OpenChestButton", 8, 144);
        Click("LotteryMgr.CloseLotteryUI " + ToToolsPage);
        var items = Object.FindObjectsOfType<PropItemUI>();
        // Counts shown on the tools screen follow each tool's kept count, and at least one is
        // nonzero after eight chests.
        Assert.Contains(items, p => Kept(p.localType.ToString()) > 0);
        Assert.Equal(string.Join(" | ", items.Select(p => "X" + Kept(p.localType.ToString()))), Show("PropItemUI.numtext"));
    }

    [Fact]
    public void LotteryWithoutGemsOpensTheShopPrompt()
    {
        BootPastTutorial();
        PlayerDataMgr.GemsNum = 0;
        Click("MainMenuButtonEventMgr.OpenLotteryUI");
        Click("CardContentHandle.OpenChestButton");
        Engine.Step(4f);
        Click("CardItem.OnClick");
        // With 0 gems the chest stays shut, the shop prompt shows, and the next price is still 5.
        Assert.Equal(0, PlayerDataMgr.GemsNum);
        Assert.Equal("shown", Show("LotteryMgr.secondTs"));
        Click("CardItem.OnClick"); // a chest not opened leaves the next one's price
        Assert.Equal("5", Show("CardMove.LabUseJewelAcount"));
    }

    [Fact]
    public void RunCountersCompleteTheRegularQuestsWhoseRewardIsClaimed()
    {
        BootPastTutorial();
        Click("FunctionMgr.OpenTaskUI TaskUIMgr.GetReward");
        // With no quest done, claiming opens no reward panel.
        Assert.Equal("hidden", Show("RewardMgr.Rootobj")); // nothing done yet, nothing to claim
        var quests = QuestDataMgr.Instance.RegulerQuestList.ToArray();
        // goals[q] is the value the counters below give quest q's progress.
        int[] goals = { 500, 10, 5, 5 };

        // a run's counters, then its end checks the quests
        PlayerDataMgr.SingleDistance = 500;
        PlayerDataMgr.SingleZombieNum = 10;
        PlayerDataMgr.SingleObsCnt = PlayerDataMgr.SingleJumpCnt = 5;
        QuestData.instance.CheckQuests();
        // Quest progress is kept as '#'-separated values indexed by quest.
        var kept = SPPrefs.GetString("QuestData").Split('#');
        foreach (var q in quests) Assert.Equal(goals[q].ToString(), kept[q]);
        // Three of the regular quests show 100%, and the function menu's badge counts the same
        // three.
        Assert.Equal(3, Show("TaskUIMgr.tempRegular").Split("100%").Length - 1);
        Assert.Equal("3", Show("FunctionMgr.TsakFinisedLab"));

        Click("TaskUIMgr.GetReward RewardMgr.LingQu");
        // Claiming adds the finished quests' gold to reach 1300 and moves each quest's index to 1.
        // The badge then reads 0.
        Assert.Equal(1300, PlayerDataMgr.GoldNum);
        foreach (var q in quests) Assert.Equal(1, SPPrefs.GetInt("Regular_L_Index" + q, 0));
        Assert.Equal("0", Show("FunctionMgr.TsakFinisedLab"));
    }
}
