using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The boss of each biome, met in turn on an endless run started from the menu.
public class BossTests
{
    // The boss's HP as the game keeps it ("Type.field"), -1 once it is gone.
    static int Hp(string hp)
    {
        var shown = GameHost.Execute("show " + hp);
        // Takes the integer after the first " = " in the answer, so a value there that is not an
        // integer throws rather than giving -1.
        return shown.Contains(" = ") ? int.Parse(shown.Substring(shown.IndexOf(" = ") + 3)) : -1;
    }

    // A trigger on the road ahead of the player, nearer than that: one left behind is never met.
    static bool Ahead(Component c, float within)
    {
        var to = c.transform.position - RunTests.Player.position;
        // Dot > 0 keeps only what lies in front of where the player faces; "within" is
        // straight-line distance, not distance along the road.
        return Vector3.Dot(to, RunTests.Player.forward) > 0 && to.magnitude < within;
    }

    // The player passes the boss gate, then meets the missiles on the boss roads one after another until the boss falls;
    // on the way the boss's attack (a live trigger of the type given) meets the player once and takes that much HP.
    static void BeatBoss(BossType boss, string hp, System.Type missile, System.Type attack, int harm)
    {
        // the gate met is one ahead: a gate of the last boss may still lie on a road behind the player
        System.Func<BossTrigger> gate = () => Object.FindObjectsOfType<BossTrigger>().FirstOrDefault(t => Ahead(t, 1e5f));
        RunTests.RunInfectingUntil(() => gate() != null);
        // gate() is looked up again here, so the message goes to the gate that is ahead now, after
        // the wait.
        gate().SendMessage("OnTriggerEnter", RunTests.Player.GetComponent<Collider>());
        Assert.Equal(boss, BossMgr.Instance._CurrentBossType);
        // SingleBoss counts the bosses beaten in this run; the loop stops once it rises by one.
        int bosses = PlayerDataMgr.SingleBoss;
        var seen = new List<int>();
        var fired = new List<MonoBehaviour>();
        // With no attack type given (the plane), the attack check counts as already passed.
        bool hurt = attack == null;
        // At most 60 missiles, so a boss that never falls fails the test instead of looping for
        // ever.
        for (int i = 0; i < 60 && PlayerDataMgr.SingleBoss == bosses; i++)
        {
            if (!hurt && Object.FindObjectOfType(attack) != null && GameManger._CurrentGameState == GameState.GameRunning)
            {
                int before = PlayerHPMgr.CurrHp;
                RunTests.Hit(attack.Name);
                // The loss may be from harm to harm + 5; for the laser that is 150 to 155.
                Assert.InRange(before - PlayerHPMgr.CurrHp, harm, harm + 5);
                hurt = true;
            }
            // Missiles already sent stay in the scene for a while, so they are left out to avoid
            // sending one twice.
            System.Func<MonoBehaviour> near = () => Object.FindObjectsOfType(missile).Cast<MonoBehaviour>().Except(fired)
                .FirstOrDefault(m => Ahead(m, 600));
            RunTests.RunInfectingUntil(() => near() != null || PlayerDataMgr.SingleBoss > bosses);
            var met = near();
            // Null when the wait ended with no missile ahead; the asserts below tell a fallen boss
            // from a wait that gave up.
            if (met == null) break;
            fired.Add(met);
            met.SendMessage("OnTriggerEnter", RunTests.Player.GetComponent<Collider>());
            // Two seconds let the missile's hit change the HP before it is read.
            RunTests.Play(2f);
            seen.Add(Hp(hp));
        }
        Assert.True(hurt, "no attack met");
        Assert.Equal(bosses + 1, PlayerDataMgr.SingleBoss);
        // The HP read must take at least two values of 0 or more, e.g. 8 then 6, so the missiles
        // lowered it.
        Assert.True(seen.Where(h => h >= 0).Distinct().Count() > 1, string.Join(",", seen));
    }

    [Fact]
    public void EachBiomesBossFallsToTheMissilesOnItsRoadsAndTheRunGoesOnToTheNextBiome()
    {
        RunTests.StartEndlessRun();
        BeatBoss(BossType.Plane, "PlaneMgr.PlaneHp", typeof(AttackMissle), null, 0);
        Engine.Step(1f);
        Assert.Equal(SceneType.RESIDENTIAL, CellSceneMgr.Instance.mCurrentScene);

        // the city's robot: its laser burns, the zombie bombs met on its roads roll at it
        BeatBoss(BossType.Robot, "RobotMgr.RobotHp", typeof(ZombieBombTrg), typeof(LaserTrigger), 150);
        Engine.Step(1f);
        Assert.Equal(SceneType.MOUNT, CellSceneMgr.Instance.mCurrentScene);

        BeatBoss(BossType.IronMan, "IronManMgr.IronManHp", typeof(AttackMissle), typeof(LaserTrigger), 150);
        Engine.Step(1f);
        Assert.Equal(SceneType.Iceland, CellSceneMgr.Instance.mCurrentScene);

        BeatBoss(BossType.Tank, "TankMgr.tankHp", typeof(AttackMissle), typeof(ChangleBullet), 20);
        Engine.Step(1f);
        Assert.Equal(SceneType.FOREST, CellSceneMgr.Instance.mCurrentScene);
        // All four bosses are beaten in one run.
        Assert.Equal(4, PlayerDataMgr.SingleBoss);
        Assert.Equal(0, Debug.ExceptionCount);
    }
}
