/*
 * Drives the game's menus end to end through a booted test game and checks what each choice leaves
 * behind: the chosen mode and stage, hearts, gold and gems, saved preferences and which screens
 * are shown. The static helpers chain the same screen sequence the tests need (boot past the
 * tutorial, pick a mode, pass role and tools screens, wait for the running state), so most tests
 * start from one of them and then assert on the singletons' state. Billing is checked through the
 * phone call log, and payment success is simulated by messaging the billing object with the code
 * that was billed. Several runs are played to their result screens with helpers from the start and
 * run tests, and those tests also require that no exception was logged.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Modes and the start of a run, maps and their unlocks, stages and their result, challenge mode, hearts.
public class MenusTests
{
    // A player past the tutorial on the main menu.
    static void BootPastTutorial()
    {
        // The boot must come first, because skipping the tutorial goes through the tutorial
        // manager's instance that the boot creates.
        TestGame.Boot();
        TutorialMgr.Instance.SkipTutorial();
    }

    // Stage mode: map, stage, role, tools, each screen's next button; then the tools' start button.
    static void ChooseStage()
    {
        // Ends on the tools screen without pressing its start button, so callers can change hearts
        // or gold before the run is asked for.
        MainMenu.Instance.InterIntoCG();
        MapSelect.Instance.EnterIntoMiniMap();
        MiniMapSelect.Instance.Next();
        RolePetMgr.Instance.Next();
    }

    // Challenge mode: its page, role, tools, each screen's next button.
    static void ChooseChallenge()
    {
        MainMenu.Instance.InterIntoTZ();
        ChangleMgr.Instance.Next();
        RolePetMgr.Instance.Next();
    }

    /// <summary>
    /// Builds on ChooseStage and then waits for the running state.
    /// </summary>
    static void StartStage()
    {
        ChooseStage();
        PropMgr.Instance.Next();
        // StepUntil returns false if the state never comes, so wrapping it in Assert makes a
        // stalled start fail here instead of in a later assertion.
        Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
    }

    // Stage 1-1 played through the tutorial's roads to its success screen.
    static void WinFirstStage()
    {
        BootPastTutorial();
        StartStage();
        StartTests.PlayTutorialRoads();
        StartTests.RunTutorialUntil(() => ChuangGuanOver.Instance.SuccessRoot.activeSelf);
    }

    /// <summary>
    /// Takes the first argument of the most recent call named "Billing"; LINQ's Last throws if no
    /// billing call was logged, which fails the calling test.
    /// </summary>
    static string BilledCode() { return (string)Phone.Calls.Last(c => c.method == "Billing").args[0]; }

    /// <summary>
    /// The 0.1 s step lets the success handler's effects show before the caller asserts them;
    /// GameObject.Find yields null if the object was not spawned, so SendMessage then throws.
    /// </summary>
    static void PaySucceeds() { GameObject.Find("YDMMMgr(Clone)").SendMessage("Handler_PaySucceed", BilledCode()); Engine.Step(0.1f); }

    [Fact]
    public void StageModeStartsTheFirstStageOfTheFirstMapTakingAHeart()
    {
        // The later asserts imply a run starts with five hearts: one is spent on starting, leaving
        // 4.
        BootPastTutorial();
        StartStage();

        Assert.Equal(GameMode.CG, MainMenu.Instance._CurrentModel);
        Assert.Equal(1, MapSelect.CurrentSelectMapId);
        Assert.Equal("1-1", SPPrefs.GetString("CurrSelectGq"));
        Assert.Equal(4, PlayerDataMgr.PlayerHearts);
        Assert.True(PlayerDataMgr.Instance.IsStartGame);
        Assert.False(MainMenu.Instance.MainMenuRootObj.activeSelf);
    }

    [Fact]
    public void EndlessModeStartsARunThroughRankRoleAndTools()
    {
        BootPastTutorial();
        MainMenu.Instance.InterIntoWj();
        Assert.True(MainMenu.IsDisPlayRank);
        RankMgr.Instance.NextBtnMsg();
        RolePetMgr.Instance.Next();
        PropMgr.Instance.Next();
        Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));

        Assert.Equal(GameMode.WJ, MainMenu.Instance._CurrentModel);
        Assert.Equal(4, PlayerDataMgr.PlayerHearts);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithoutHeartsTheHeartOfferOpensAndNoRunStarts(bool challenge)
    {
        BootPastTutorial();
        // With no hearts and gold enough for the challenge entry, the only thing that can block
        // the run is the heart check.
        PlayerDataMgr.PlayerHearts = 0;
        PlayerDataMgr.GoldNum = 600;
        if (challenge) ChooseChallenge();
        else ChooseStage();
        UnityEngine.Random.seed = 0; // the draw between the heart offer and the gift offer
        // The tools screen's start button is where the heart check happens, so the offer is looked
        // for after this press and a 2 s step.
        PropMgr.Instance.Next();
        Engine.Step(2f);
        Assert.Equal(600, PlayerDataMgr.GoldNum); // the challenge's entry is paid only for a run

        // The purchase panel must be up while the "enough hearts" panel stays hidden.
        Assert.True(PurchanseHeart.Instance.mPurchase.activeSelf && !PurchanseHeart.Instance.mHeartEnough.activeSelf);
        Assert.False(PlayerDataMgr.Instance.IsStartGame);
        Assert.NotEqual(GameState.GameRunning, GameManger._CurrentGameState);
        Assert.True(MainMenu.Instance.MainMenuRootObj.activeSelf);
    }

    [Theory]
    [InlineData(250, true)]
    [InlineData(150, false)]
    public void TheNextMapUnlocksFor200Gems(int gems, bool unlocked)
    {
        BootPastTutorial();
        PlayerDataMgr.GemsNum = gems;
        MainMenu.Instance.InterIntoCG();
        // Moves the selection to the second map, which is still locked, so the unlock notice is up
        // before the unlock is tried.
        MapSelect.Instance.ShowOutLine2();
        Assert.Equal(1, PlayerManager.CurrentSceneId);
        Assert.True(MapSelect.Instance.UnlockMapNtf.activeSelf);
        // Pays for the selected map. With 250 gems that leaves 50 and unlocks it; with 150 nothing
        // is taken and the mini map stays closed, so the current stage key stays empty.
        MapSelect.Instance.UnlockCurrentSelected();
        MapSelect.Instance.EnterIntoMiniMap();

        Assert.Equal(unlocked ? gems - 200 : gems, PlayerDataMgr.GemsNum);
        Assert.Equal(unlocked, MapSelect.Instance.IsSceneUnLocked(1));
        Assert.Equal(unlocked, PlayerDataMgr.Instance.GetSceneActiveState(UnlockSceneType.City));
        Assert.Equal(unlocked, MiniMapSelect.Instance.RootObj.activeSelf);
        Assert.Equal(unlocked ? "2-1" : "", MiniMapSelect.Instance.CurrentKeyCgNum);
    }

    [Theory]
    [InlineData(9000, true)]
    [InlineData(8999, false)]
    public void TheCityUnlocksByTheDistanceRunInTheGraveyard(int best, bool unlocked)
    {
        BootPastTutorial();
        // The stored best distance for the first scene is what the city's unlock compares against
        // its 9000 requirement; 9000 passes and 8999 does not, so the boundary is inclusive.
        SPPrefs.SetInt("Scene0Dis", best);
        MapUnlock.Instance.ShowUnlockSceneItem(1);
        Assert.Equal("9000", MapUnlock.Instance.NeedDis.text);
        MapUnlock.Instance.UnlockScene();

        Assert.Equal(unlocked, PlayerDataMgr.Instance.GetSceneActiveState(UnlockSceneType.City));
        Assert.Equal(unlocked, MapSelect.Instance.IsSceneUnLocked(1));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ThePaidMapUnlockIsGrantedOnlyByTheBillingSuccess(bool paid)
    {
        BootPastTutorial();
        MapSelectMgr.Instance.SelectCity();
        Engine.Step(0.1f);
        // The city's paid unlock must have triggered a billing call with this code before any
        // payment.
        Assert.Equal("014", BilledCode());
        // The unpaid case checks that opening billing alone grants nothing.
        if (paid) PaySucceeds();

        Assert.Equal(paid, PlayerDataMgr.Instance.GetSceneActiveState(UnlockSceneType.City));
    }

    [Theory]
    [InlineData(null, true, 20, "5", "300", "1_1_Star=1&1&1", 5, 0)]
    [InlineData(null, true, 0, "0", "300", "1_1_Star=1&1&0", 0, 300)]
    [InlineData(null, false, 20, "0", "0", null, 0, 0)]
    [InlineData("1_1_Star=1&1&1", true, 0, "0", "0", "1_1_Star=1&1&1", 0, 0)] // a replay with fewer stars keeps the best
    public void TheStageResultCountsTheStarTasksAndItsRewardIsClaimed(string kept, bool reachedTheEnd, int infected, string gems, string coins, string stars, int gemsGained, int goldGained)
    {
        BootPastTutorial();
        // A saved star string for 1-1, set before the run so the result has an earlier best to
        // compare against.
        if (kept != null) SPPrefs.SetString("1_1_State_Star", kept);
        StartStage();
        // the run's end, as the road's end and the run's counters leave it
        ChallengeTaskMgr.HasToTheEnd = reachedTheEnd;
        // Twenty infected earns the third star and 5 gems, with 300 shown in coins; with none, the
        // third star is missing and 300 gold is granted instead; a failed run writes no stars and
        // grants nothing.
        PlayerDataMgr.SingleZombieNum = infected;
        GameOver.Instance.ShowGameOverUI();
        // The 4 s step lets the result screen finish appearing before its labels are read.
        Engine.Step(4f);

        Assert.Equal(reachedTheEnd, ChuangGuanOver.Instance.SuccessRoot.activeSelf);
        Assert.Equal(!reachedTheEnd, ChuangGuanOver.Instance.FailedRoot.activeSelf);
        Assert.Equal(gems, ChuangGuanOver.Instance.GemsLabel.text);
        Assert.Equal(coins, ChuangGuanOver.Instance.CoinsLabel.text);
        Assert.Equal(stars, SPPrefs.GetString("1_1_State_Star"));
        // Reaching the end also opens stage 1-2.
        Assert.Equal(reachedTheEnd ? 1 : 0, SPPrefs.GetInt("1_2_State"));

        int gemsBefore = PlayerDataMgr.GemsNum, goldBefore = PlayerDataMgr.GoldNum;
        ChuangGuanOver.Instance.Back();
        // The reward screen is expected only when something is to be granted; in the failed and
        // replay rows both gains are zero, so it must stay closed.
        Assert.Equal(gemsGained + goldGained > 0, RewardMgr.Instance.Rootobj.activeSelf);
        if (RewardMgr.Instance.Rootobj.activeSelf) RewardMgr.Instance.LingQu();
        Assert.Equal(gemsBefore + gemsGained, PlayerDataMgr.GemsNum);
        Assert.Equal(goldBefore + goldGained, PlayerDataMgr.GoldNum);
        Assert.True(MainMenu.Instance.MainMenuRootObj.activeSelf);
    }

    [Fact]
    public void ChallengeModeCosts500GoldAndRewardsEachBossInTurn()
    {
        BootPastTutorial();
        PlayerDataMgr.GoldNum = 600;
        ChooseChallenge();
        PropMgr.Instance.Next();
        // The 500 gold entry is taken when the run is started: 600 leaves 100.
        Assert.Equal(100, PlayerDataMgr.GoldNum);

        // The bosses are expected in this fixed order, one per run segment.
        foreach (var boss in new[] { BossType.Plane, BossType.Robot, BossType.IronMan, BossType.Tank })
        {
            // each boss is fought in the run going on (after the countdown that follows the previous reward)
            Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
            Assert.Equal(boss, ChangleBossMgr.Instance._CurrentBossType);
            if (boss == BossType.Plane)
            {
                // the boss gate brings the plane on; the missiles met on the boss roads bring it down
                RunTests.RunInfectingUntil(() => UnityEngine.Object.FindObjectOfType<BossTrigger>() != null);
                RunTests.Hit("BossTrigger");
                // The plane enters with 8 hit points, which the missile loop below has to wear
                // down.
                Assert.Equal(8, PlaneMgr.Instance.PlaneHp);
                var fired = new System.Collections.Generic.List<AttackMissle>();
                // Bounded at 60 rounds of 2 s of play, and left as soon as the post-boss screen is
                // up.
                for (int i = 0; i < 60 && !ChangelPost.Instance.RootObj.activeSelf; i++)
                {
                    // Except(fired) keeps a missile from being triggered twice, and only missiles
                    // within 600 units of the player count as met.
                    var missile = UnityEngine.Object.FindObjectsOfType<AttackMissle>().Except(fired).FirstOrDefault(m => Vector3.Distance(m.transform.position, RunTests.Player.position) < 600);
                    if (missile != null) { fired.Add(missile); missile.SendMessage("OnTriggerEnter", RunTests.Player.GetComponent<Collider>()); }
                    RunTests.Play(2f);
                }
            }
            else ChangleBossMgr.Instance.EndBoss();
            // The post-boss screen is checked after 3.5 s, and its next button leads into the next
            // boss's countdown.
            Engine.Step(3.5f);
            Assert.True(ChangelPost.Instance.RootObj.activeSelf);
            ChangelPost.Instance.NextBoss();
        }
        // After the last boss the reward screen shows 30 gems; claiming it adds them, and the gold
        // ends at 3600, that is 3500 over the 100 left after the entry.
        Assert.True(TestGame.StepUntil(() => RewardMgr.Instance.Rootobj.activeSelf));
        Assert.Equal("X30", RewardMgr.Instance.GemsReward1.text);
        int gems = PlayerDataMgr.GemsNum;
        RewardMgr.Instance.LingQu();

        Assert.Equal(gems + 30, PlayerDataMgr.GemsNum);
        Assert.Equal(3600, PlayerDataMgr.GoldNum);
        Assert.True(MainMenu.Instance.MainMenuRootObj.activeSelf);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void ChallengeModeIsRefusedUnder500Gold()
    {
        BootPastTutorial();
        // One under the entry; the page opens but its next button must neither move on to role
        // selection nor take gold.
        PlayerDataMgr.GoldNum = 499;
        MainMenu.Instance.InterIntoTZ();
        Assert.True(ChangleMgr.Instance.RootObj.activeSelf);
        ChangleMgr.Instance.Next();

        Assert.False(MainMenu.IsDisplayRolePet);
        Assert.Equal(499, PlayerDataMgr.GoldNum);
    }

    [Fact]
    public void HeartsComeBackOneEveryTenMinutesUpToFive()
    {
        BootPastTutorial();
        PlayerDataMgr.PlayerHearts = 2;
        // A heart timestamp 25 minutes back earns two whole ten-minute periods, so 2 hearts become
        // 4, and the menu's stamina label shows the same value.
        SPPrefs.SetString("HeartTime", DateTime.Now.AddMinutes(-25).Ticks.ToString());
        Engine.Step(1.1f);

        Assert.Equal(4, PlayerDataMgr.PlayerHearts);
        Assert.Equal("MainMenuButtonEventMgr.staminaLab = 4", GameHost.Execute("show MainMenuButtonEventMgr.staminaLab"));
        // An hour back would earn six, but the count stops at five.
        SPPrefs.SetString("HeartTime", DateTime.Now.AddHours(-1).Ticks.ToString());
        Engine.Step(1.1f);
        Assert.Equal(5, PlayerDataMgr.PlayerHearts);
    }

    [Fact]
    public void InfinitePlayBoughtThroughBillingTakesNoHeart()
    {
        BootPastTutorial();
        Gift.Instance.PurchansePlayGift();
        Engine.Step(0.1f);
        // Opening the gift's billing does not set the flag; only the payment success sets it to 1.
        Assert.Equal(0, SPPrefs.GetInt("InfinitPlay"));
        PaySucceeds();
        Assert.Equal(1, SPPrefs.GetInt("InfinitPlay"));
        StartStage();

        // With the flag set, starting a stage leaves the hearts at five instead of 4.
        Assert.Equal(5, PlayerDataMgr.PlayerHearts);
    }

    [Fact]
    public void TheFirstStageRunsTheTutorialRoadsThenTheStagesOwnUntilItsFinishLineShowsTheSuccess()
    {
        BootPastTutorial();
        StartStage();
        // Stage 1-1 starts in the tutorial scene, so the tutorial's roads have to be played before
        // the stage's own.
        Assert.Equal(SceneType.Tutorial, CellSceneMgr.Instance.mCurrentScene);

        StartTests.PlayTutorialRoads();
        StartTests.RunTutorialUntil(() => ChuangGuanOver.Instance.SuccessRoot.activeSelf);
        // the stage's roads by id, its forms' people, then the finish line on the first road past its forms
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<RoadInfo>(), r => r.Id == 1);
        Assert.True(PlayerDataMgr.SingleZombieNum > 0);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<TutorialZhongdian>());
        // Only the first star is pinned, since the run's counters decide the others.
        Assert.StartsWith("1_1_Star=1&", SPPrefs.GetString("1_1_State_Star"));
        Assert.Equal(1, SPPrefs.GetInt("1_2_State"));
        // The run is paused while the success screen is up.
        Assert.Equal(GameState.GamePause, GameManger._CurrentGameState);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void TheNextStageFromTheSuccessScreenStartsAtTheStartLineAndRunsItsRoadsToItsOwnSuccess()
    {
        WinFirstStage();
        // Kept to check that playing 1-2 does not overwrite stage 1-1's stars.
        string stars = SPPrefs.GetString("1_1_State_Star");
        ChuangGuanOver.Instance.Next();
        Assert.True(MiniMapSelect.Instance.RootObj.activeSelf);
        MiniMapSelect.Instance.Next();
        RolePetMgr.Instance.Next();
        PropMgr.Instance.Next();
        Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
        Assert.Equal("1-2", SPPrefs.GetString("CurrSelectGq"));
        // The next stage starts with the player at the origin, the start line, and goes straight
        // to its own roads with no tutorial part.
        Assert.Equal(Vector3.zero, RunTests.Player.position);

        StartTests.RunTutorialUntil(() => ChuangGuanOver.Instance.SuccessRoot.activeSelf);
        Assert.StartsWith("1_2_Star=1&", SPPrefs.GetString("1_2_State_Star"));
        Assert.Equal(stars, SPPrefs.GetString("1_1_State_Star"));
        Assert.Equal(1, SPPrefs.GetInt("1_3_State"));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void AStageReplayedAfterItsSuccessAndLostShowsTheFailure()
    {
        WinFirstStage();
        // The first win opens 1-2 but not 1-3; a lost replay must not change that.
        Assert.Equal(0, SPPrefs.GetInt("1_3_State"));
        // Runs the result screen's Again button and the tools' start button as one click command.
        TestGame.Click("ChuangGuanOver.Again PropMgr.Next");
        Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
        StartTests.PlayTutorialRoads(); // the first stage's replay goes through the tutorial's roads again

        Assert.True(RunTests.RunUntil(() => ChuangGuanOver.Instance.FailedRoot.activeSelf));
        Assert.False(ChuangGuanOver.Instance.SuccessRoot.activeSelf);
        Assert.Equal(0, SPPrefs.GetInt("1_3_State"));
    }

    [Fact]
    public void TheCitysBossStageLaysItsBossRoadsWhoseBombsBeatTheRobotBeforeTheFinishLine()
    {
        // the city unlocked by the distance run in the graveyard; stage 2-3 open, as clearing stage 2-2 leaves it
        BootPastTutorial();
        // Unlocks the city the same way as the distance unlock test, then marks 2-3 open directly
        // instead of clearing 2-2.
        SPPrefs.SetInt("Scene0Dis", 9000);
        MapUnlock.Instance.ShowUnlockSceneItem(1);
        MapUnlock.Instance.UnlockScene();
        SPPrefs.SetInt("2_3_State", 1);
        MainMenu.Instance.InterIntoCG();
        MapSelect.Instance.ShowOutLine2();
        MapSelect.Instance.EnterIntoMiniMap();
        // Selects the third stage item on the city's mini map, which the next asserts expect to be
        // 2-3.
        GameHost.Execute("click GuanQiaItem#3.ShowSelect");
        MiniMapSelect.Instance.Next();
        RolePetMgr.Instance.Next();
        PropMgr.Instance.Next();
        Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
        Assert.Equal("2-3", SPPrefs.GetString("CurrSelectGq"));

        StartTests.RunTutorialUntil(() => UnityEngine.Object.FindObjectOfType<BossTrigger>() != null);
        RunTests.Hit("BossTrigger");
        StartTests.RunTutorialUntil(() => UnityEngine.Object.FindObjectOfType<RobotMgr>() != null);
        // The robot must enter with 8 hit points before any bomb is met.
        Assert.EndsWith(" = 8", GameHost.Execute("show RobotMgr.RobotHp"));
        // the zombie bombs on the boss roads (ids 4 and 5) are met one after another until the robot falls
        var met = new System.Collections.Generic.HashSet<ZombieBombTrg>();
        System.Func<ZombieBombTrg> near = () => UnityEngine.Object.FindObjectsOfType<ZombieBombTrg>()
            .FirstOrDefault(b => !met.Contains(b) && Vector3.Distance(b.transform.position, RunTests.Player.position) < 100);
        // At most 30 bombs are sought, and the loop stops once the boss is marked ended.
        for (int i = 0; i < 30 && !ChallengeTaskMgr.HasEndTheBoss; i++)
        {
            StartTests.RunTutorialUntil(() => near() != null || ChallengeTaskMgr.HasEndTheBoss);
            var bomb = near();
            // HashSet.Add returns false for a bomb already met, so each bomb's trigger is sent
            // only once.
            if (bomb != null && met.Add(bomb)) bomb.SendMessage("OnTriggerEnter", RunTests.Player.GetComponent<Collider>());
        }
        Assert.True(ChallengeTaskMgr.HasEndTheBoss);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<RoadInfo>(), r => r.Id == 4 || r.Id == 5);
        StartTests.RunTutorialUntil(() => ChuangGuanOver.Instance.SuccessRoot.activeSelf);
        // All three stars are expected for this boss stage, and winning it opens 2-4.
        Assert.Equal("2_3_Star=1&1&1", SPPrefs.GetString("2_3_State_Star"));
        Assert.Equal(1, SPPrefs.GetInt("2_4_State"));
        Assert.Equal(0, Debug.ExceptionCount);
    }
}
