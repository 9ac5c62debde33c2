// The prefab table's part for the bosses of the run: one per biome (see Prefabs.cs for the forms, Prefabs.Run.cs for the roads).
using System;
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
    // "Roads/<scene>/Boss<n>": the roads CellMgr lays while a boss is on (a stage's boss lays them by RoadInfo.Id 4 and 5), each with missiles met to fire at the boss.
    static string BossRoad(SceneType scene, int n) { return "Roads/" + scene + "/Boss" + n; }
    /// <summary>
    /// Four biomes, each with boss roads 1 and 2, give eight boss roads. The RESIDENTIAL roads hold
    /// ZombieBombTrg in their missile slots, and the other three biomes hold AttackMissle. The
    /// property builds a new array on each read.
    /// </summary>
    static SceneType[] BossBiomes { get { return new[] { SceneType.FOREST, SceneType.RESIDENTIAL, SceneType.MOUNT, SceneType.Iceland }; } }
    /// <summary>
    /// These are the missile slot numbers on each boss road. Each one names a child ("Missile0" to
    /// "Missile3") and places it along the road at RoadLength * m / 4. Slot 0 sits at the road's
    /// start and slot 2 sits halfway.
    /// </summary>
    static int[] Missiles { get { return new[] { 0, 1, 2, 3 }; } }

    /// <summary>
    /// Each row is an address and then the components to add. Boot registers the rows without ':'
    /// as prefabs first, then adds components to the "prefab:child" rows through At, which loads
    /// the part before ':'. A row with no types, such as "Bosses/Plane", gives its child a prefab
    /// to live in. Each RESIDENTIAL boss road makes 6 rows (road, CellTrigger, four ZombieBombTrg).
    /// Each other boss road makes 10 rows, because every missile also gets a MeshRenderer on a
    /// MissleObj/Head grandchild that At creates. That gives 17 + 72 = 89 rows, and none of them
    /// starts with LoadPfb/, so Loading preloads none by name.
    /// </summary>
    public static readonly object[][] BossesLoaded = new[]
    {
        new object[] { "Bosses/Trigger", typeof(BossTrigger) },
        new object[] { "Bosses/Plane" },
        new object[] { "Bosses/Plane:Plane", typeof(PlaneMgr), typeof(Animation) },
        new object[] { "Bosses/Barrel", typeof(Barrel), typeof(DestorySelf) },
        new object[] { "Bosses/Coin", typeof(JBTrigger) },
        new object[] { "Bosses/ZombieBomb", typeof(ZombieBomb) },
        new object[] { "RobotMgr:LaserObj", typeof(LaserTrigger) },
        new object[] { "RobotMgr:Laser3Obj", typeof(Animation), typeof(LaserTrigger) },
        new object[] { "Bosses/Missile", typeof(Missile), typeof(Rigidbody) },
        new object[] { "Bosses/Missile:MissleObj", typeof(Animation) },
        new object[] { "Bosses/IronLaser", typeof(LaserTrigger), typeof(DestorySelf) },
        new object[] { "Bosses/Ironman:FistManDamageTrig", typeof(LaserTrigger) },
        new object[] { "Bosses/TankBullet", typeof(Zidan), typeof(ChangleBullet) },
        new object[] { "Bosses/Ironman", typeof(Ironman) },
        new object[] { "Bosses/Ironman:Body", typeof(SkinnedMeshRenderer) },
        new object[] { "Bosses/SmallMissle", typeof(Missile), typeof(SmallMissle), typeof(Rigidbody) },
        new object[] { "Bosses/SmallMissle:MissleObj", typeof(Animation) },
    }
    .Concat(BossBiomes.SelectMany(b => new[] { 1, 2 }.SelectMany(n => new[]
    {
        new object[] { BossRoad(b, n), typeof(TileMarker), typeof(NpcLoadMgrMD), typeof(RoadInfo) },
        new object[] { BossRoad(b, n) + ":CellTrigger", typeof(CellTrigger) },
    }.Concat(Missiles.SelectMany(m => b == SceneType.RESIDENTIAL ? new[] { new object[] { BossRoad(b, n) + ":Missile" + m, typeof(ZombieBombTrg) } } : new[]
    {
        new object[] { BossRoad(b, n) + ":Missile" + m, typeof(AttackMissle) },
        new object[] { BossRoad(b, n) + ":Missile" + m + "/MissleObj/Head", typeof(MeshRenderer) },
    })))))
    .ToArray();

    /// <summary>
    /// Each row is a prefab address, a component type, a member and a value. A string value put
    /// into an Object-typed field becomes that prefab or its component. The int 3 on IronManPos
    /// makes three blank children named IronManPos0 to IronManPos2. The rows after it then place
    /// those children at x = -20, 0 and 20. RoadInfo.Id is 3 + n, which gives 4 and 5. The missile
    /// rows use the same component type as BossesLoaded, so GetComponentInParent finds the
    /// component added there instead of adding a second one.
    /// </summary>
    public static readonly object[][] BossesInspector = new[]
    {
        new object[] { "LoadPfb/BossMgr", typeof(BossMgr), "Bosstrigger", "Bosses/Trigger" },
        new object[] { "LoadPfb/BossMgr", typeof(BossMgr), "BossPlane", "Bosses/Plane" },
        new object[] { "Bosses/Plane:Plane", typeof(PlaneMgr), "tong", "Bosses/Barrel" },
        new object[] { "LoadPfb/BossMgr", typeof(BossMgr), "ZombieBombObj", "Bosses/ZombieBomb" },
        new object[] { "RobotMgr", typeof(Animation), "enabled", true },
        new object[] { "RobotMgr", typeof(RobotMgr), "MissileObj", "Bosses/Missile" },
        new object[] { "RobotMgr:LaserObj", typeof(GameObject), "active", false },
        new object[] { "RobotMgr:Laser3Obj", typeof(GameObject), "active", false },
        new object[] { "Bosses/Ironman", typeof(Ironman), "LaserFired", "Bosses/IronLaser" },
        new object[] { "Bosses/Ironman", typeof(Ironman), "MissileFired", "Bosses/Missile" },
        new object[] { "Bosses/Ironman", typeof(Ironman), "MissileFired2", "Bosses/Missile" },
        new object[] { "Bosses/Ironman:FistManDamageTrig", typeof(GameObject), "active", false },
        new object[] { "Bosses/IronLaser", typeof(DestorySelf), "DelayTime", 1f },
        new object[] { "TankMgr", typeof(TankMgr), "FireObj", "Bosses/TankBullet" },
        new object[] { "IronManMgr", typeof(IronManMgr), "IronManObj", "Bosses/Ironman" },
        new object[] { "IronManMgr", typeof(IronManMgr), "IronManPos", 3 },
        new object[] { "Bosses/Ironman", typeof(Ironman), "SmallMissleobj", "Bosses/SmallMissle" },
        new object[] { "LoadPfb/BossMgr", typeof(BossMgr), "BossGiveHObj", "Property/" + PropType.Tool_Drumstick },
        new object[] { "Bosses/Barrel", typeof(DestorySelf), "DelayTime", 2f },
    }
    // the Ironmen fly in ahead of the player, left, middle or right
    .Concat(Enumerable.Range(0, 3).Select(i => new object[] { "IronManMgr:IronManPos" + i, typeof(Transform), "localPosition", new Vector3(20 * (i - 1), 20, 150) }))
    .Concat(BossBiomes.SelectMany(b => new[] { 1, 2 }.SelectMany(n => Cell(BossRoad(b, n), b)
        .Concat(new[] { new object[] { BossRoad(b, n), typeof(RoadInfo), "Id", 3 + n } })
        .Concat(Missiles.SelectMany(m => new[]
        {
            new object[] { BossRoad(b, n) + ":Missile" + m, b == SceneType.RESIDENTIAL ? typeof(ZombieBombTrg) : typeof(AttackMissle), "CoinObj", "Bosses/Coin" },
            new object[] { BossRoad(b, n) + ":Missile" + m, typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength * m / Missiles.Length) },
        })))))
    .ToArray();
}
