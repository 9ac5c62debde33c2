// The prefab table's part for the stage (CG) roads and the tutorial's roads (see Prefabs.cs for the forms, Prefabs.Run.cs for the endless roads).
// The stages lay the biomes' roads by RoadInfo.Id (Prefabs.Run.cs); the finish line ends a stage or the tutorial's run.
using System;
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
    // CellMgr's RoadObj of the tutorial's roads: each road carries every step's pieces, TutorialRoad shows the step's own.
    const string TutorialRoads = "LoadPfb/CellMgr:Tutorial", Finish = "Roads/Finish";
    /// <summary>
    /// Two roads with the same pieces. RoadObj takes this one list for both its regular and its
    /// boss roads, so a road added here appears in both.
    /// </summary>
    static readonly string[] TtRoads = { "Roads/Tutorial/Straight1", "Roads/Tutorial/Straight2" };
    /// <summary>
    /// Each step is a field of TutorialRoad and also a child, by that name, of every road.
    /// TutorialOpen alone has no Step trigger. StageLoaded and StageInspector filter it out the
    /// same way, so the Step rows match the objects given TutorialStepTrigger.
    /// </summary>
    static readonly string[] TtSteps = { "TutorialL", "TutorialR", "TutorialHM", "TutorialOpen", "TutorialClose", "TutorialPowerUp", "TutorialJump", "TutorialPet" };

    /// <summary>
    /// One finish row, plus 7 component rows and 7 step triggers per road: 1 + 2 × 14 = 29 rows.
    /// </summary>
    public static readonly object[][] StageLoaded = new[] { new object[] { Finish, typeof(TutorialZhongdian) } }
    .Concat(TtRoads.SelectMany(r => new[]
    {
        new object[] { r, typeof(TileMarker), typeof(TutorialRoad) },
        new object[] { r + ":TutorialL/Hint", typeof(HintTrigger), typeof(BoxCollider) },
        new object[] { r + ":TutorialL/Hint/LRT", typeof(LRMTtrig) },
        new object[] { r + ":TutorialR/Hint", typeof(HintTrigger), typeof(BoxCollider) },
        new object[] { r + ":TutorialR/Hint/LRT", typeof(LRMTtrig) },
        new object[] { r + ":TutorialHM/Person", typeof(NPCTrigger) },
        new object[] { r + ":TutorialPet/Hint", typeof(HintTrigger), typeof(BoxCollider) },
    }.Concat(TtSteps.Where(s => s != "TutorialOpen").Select(s => new object[] { r + ":" + s + "/Step", typeof(TutorialStepTrigger) }))))
    .ToArray();

    /// <summary>
    /// Positions along a road with a RoadLength of 100: the hints sit at 25, the person at 50, the
    /// step ends at 90 and the end marker at 100. Each side's hint and its LRT point at each other,
    /// so change both rows together.
    /// </summary>
    public static readonly object[][] StageInspector = new[]
    {
        new object[] { TutorialRoads, typeof(RoadObj), "mScene", SceneType.Tutorial },
        new object[] { TutorialRoads, typeof(RoadObj), "mRoads", TtRoads },
        new object[] { TutorialRoads, typeof(RoadObj), "mBossRoads", TtRoads },
        new object[] { "LoadPfb/UI/TutorialMgr", typeof(TutorialMgr), "TtZhongdianObj", Finish },
        new object[] { "LoadPfb/UI/BLLMove:TtPetfinger", typeof(GameObject), "active", false },
    }
    // along each road: the step's hint a quarter in (left/right: beside it the side to steer to, off until the hint shows), its person
    // halfway, its end near the road's end
    .Concat(TtRoads.SelectMany(r => new[]
    {
        new object[] { r, typeof(TileMarker), "waypoints", 1 },
        new object[] { r + ":endMarker1", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength) },
        new object[] { r + ":TutorialL/Hint", typeof(HintTrigger), "IsDir", true },
        new object[] { r + ":TutorialL/Hint", typeof(HintTrigger), "Dir", 0 },
        new object[] { r + ":TutorialR/Hint", typeof(HintTrigger), "IsDir", true },
        new object[] { r + ":TutorialPet/Hint", typeof(HintTrigger), "ShowArrow", true },
        new object[] { r + ":TutorialPet/Hint", typeof(HintTrigger), "IsPet", true },
        new object[] { r + ":TutorialHM/Person", typeof(NPCTrigger), "npcType", NPCType.General },
        new object[] { r + ":TutorialHM/Person", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength / 2) },
    }
    .Concat(new[] { "L", "R" }.SelectMany(side => new[]
    {
        new object[] { r + ":Tutorial" + side + "/Hint", typeof(HintTrigger), "LRT", r + ":Tutorial" + side + "/Hint/LRT" },
        new object[] { r + ":Tutorial" + side + "/Hint/LRT", typeof(LRMTtrig), "Ht", r + ":Tutorial" + side + "/Hint" },
        new object[] { r + ":Tutorial" + side + "/Hint/LRT", typeof(Transform), "localPosition", new Vector3(side == "L" ? -10 : 10, 0, 0) },
        new object[] { r + ":Tutorial" + side + "/Hint/LRT", typeof(GameObject), "active", false },
    }))
    .Concat(new[] { "L", "R", "Pet" }.Select(s => new object[] { r + ":Tutorial" + s + "/Hint", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength / 4) }))
    .Concat(TtSteps.Select(s => new object[] { r, typeof(TutorialRoad), s, r + ":" + s }))
    .Concat(TtSteps.Where(s => s != "TutorialOpen").Select(s => new object[] { r + ":" + s + "/Step", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength * 0.9f) }))))
    .ToArray();
}
