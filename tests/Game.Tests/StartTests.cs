/*
 * Drives the game from first launch to the main menu through TestGame's Boot, Relaunch, Click,
 * Show and StepUntil, with Engine.Step advancing simulated time. Each test boots first; user
 * creation has to wait for the server's user id, and checks that span launches call Relaunch so
 * that kept prefs and cached files are read back. RunTutorialUntil stands in for physics by
 * sending trigger-enter messages as the player comes near, and PlayTutorialRoads chains its waits
 * with the clicks that each tutorial prompt asks for.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// The start reaches the main menu, the new user is created, the daily sign-in reward, the notice with
// its local cache, the tutorial and the upgrade tutorial.
public class StartTests
{
    // Once the server has given the user id, the player types a name and confirms.
    static void CreateUser(string name)
    {
        // The name is typed only after the server's user id has arrived; if it never comes, the
        // test fails here instead of at a later step.
        Assert.True(TestGame.StepUntil(() => !string.IsNullOrEmpty(PlayerDataMgr.Instance.UserId)));
        GameHost.Execute("type UserCreateMgr.inputName " + name);
        Click("UserCreateMgr.CreateUser");
        // One simulated second lets the create request or the validation message settle before the
        // caller asserts.
        Engine.Step(1f);
    }

    [Fact]
    public void FirstLaunchBootsToTheMainMenuAndOpensUserCreation()
    {
        TestGame.Boot();

        Assert.Equal(0, Debug.ExceptionCount);
        Assert.True(Loading.LoadedShowFinished);
        Assert.True(MainMenu.Instance != null && MainMenu.Instance.gameObject.activeInHierarchy);
        Assert.True(Setting.Instance != null);
        // IsFirstIn is 1 only on a launch with no kept user.
        Assert.Equal(1, PlayerDataMgr.Instance.IsFirstIn);
        Assert.Equal("shown", Show("UserCreateMgr.ts"));
        Assert.True(TestGame.StepUntil(() => !string.IsNullOrEmpty(PlayerDataMgr.Instance.UserId)));
        Assert.NotEqual("网络连接失败，请检查网络是否连接!", Show("NetNtfMgr.mNtfText")); // the sign-in answered
    }

    [Fact]
    public void TypedNameCreatesTheUserOnTheServerAndOpensTheTutorial()
    {
        TestGame.Boot();
        Click("RandomGetNameHandle.OnClick");
        // The name is wrapped in quotes so that it must match a whole entry of the JsonName
        // resource, not part of a longer name.
        Assert.Contains("\"" + Show("UserCreateMgr.inputName") + "\"", Resources.Load<TextAsset>("Json/JsonName").text);

        CreateUser("Zed");
        Assert.Equal("1", PlayerDataMgr.Instance.HasCreateUser);
        Assert.True(TestGame.StepUntil(() => PlayerDataMgr.Instance.UserCreateSuccess == "1"));
        // The typed "Zed" is kept upper-cased as "ZED".
        Assert.Equal("ZED", PlayerDataMgr.Instance.UserName);
        Assert.Equal("hidden", Show("UserCreateMgr.ts"));
        Assert.Equal("shown", Show("TutorialMgr.UITutorialStart"));

        // the next launch signs the kept user in: no user screen, no fault
        TestGame.Relaunch();
        // Five seconds give the relaunched game time to sign the kept user in before the window is
        // checked.
        Engine.Step(5f);
        Assert.Equal("hidden", Show("UserCreateMgr.ts"));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Theory]
    [InlineData("GM", "姓名不能包含敏感词汇！")]
    [InlineData("ZOMBIE", "姓名长度不能大于5！")]
    [InlineData("", "请输入姓名...！")]
    public void BlockedTooLongOrEmptyNameIsRefused(string name, string message)
    {
        TestGame.Boot();
        // "GM" is a blocked word, "ZOMBIE" has six letters against a limit of five, and "" is
        // empty; each refusal leaves HasCreateUser at "0" and the window open.
        CreateUser(name);
        Assert.Equal(message, Show("NetNtfMgr.mNtfText"));
        Assert.Equal("0", PlayerDataMgr.Instance.HasCreateUser);
        Assert.Equal("shown", Show("UserCreateMgr.ts"));
    }

    [Fact]
    public void SignInGrantsTheFirstDaysGoldOnceAndNotAgainTheSameDay()
    {
        TestGame.Boot();
        CreateUser("Zed");
        // Gold is read after creation, so only the sign-in grant is counted in the +300 below.
        int gold = PlayerDataMgr.GoldNum;
        Click("TutorialMgr.SkipTutorial");
        Assert.False(TutorialMgr.Instance.IsTutorial);
        Assert.True(TestGame.StepUntil(() => PlayerDataMgr.GoldNum == gold + 300));
        Assert.Equal("shown", Show("LoginRewardEveryDayMgr.ts"));
        // Two more seconds with unchanged gold show that the first day's reward is granted once,
        // not again each frame.
        Engine.Step(2f);
        Assert.Equal(gold + 300, PlayerDataMgr.GoldNum);
        Click("LoginRewardEveryDayMgr.ReveiveLoginReward");
        Assert.True(TestGame.StepUntil(() => Show("NoticeMgr.ts") == "shown"));
        Assert.Equal("hidden", Show("LoginRewardEveryDayMgr.ts"));

        // the next launch the same day: the server refuses a second sign-in, the notice shows instead
        TestGame.Relaunch();
        // The same-day relaunch goes straight to the notice, and gold stays at gold + 300.
        Assert.True(TestGame.StepUntil(() => Show("NoticeMgr.ts") == "shown"));
        Assert.Equal("hidden", Show("LoginRewardEveryDayMgr.ts"));
        Assert.Equal(gold + 300, PlayerDataMgr.GoldNum);
    }

    // The server's sign_num opens the window on that day, the days before marked as taken.
    [Theory]
    [InlineData(2, "RWing", 2)]
    [InlineData(3, "Gold", 500)]
    [InlineData(4, "UViruses", 1)]
    [InlineData(5, "Jewel", 10)]
    [InlineData(6, "Rebon", 1)]
    [InlineData(7, "Jewel", 28)]
    public void EachSignInDayGrantsItsReward(int day, string kept, int added)
    {
        TestGame.Boot();
        int before = SPPrefs.GetInt(kept, 0);
        // Setting the day directly replaces the server's sign_num; for example, day 3 adds 500 to
        // the "Gold" pref, and the two earlier items show their taken mark.
        LoginRewardEveryDayMgr.Instance.HaveLoginDays = day;
        LoginRewardEveryDayMgr.Instance.OpenLoginRewardEveryDayUI();
        Engine.Step(3f);
        Assert.Equal(before + added, SPPrefs.GetInt(kept, 0));
        Assert.Equal(day - 1, Object.FindObjectsOfType<LoginRewardItem>().Count(i => i.LoginRewardResultSprite.gameObject.activeSelf));
    }

    [Fact]
    public void NoticeComesFromTheServerOnceAndIsThenReloadedFromTheCache()
    {
        TestGame.Boot();
        // Deleting the cached notice before relaunching leaves the title empty until the server is
        // asked.
        File.Delete(DataRead.UrlNotice);
        TestGame.Relaunch();
        Assert.Equal("", Show("NoticeMgr.titleLab"));

        Click("RankBottomMgr.OpenNoticeUI");
        Assert.True(TestGame.StepUntil(() => Show("NoticeMgr.titleLab") == "公告"));
        Assert.Equal("shown", Show("NoticeMgr.ts"));
        Assert.Equal("欢迎来到僵尸世界！每天登录都可领取奖励，连续登录七天奖励更丰厚。", Show("NoticeMgr.contentLab"));
        Engine.Step(1f);
        Click("NoticeMgr.CloseNoticeUI");
        Assert.True(TestGame.StepUntil(() => Show("NoticeMgr.ts") == "hidden"));

        // This relaunch never opens the notice, so the title and description can only come from
        // the cache the earlier fetch wrote.
        TestGame.Relaunch();
        Assert.Equal("公告", Show("NoticeMgr.titleLab"));
        Assert.Equal("祝您游戏愉快！", Show("NoticeMgr.descLab"));
    }

    [Fact]
    public void NoticeWithoutTheServerShowsTheNetworkMessage()
    {
        TestGame.Boot();
        string url = Network.ServerUrl;
        // Nothing answers on port 9 of the local host, so the request fails; the finally block
        // restores the URL for later tests.
        Network.ServerUrl = "http://127.0.0.1:9/";
        try
        {
            Click("NetWorkMgr.GetNotice");
            Assert.True(TestGame.StepUntil(() => Show("NetNtfMgr.mNtfText") == "网络连接失败，请检查网络是否连接！"));
        }
        finally { Network.ServerUrl = url; }
        Assert.Equal("hidden", Show("NoticeMgr.ts"));
    }

    // The player runs on through the tutorial's roads, meeting each trigger once as it is reached (the person of the infect
    // step, the next road's trigger once the tutorial is over, the finish line, whose volume is as large as its scale;
    // at a junction the player takes the right).
    internal static void RunTutorialUntil(System.Func<bool> condition)
    {
        // Each trigger is kept here once it has fired, so it is met only once even though it stays
        // in range for many steps.
        var met = new System.Collections.Generic.HashSet<MonoBehaviour>();
        // At most 1200 steps of 0.1 s, which is 120 simulated seconds, before the final assert.
        for (int i = 0; i < 1200 && !condition(); i++)
        {
            // Triggers are looked up again on every step because roads are spawned as the run goes
            // on; the range grows with depth, so a trigger of z scale 20 fires within 40 + 10 = 50
            // units.
            foreach (var t in new[] { typeof(HintTrigger), typeof(LRMTtrig), typeof(TutorialStepTrigger), typeof(NPCTrigger), typeof(TurnTrig), typeof(CellTrigger), typeof(TutorialZhongdian) }
                .SelectMany(type => Object.FindObjectsOfType(type)).Cast<MonoBehaviour>().ToList())
                if (Vector3.Distance(t.transform.position, RunTests.Player.position) < 40 + t.transform.lossyScale.z / 2 && met.Add(t))
                {
                    // The player's collider is passed just as a physics contact would pass it.
                    t.SendMessage("OnTriggerEnter", RunTests.Player.GetComponent<Collider>());
                    // At each junction the right branch is chosen so the run follows the same
                    // roads every time.
                    if (t is TurnTrig) GameHost.Execute("click PlayerSideMove.ChooseRight");
                }
            Engine.Step(0.1f);
        }
        // On a timeout the message gives the tutorial state, the distance and the game state.
        Assert.True(condition(), TutorialMgr.Instance._CurrentState + " at " + PlayerDataMgr.SingleDistance + " " + GameManger._CurrentGameState);
    }

    // On the tutorial's roads: the welcome hint is closed, then left and right are steered as the prompts ask, and the
    // mount is ridden when its button is shown (not in a stage).
    internal static void PlayTutorialRoads()
    {
        // The run stops until the welcome hint is shown; StopTime marks that pause.
        Assert.True(TestGame.StepUntil(() => TutorialMgr.Instance.StopTime));
        Click("TutorialMgr.HideUiHint");
        RunTutorialUntil(() => Show("TutorialMgr.TutorialHint") == "向左移动躲避障碍物");
        // While the left prompt is shown the player is held still, and 1.5 s later the steer is
        // accepted.
        Assert.Equal(0f, PlayerCtr.Instance.ForwardSpeed);
        Engine.Step(1.5f);
        Click("PlayerSideMove.LeftMove");
        RunTutorialUntil(() => Show("TutorialMgr.TutorialHint") == "向右移动躲避障碍物");
        Engine.Step(1.5f);
        Click("PlayerSideMove.RightMove");
        // The ride button is pressed only once the pet step is current and its finger prompt is
        // visible.
        RunTutorialUntil(() => TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.userPet && BLLMove.Instance.TtPetfinger.activeSelf);
        Click("BLLMove.EnableRide");
        RunTutorialUntil(() => Show("TutorialMgr.TutorialHint") == "恭喜您完成教程,您将获得一次免费“接力”,开始体验奇幻之旅!");
        // The "Tutorial" pref set to 1 is what keeps a later launch from opening the tutorial
        // again.
        Assert.Equal(1, SPPrefs.GetInt("Tutorial"));
        Assert.False(TutorialMgr.Instance.IsTutorial);
    }

    [Fact]
    public void FirstPlayGoesThroughTheTutorialRoadsAndStepsAndItsRewardGivesTenGems()
    {
        TestGame.Boot();
        CreateUser("Zed");
        Click("TutorialMgr.EnterIntoTutorial");
        Assert.True(TestGame.StepUntil(() => Show("TutorialMgr.TutorialUILableHint") == "点击\"无尽\"按钮进入排行榜!"));
        Assert.Equal(TutorialMgr.TutorialState.ToStartGame, TutorialMgr.Instance._CurrentState);
        // Click runs its space-separated targets in order: the menu, rank, role, pet and tool
        // screens that the tutorial walks through.
        Click("MainMenu.InterIntoWj RankMgr.NextBtnMsg RolePetDataMgr.RoleNormalDo RolePetMgr.DisplayScrollViewPet RolePetDataMgr.PetThreeDo RolePetMgr.Next PropMgr.PurchaseTool");
        Assert.Equal(TutorialMgr.TutorialState.ChooseToolOk, TutorialMgr.Instance._CurrentState);
        // With tools chosen, the second entry starts the run on the tutorial roads.
        Click("MainMenu.InterIntoWj");
        Assert.True(TestGame.StepUntil(() => TutorialMgr.Instance._CurrentState == TutorialMgr.TutorialState.LeftToAvoid));
        Assert.Equal(SceneType.Tutorial, CellSceneMgr.Instance.mCurrentScene);
        Assert.Contains(Object.FindObjectsOfType<TutorialRoad>(), r => r.TutorialL.activeInHierarchy);

        // the roads of the steps, then the run goes on in the graveyard until the finish line
        PlayTutorialRoads();
        // Once the road steps are done, the run moves on to the forest scene.
        Assert.Equal(1, SPPrefs.GetInt("AfterTutorial"));
        Assert.Equal(SceneType.FOREST, CellSceneMgr.Instance.mCurrentScene);
        RunTutorialUntil(() => Show("TutorialMgr.UITutorialEnd") == "shown");

        // back to the menu: its reward
        int gems = PlayerDataMgr.GemsNum;
        Click("TutorialMgr.QuitTutorial");
        Assert.Equal("shown", Show("TutorialMgr.UIRewardGems"));
        Click("TutorialMgr.QuitReward");
        // The reward is paid only when it is closed: ten more gems than before quitting.
        Assert.Equal(gems + 10, PlayerDataMgr.GemsNum);
        Assert.Equal("hidden", Show("TutorialMgr.UIRewardGems"));
        Assert.Equal(0, Debug.ExceptionCount);

        // done: the next play is a plain run, the next launch opens no tutorial
        MainMenu.Instance.InterIntoWj();
        MainMenu.Instance.ShowTools();
        MainMenu.Instance.InterIntoWj();
        Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
        Assert.Equal(SceneType.FOREST, CellSceneMgr.Instance.mCurrentScene);
        Assert.Empty(Object.FindObjectsOfType<TutorialRoad>());
        Assert.Equal(0, Debug.ExceptionCount);
        TestGame.Relaunch();
        Assert.False(TutorialMgr.Instance.IsTutorial);
    }

    [Fact]
    public void UpgradeTutorialOpensOnceTwentyZombiesAreCountedAndEndsWithTheUpgrade()
    {
        TestGame.Boot();
        // Nineteen is one short of the threshold, so no upgrade panel opens; twenty opens it.
        PlayerDataMgr.TotalZombieNum = 19;
        Click("FunctionMgr.ShowFunctionNew");
        Assert.Equal("hidden", Show("TutorialMgr.PalneUpgradeSt0"));

        PlayerDataMgr.TotalZombieNum = 20;
        Click("FunctionMgr.ShowFunctionNew");
        Assert.Equal("shown", Show("TutorialMgr.PalneUpgradeSt0"));
        // Two seconds move the upgrade tutorial from its first panel on to the second.
        Engine.Step(2f);
        Assert.Equal("shown", Show("TutorialMgr.PalneUpgradeSt1"));
        Click("MainMenuButtonEventMgr.OpenRoleUI");
        Assert.Equal("shown", Show("RoleUpgradePetMgr.PanelTtUpgradeObj"));
        Click("RoleUpgradePetDataMgr.RoleNormalUpgrade");
        Assert.Equal("shown", Show("RoleUpgradePetMgr.PanelTtUpgradeObj2"));
        Click("RoleUpgradePetDataMgr.RoleUpgradeSure");
        Engine.Step(2f);
        Assert.Equal("hidden", Show("RoleUpgradePetMgr.PanelTtUpgradeObj3"));
        // The "IsFirstUpgrade" pref marks the upgrade tutorial as done so that it is not shown
        // again.
        Assert.Equal(1, SPPrefs.GetInt("IsFirstUpgrade", 0));
    }
}
