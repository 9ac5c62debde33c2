using System.Linq;
using UnityEngine;
using Xunit;

// The run, started from the menu as a player does (endless mode), driven with the host's commands.
public class RunTests
{
    // Skip the tutorial, then the endless mode's three steps: ranks, tools, start; the count-down ends after about 8 s.
    // (buying first, on the tools screen, the tools whose buttons are named)
    internal static void StartEndlessRun(params string[] tools)
    {
        TestGame.Boot();
        TutorialMgr.Instance.SkipTutorial();
        // The first call leaves the menu and the second, after the tools screen, starts the run,
        // so tools can only be bought between the two calls.
        MainMenu.Instance.InterIntoWj();
        MainMenu.Instance.ShowTools();
        foreach (var tool in tools)
        {
            // Tools are bought in pairs of clicks: the tool's button, then the purchase.
            GameHost.Execute("click PropMgr." + tool);
            GameHost.Execute("click PropMgr.PurchaseTool");
        }
        MainMenu.Instance.InterIntoWj();
        // Nine seconds covers the count-down of about 8 s with one to spare, so callers can assert
        // GameRunning at once.
        Engine.Step(9f);
    }

    /// <summary>
    /// The host echoes "hit &lt;trigger&gt;" when it fired the trigger, so any other reply fails
    /// here rather than at a later, less clear assertion.
    /// </summary>
    internal static void Hit(string trigger) { Assert.Equal("hit " + trigger, GameHost.Execute("hit " + trigger)); }

    internal static Transform Player { get { return PlayerManager.Instance.CurrentPlayerinfo.transform; } }

    // The game runs on a while as a player keeps running: the road laid last is entered when the player reaches it (its
    // trigger meets the player; at a junction the player takes the right), and the meat button is pressed when HP runs low.
    internal static void Play(float seconds)
    {
        // Steps of 0.2 s at the start speed of 90 move the player about 18 units, well inside the
        // 60-unit reach below, so no road's trigger is passed between checks.
        for (float t = 0; t < seconds; t += 0.2f)
        {
            // The last trigger found is taken as the newest road's trigger, as all the helpers
            // here do.
            var trigger = Object.FindObjectsOfType<CellTrigger>().Last();
            var turn = trigger.transform.parent.GetComponentInChildren<TurnTrig>();
            // The junction is entered only while it is not yet CellMgr's current one, so the turn
            // and the right choice happen once per junction.
            if (turn != null && CellMgr.Instance.CurrentTurnTilemarker != turn.tm)
            {
                turn.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
                GameHost.Execute("click PlayerSideMove.ChooseRight");
            }
            // At 18 units a step, a trigger within 60 is met before the player runs past it.
            if (Vector3.Distance(trigger.transform.position, PlayerManager.Instance.transform.position) < 60)
                trigger.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
            // At 250 HP the meat is eaten, which keeps long searches for a road alive. The click
            // is sent only while the run is on.
            if (PlayerHPMgr.CurrHp < 250 && GameManger._CurrentGameState == GameState.GameRunning) GameHost.Execute("click SkillItem#3.MeatHandle");
            Engine.Step(0.2f);
        }
    }

    // The player runs on until the road laid last is entered.
    internal static void EnterNewestRoad()
    {
        var last = Object.FindObjectsOfType<CellTrigger>().Last();
        // There are at most 100 steps of 0.2 s, that is 20 s of game time. If no new road comes,
        // the caller's own assertion reports it.
        for (int i = 0; i < 100 && Object.FindObjectsOfType<CellTrigger>().Last() == last; i++) Play(0.2f);
    }

    // The player enters road after road (at most sixty) until the condition holds.
    internal static void EnterRoadsUntil(System.Func<bool> condition)
    {
        // The assert after the loop fails the test when sixty roads pass without the condition.
        for (int i = 0; i < 60 && !condition(); i++) EnterNewestRoad();
        Assert.True(condition());
    }

    // Runs the game second by second until the condition holds (at most two minutes).
    internal static bool RunUntil(System.Func<bool> condition)
    {
        // It returns the last check instead of asserting, so each caller wraps it in Assert.True.
        for (int i = 0; i < 120 && !condition(); i++) Engine.Step(1f);
        return condition();
    }

    [Fact]
    public void RunFollowsTheRoadWithDistanceScoreAndSpeedRisingUntilDeathEndsInGameOver()
    {
        StartEndlessRun();

        Assert.Equal(GameState.GameRunning, GameManger._CurrentGameState);
        // 90 is the start speed, which the shoes and death-run tests below compare against.
        Assert.Equal(90f, PlayerCtr.Instance.ForwardSpeed);
        float z = PlayerManager.Instance.transform.position.z;
        Engine.Step(1f);
        // One second at 90 covers 90 units, and the margin of 50 allows for the count-down's last
        // moments.
        Assert.True(PlayerManager.Instance.transform.position.z > z + 50);
        int dis = (int)PlayerDataMgr.SingleDistance;
        Assert.True(dis > 100);
        // The label shows the distance cut to a whole number, as the cast does.
        Assert.Equal("UILT.DisNumLabel = " + dis, GameHost.Execute("show UILT.DisNumLabel"));
        Assert.Equal("UILT.ScoreLabel = " + PlayerDataMgr.SingleScore, GameHost.Execute("show UILT.ScoreLabel"));

        // entering a road lays the next one
        var roads = Object.FindObjectsOfType<TileMarker>().Length;
        EnterNewestRoad();
        Assert.Equal(roads + 1, Object.FindObjectsOfType<TileMarker>().Length);

        // HP drains to 0: relay and revive offers count down, then the results
        Assert.True(RunUntil(() => GameOver.Instance.RootTw.gameObject.activeInHierarchy));
        Assert.Equal(((int)PlayerDataMgr.SingleDistance).ToString(), GameOver.Instance.SingleDisLabel.text);
        // Zero logged exceptions over the whole run means no handler threw along the way.
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void PlayerSteersSidewaysAndJumps()
    {
        StartEndlessRun();

        GameHost.Execute("click PlayerSideMove.LeftMove");
        Engine.Step(0.5f);
        Assert.True(Player.localPosition.x < -5);

        GameHost.Execute("click HPAndRMove.Jump");
        Assert.Equal(1, PlayerDataMgr.SingleJumpCnt);
        // While airborne the player is on the default layer. The one-second step lets the jump end
        // and the layer return.
        Assert.Equal(GameLayer.DefaultLayer, Player.gameObject.layer);
        Engine.Step(1f);
        Assert.Equal(GameLayer.PlayerLayer, Player.gameObject.layer);
    }

    [Fact]
    public void AtAJunctionTheRoadGoesOnTheSideChosen()
    {
        StartEndlessRun();
        EnterRoadsUntil(() => Object.FindObjectOfType<TurnTrig>() != null);

        // The junction's trigger must be hit before the side is chosen, or PlayerchoseType stays
        // unset.
        Hit("TurnTrig");
        GameHost.Execute("click PlayerSideMove.RightMove");
        Assert.Equal(ChildRoadType.RIGHT, CellMgr.Instance.PlayerchoseType);
        var junction = Object.FindObjectOfType<TurnTrig>().tm;
        // The first waypoint of the right branch lays the next road, which must sit at endMarker2,
        // the right branch's end.
        junction.RchildWaypoint[0].GetComponent<CellTrigger>().SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
        var next = Object.FindObjectsOfType<TileMarker>().Last();
        Assert.Equal(junction.endMarker2.position, next.transform.position);
        // The y angles are compared to one decimal place.
        Assert.Equal(junction.endMarker2.eulerAngles.y, next.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void PeopleMetJoinTheHordeAndCoinsZombiesAndTheBearAreCollected()
    {
        StartEndlessRun();
        EnterRoadsUntil(() => Object.FindObjectOfType<NPCTrigger>() != null);

        int gold = PlayerDataMgr.SingleGold;
        Hit("NPCTrigger");
        // The first person met becomes a follower in ZombiePt[0]. The one-second step lets it
        // reach within 1 unit of its slot.
        Assert.Equal(1, PlayerDataMgr.SingleZombieNum);
        Assert.True(PlayerDataMgr.SingleGold > gold);
        Assert.Equal("UILT.ZombieNumLabel = 1", GameHost.Execute("show UILT.ZombieNumLabel"));
        var slot = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0];
        var follower = slot.GetComponentInChildren<ZombieDie>();
        Assert.NotNull(follower);
        Engine.Step(1f);
        Assert.True(Vector3.Distance(follower.transform.position, slot.position) < 1f);

        gold = PlayerDataMgr.SingleGold;
        Hit("JBTrigger");
        // Each coin trigger adds exactly 2 gold.
        Assert.Equal(gold + 2, PlayerDataMgr.SingleGold);
        Hit("ZombieTrigger");
        Assert.Equal(2, PlayerDataMgr.SingleZombieNum);

        // The bear appears on its own; RunUntil waits up to two minutes for it.
        Assert.True(RunUntil(() => Object.FindObjectOfType<Bear>() != null));
        Hit("Bear");
        Engine.Step(0.5f);
        Assert.Equal("1", BearCnt.Instance.BearCntLb.text);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void TrapsLowerHpAndRunningIntoTheWallAtAJunctionKillsTheHordeAndEndsTheRun()
    {
        StartEndlessRun();
        EnterRoadsUntil(() => Object.FindObjectOfType<NPCTrigger>() != null);
        Hit("NPCTrigger");
        var follower = PlayerManager.Instance.CurrentPlayerinfo.ZombiePt[0].GetComponentInChildren<ZombieDie>();

        // past 400 m the forest's people come with traps
        EnterRoadsUntil(() => Object.FindObjectOfType<TaoHarm>() != null);
        // Short steps on both sides let HP settle. The 50–55 range leaves room for the ordinary
        // drain during the step beside the trap's own damage.
        Engine.Step(0.1f);
        int hp = PlayerHPMgr.CurrHp;
        Hit("TaoHarm");
        Engine.Step(0.1f);
        Assert.InRange(hp - PlayerHPMgr.CurrHp, 50, 55);

        EnterRoadsUntil(() => Object.FindObjectOfType<CrashTrigger>() != null);
        Hit("CrashTrigger");
        // The crash stops the player dead and kills the follower taken earlier.
        Assert.Equal(0f, PlayerCtr.Instance.ForwardSpeed);
        Assert.True(follower.ZombieDead);
        Assert.True(RunUntil(() => GameOver.Instance.RootTw.gameObject.activeInHierarchy));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    // Enters roads until the named pick-up lies on one, then the player meets it.
    static void PickUp(string name)
    {
        EnterRoadsUntil(() => GameObject.Find(name) != null);
        GameObject.Find(name).GetComponentInChildren<ProperTyTrigger>().SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
    }

    [Fact]
    public void PickUpsOnTheRoadEnableTheirPowerUps()
    {
        StartEndlessRun();

        PickUp("Shield");
        Assert.True(AIMgr.Instance.ArmorAI.enabled);
        Assert.True(PlayerManager.Instance.CurrentPlayerinfo.EnergeEff.activeInHierarchy);
        PickUp("Shoes");
        Assert.True(AIMgr.Instance.FastRun.enabled);
        Engine.Step(1f);
        Assert.True(PlayerCtr.Instance.ForwardSpeed > 90);

        // past 1500 m NpcLoadMgrMD lays a power-up beside the people (past 3000 m a roast pig too)
        int gold = PlayerDataMgr.SingleGold + PlayerDataMgr.SingleGems;
        EnterRoadsUntil(() => GameObject.Find("prop") != null);
        var prop = GameObject.Find("prop").GetComponentInChildren<ProperTyTrigger>();
        // The pick-up's type is a private field read by reflection, so renaming it breaks this
        // test.
        var type = (ProperType)typeof(ProperTyTrigger).GetField("type", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(prop);
        prop.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
        switch (type)
        {
            case ProperType.Magnet: Assert.True(AIMgr.Instance.MagnetAI.enabled); break;
            case ProperType.Medicine_Blue: Assert.True(AIMgr.Instance.FastFowardAI.enabled); break;
            case ProperType.Medicine_Green: Assert.True(PlayerManager.Instance.GetFallowZombieCnt() > 0); break; // a horde at once
            case ProperType.BaoXiang: Assert.True(PlayerDataMgr.SingleGold + PlayerDataMgr.SingleGems > gold); break;
            // The remaining types are told apart by the heal effect's clone, whose name is matched
            // as it is spelled.
            default: Assert.NotNull(Player.Find("heailngRitual(Clone)")); break; // meat heals
        }
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheMagnetButtonUsesAKeptMagnetElseBuysOneForGemsWhichAnalyticsRecord(bool bought)
    {
        StartEndlessRun(bought ? new[] { "th9" } : new string[0]);
        Assert.Equal("SkillItem#2.skillType = MageNet", GameHost.Execute("show SkillItem#2.skillType"));
        Assert.Equal("SkillItem#2.skillNo = X" + (bought ? 1 : 0), GameHost.Execute("show SkillItem#2.skillNo"));

        int gems = PlayerDataMgr.GemsNum, events = TalkingDataGA.Events.Count;
        GameHost.Execute("click SkillItem#2.MagnetHandle");
        Assert.True(AIMgr.Instance.MagnetAI.enabled);
        Assert.Equal(0, PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.MageNet));
        // Using a kept magnet costs nothing; buying one costs 8 gems, so 100 gems become 92.
        Assert.Equal(bought ? gems : gems - 8, PlayerDataMgr.GemsNum);
        // the gems spent in the run reach TalkingData; Umeng was started with the game's key and channel
        Assert.Equal(bought ? events : events + 1, TalkingDataGA.Events.Count);
        // The event text must match exactly, down to its last part, the 8 gems.
        if (!bought) Assert.Equal("VirtualCoinCharge:BuySlillFiveInGame:8", TalkingDataGA.Events.Last());
        Assert.Equal("Dangle", Umeng.Analytics.ChannelId);
    }

    // Runs on, infecting the people and taking the zombies met on each road, until the condition holds.
    internal static void RunInfectingUntil(System.Func<bool> condition)
    {
        // Up to 200 rounds of 1 s, stopping early once the run ends so the assertion reports the
        // state it ended in.
        for (int i = 0; i < 200 && !condition() && GameManger._CurrentGameState == GameState.GameRunning; i++)
        {
            // Both trigger kinds are cast to MonoBehaviour so one loop meets them all.
            foreach (var met in Object.FindObjectsOfType<NPCTrigger>().Cast<MonoBehaviour>().Concat(Object.FindObjectsOfType<ZombieTrigger>()))
                met.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
            Play(1f);
        }
        // The message shows the state, infected count, energy and HP, telling why the bar never
        // filled.
        Assert.True(condition(), GameManger._CurrentGameState + " infected " + PlayerDataMgr.SingleZombieNum + " energy " + UILT.Instance.EnergeZombieNum + " hp " + PlayerHPMgr.CurrHp);
    }

    // the people infected fill the energy bar; full, it fires the role's skill: the plain zombie's is two gems
    // (the bosses are in BossTests)
    [Fact]
    public void TheFullEnergyBarFiresTheRoleSkill()
    {
        StartEndlessRun();
        RunInfectingUntil(() => PlayerDataMgr.SingleEnergeFull > 0);
        // Each full bar gives 2 gems: three fills make 6.
        Assert.Equal(2 * PlayerDataMgr.SingleEnergeFull, PlayerDataMgr.SingleGems);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void DeathShowsTheResultsKeepsTheBestDistanceSendsTheScoreThenPlayAgainOrBackToTheMenu()
    {
        TestGame.Boot();
        // A created user gives the server an id to keep the high score under.
        GameHost.Execute("type UserCreateMgr.inputName Zed");
        GameHost.Execute("click UserCreateMgr.CreateUser");
        Assert.True(TestGame.StepUntil(() => PlayerDataMgr.Instance.UserCreateSuccess == "1"));
        TutorialMgr.Instance.SkipTutorial();
        MainMenu.Instance.InterIntoWj();
        MainMenu.Instance.ShowTools();
        MainMenu.Instance.InterIntoWj();

        Assert.True(RunUntil(() => GameOver.Instance.RootTw.gameObject.activeInHierarchy));
        int dis = (int)PlayerDataMgr.SingleDistance;
        Assert.Equal(dis.ToString(), GameOver.Instance.SingleDisLabel.text);
        // This is the first run after boot, so the best distance and the total both equal it.
        Assert.Equal(dis, SPPrefs.GetInt("Scene0Dis", 0));
        Assert.Equal(dis, PlayerDataMgr.TotalDis);
        // the server keeps the high score sent
        ApiResult kept = null;
        var me = PlayerDataMgr.Instance.UserId;
        // The id is sent both as userid and as sid.
        Network.getInstance().sendApiRequest(NetRequestType.GetUserInfo, new System.Collections.Generic.Dictionary<string, string> { { "userid", me }, { "sid", me } }, r => kept = r);
        Assert.True(TestGame.StepUntil(() => kept != null));
        Assert.Equal(PlayerDataMgr.Instance.GetHighestScore().ToString(), ((System.Collections.Generic.Dictionary<string, object>)kept.jsonData["info"])["maxscore"].ToString());

        // play again: back to the tools, then a new run from the start
        Engine.Step(2f);
        GameHost.Execute("click GameOver.AgainToShop");
        Engine.Step(1f);
        Assert.False(GameOver.Instance.RootTw.gameObject.activeInHierarchy);
        MainMenu.Instance.InterIntoWj();
        Engine.Step(9f);
        Assert.Equal(GameState.GameRunning, GameManger._CurrentGameState);
        // The new run's distance starts over: within 1–500 after the 9 s start.
        Assert.InRange(PlayerDataMgr.SingleDistance, 1, 500);

        // or back to the menu
        Assert.True(RunUntil(() => GameOver.Instance.RootTw.gameObject.activeInHierarchy));
        Engine.Step(2f);
        GameHost.Execute("click GameOver.Again");
        Assert.True(MainMenu.Instance.MainMenuRootObj.activeInHierarchy);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void AKeptReviveBringsThePlayerBackOnTheRoad()
    {
        StartEndlessRun("Two");
        Assert.Equal(1, PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.Rebon));
        Assert.True(RunUntil(() => GameManger._CurrentGameState == GameState.GameRevive));
        Assert.True(RunUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
        Assert.Equal(0, PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.Rebon));
        // a tombstone marks where the player fell, gone 12 s later
        var stone = GameManger.Instance.TempMubei;
        Assert.True(stone != null);
        float dis = PlayerDataMgr.SingleDistance;
        // 15 s runs past the tombstone's 12 s.
        Engine.Step(15f);
        Assert.True(PlayerDataMgr.SingleDistance > dis);
        Assert.True(stone == null);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void AKeptDeathWillRunsOnAsASkeletonBeforeTheResults()
    {
        StartEndlessRun("Three");
        Assert.True(RunUntil(() => GameManger._CurrentGameState == GameState.GmaeDeathRun));
        // The death run is recognised by its speed of 200.
        Assert.True(RunUntil(() => PlayerCtr.Instance.ForwardSpeed == 200));
        Assert.Equal(0, PlayerDataMgr.Instance.GetPurchasedPropNum(ToolsInshopType.DWill));
        float dis = PlayerDataMgr.SingleDistance;
        Assert.True(RunUntil(() => GameOver.Instance.RootTw.gameObject.activeInHierarchy));
        // The death run adds more than 100 to the distance before the results.
        Assert.True(PlayerDataMgr.SingleDistance > dis + 100);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    // the obstacles of an Iceland stage (the map open, as an endless run that reached it leaves it), each met by the
    // player's own trigger, advance the regular quest "dodge 5 obstacles"; one that hits the player is taken off
    [Fact]
    public void ObstaclesThePlayerMeetsAdvanceTheDodgeQuest()
    {
        TestGame.Boot();
        TutorialMgr.Instance.SkipTutorial();
        // Opening the three maps stands for an endless run having reached them, which the map
        // screen requires.
        foreach (var map in new[] { UnlockSceneType.City, UnlockSceneType.Desert, UnlockSceneType.Iceland }) PlayerDataMgr.Instance.SetSceneActiveState(map, 1);
        TestGame.Click("FunctionMgr.OpenTaskUI MainMenu.InterIntoCG MapSelect.ShowOutLine4 MapSelect.EnterIntoMiniMap MiniMapSelect.Next RolePetMgr.Next PropMgr.Next");
        Assert.True(TestGame.StepUntil(() => GameManger._CurrentGameState == GameState.GameRunning));
        var met = new System.Collections.Generic.List<Obs>();
        // Only an obstacle within 50 not yet met counts, so each round waits for a new one.
        System.Func<Obs> near = () => Object.FindObjectsOfType<Obs>().FirstOrDefault(o => !met.Contains(o) && Vector3.Distance(o.transform.position, Player.position) < 50);
        for (int i = 0; i < 3; i++)
        {
            StartTests.RunTutorialUntil(() => near() != null);
            met.Add(near());
            Hit("ObsCntTrigger");
        }
        Assert.Equal(3, PlayerDataMgr.SingleObsCnt);
        // The third obstacle hitting the player takes one dodge off: 3 become 2.
        met[2].SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
        Assert.Equal(2, PlayerDataMgr.SingleObsCnt);
        // the run's end checks the quests: 2 of 5
        Assert.True(RunUntil(() => TestGame.Show("TaskUIMgr.tempRegular").Contains("单局躲避5个障碍  40%")));
    }
}
