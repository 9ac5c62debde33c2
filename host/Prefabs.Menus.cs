// The prefab table's part for modes, maps, stages, challenge, hearts (see Prefabs.cs for the forms).
using System;
using System.Linq;

public static partial class GameHost
{
    /// <summary>
    /// This table has no rows, so Boot's concatenation gets nothing from it.
    /// </summary>
    public static readonly object[][] MenusLoaded =
    {
    };

    /// <summary>
    /// These are three base addresses that the rows below extend with ":child/path" suffixes.
    /// MiniMap and Checks are UI prefabs under LoadPfb/UI/, and Tasks lies directly under LoadPfb/.
    /// </summary>
    const string MiniMap = "LoadPfb/UI/MiniMapSelect", Tasks = "LoadPfb/ChallengeTaskMgr", Checks = "LoadPfb/UI/RTUI";

    /// <summary>
    /// A row with an empty Type[] and false gives a non-list field one inactive child carrier with
    /// no components. StarObjs gets three children, each with a TweenScale, and BxList gets four
    /// blank entries. For stage n, StartaskId is an int[] and is set as it stands, so stage 3 holds
    /// 7, 8 and 9. The star task with a given id picks its goal by id % 3. Remainder 2 uses
    /// InfectHuMan with 20 and 0 uses AttackedNum with 3. Remainder 1 uses ArriveToTheEnd, or
    /// EndBoss when (id - 1) % 9 is 6. So id 7 gets EndBoss, id 8 infects and id 9 counts hits. The
    /// "enabled" row only gets the component added. LogicBase points at the task's own child, so
    /// the field takes that child's component of its own type.
    /// </summary>
    public static readonly object[][] MenusInspector = new[]
    {
        // the panels the mode screens open
        new object[] { "LoadPfb/MapSelect", typeof(MapSelect), "mRootObj", new Type[0], false },
        new object[] { "LoadPfb/MapSelect", typeof(MapSelect), "UnlockMapNtf", new Type[0], false },
        new object[] { "LoadPfb/UI/MapUnlock", typeof(MapUnlock), "Root", new Type[0], false },
        new object[] { "LoadPfb/UI/MapUnlock", typeof(MapUnlock), "Bg", new Type[0], false },
        new object[] { MiniMap + ":RootObj", typeof(UnityEngine.GameObject), "active", false },
        new object[] { "LoadPfb/UI/ChangleMgr", typeof(ChangleMgr), "RootObj", new Type[0], false },
        new object[] { "LoadPfb/UI/ChuangGuanOver", typeof(ChuangGuanOver), "SuccessRoot", new Type[0], false },
        new object[] { "LoadPfb/UI/ChuangGuanOver", typeof(ChuangGuanOver), "FailedRoot", new Type[0], false },
        new object[] { "LoadPfb/UI/ChuangGuanOver", typeof(ChuangGuanOver), "BackMask", new Type[0], false },
        new object[] { "LoadPfb/UI/ChuangGuanOver", typeof(ChuangGuanOver), "StarObjs", new[] { typeof(TweenScale), typeof(TweenScale), typeof(TweenScale) } },
        new object[] { "LoadPfb/UI/RewardMgr", typeof(RewardMgr), "Rootobj", new Type[0], false },
        new object[] { "LoadPfb/UI/RewardMgr", typeof(RewardMgr), "DubleRewardObj", new Type[0], false },
        new object[] { "LoadPfb/UI/ChangelPost", typeof(ChangelPost), "RootObj", new Type[0], false },
        new object[] { "LoadPfb/UI/ChangelPost", typeof(ChangelPost), "MaskObj", new Type[0], false },
        new object[] { "LoadPfb/UI/ChangelPost", typeof(ChangelPost), "BxList", 4 },
    }
    // the stage map's six stages under its panel, each with its three star tasks
    .Concat(Enumerable.Range(1, 6).SelectMany(n => new[]
    {
        new object[] { MiniMap + ":RootObj/GuanQia" + n, typeof(GuanQiaItem), "AttachId", n.ToString() },
        new object[] { MiniMap + ":RootObj/GuanQia" + n, typeof(GuanQiaItem), "StartaskId", new[] { 3 * n - 2, 3 * n - 1, 3 * n } },
        new object[] { MiniMap + ":RootObj/GuanQia" + n, typeof(GuanQiaItem), "LockNameLabel", new[] { typeof(UILabel) } },
        new object[] { MiniMap + ":RootObj/GuanQia" + n, typeof(GuanQiaItem), "UnlockNameLabel", new[] { typeof(UILabel) } },
    }))
    .Concat(new[] { new object[] { MiniMap, typeof(MiniMapSelect), "LocalGuanQiaList", Enumerable.Range(1, 6).Select(n => MiniMap + ":RootObj/GuanQia" + n).ToArray() } })
    // the star tasks of the four maps (18 each, as Json/Guaqia words them): reach the end or beat the boss, infect 20, hit fewer than 3 times
    .Concat(Enumerable.Range(1, 72).SelectMany(id => new[]
    {
        id % 3 == 2 ? new object[] { Tasks + ":Task" + id, typeof(InfectHuMan), "InfectNun", 20 }
        : id % 3 == 0 ? new object[] { Tasks + ":Task" + id, typeof(AttackedNum), "GoalNum", 3 }
        : new object[] { Tasks + ":Task" + id, (id - 1) % 9 == 6 ? typeof(EndBoss) : typeof(ArriveToTheEnd), "enabled", true },
        new object[] { Tasks + ":Task" + id, typeof(challengeTaskItem), "TaskId", id },
        new object[] { Tasks + ":Task" + id, typeof(challengeTaskItem), "LogicBase", Tasks + ":Task" + id },
    }))
    .Concat(new[] { new object[] { Tasks, typeof(ChallengeTaskMgr), "ListItem", Enumerable.Range(1, 72).Select(id => Tasks + ":Task" + id).ToArray() } })
    // the run's star-task board: a label mode per kind of goal, each with its two task lines
    .Concat(Enumerable.Range(0, 3).SelectMany(m => new[]
    {
        new object[] { Checks + ":Mode" + m + "/Task1", typeof(taskcheckItem), "CheckObj", new[] { typeof(TweenScale) } },
        new object[] { Checks + ":Mode" + m + "/Task2", typeof(taskcheckItem), "CheckObj", new[] { typeof(TweenScale) } },
        new object[] { Checks + ":Mode" + m, typeof(labelMode), "task1", Checks + ":Mode" + m + "/Task1" },
        new object[] { Checks + ":Mode" + m, typeof(labelMode), "task2", Checks + ":Mode" + m + "/Task2" },
    }))
    .Concat(new[] { new object[] { Checks, typeof(RTUI), "Modelist", Enumerable.Range(0, 3).Select(m => Checks + ":Mode" + m).ToArray() } })
    .ToArray();
}
