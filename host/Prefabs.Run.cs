// The prefab table's part for the run: roads, player, people, obstacles, power-ups, bosses, death (see Prefabs.cs for the forms).
// An address "prefab:child/path" names a child inside a prefab (made where missing): in Loaded it carries the components given,
// in Inspector the component named is the one on the child or its nearest parent (added to the child where there is none).
using System;
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
    /// <summary>
    /// Length of one straight cell along its local z. Cell puts endMarker1 and roadEndPos at z 500,
    /// and the junction's pieces use fractions of it. With 500 the side triggers sit at x ∓125, z
    /// 250, and the end markers and the wall sit at z 250. Changing it moves every marker in both
    /// tables together.
    /// </summary>
    const float RoadLength = 500;

    // The roles of PlayerManager.Players, each a prefab "Players/<role>", and what each carries for its energy skill.
    static readonly Characters[] Roles = { Characters.Normal, Characters.Police, Characters.Peri, Characters.Jackson, Characters.Qing, Characters.Turtle };
    /// <summary>
    /// Each pair adds one component to one role's player prefab. RunLoaded appends the types whose
    /// role matches, after the components every player gets. Normal has no pair, so its prefab
    /// carries only the common ones; a second pair for the same role would add a second component.
    /// </summary>
    static readonly (Characters, Type)[] RoleSkills =
    {
        (Characters.Police, typeof(policeCtr)), (Characters.Peri, typeof(ZhaohuanCtr)), (Characters.Jackson, typeof(STlucheCtr)),
        (Characters.Qing, typeof(WLCtr)), (Characters.Turtle, typeof(TurtleCtr)),
    };

    // The road cells CellMgr lays, per SceneType (CellMgr:<scene> holds its RoadObj): "Roads/<scene>/Straight<id>" (stage roads
    // by RoadInfo.Id; a cave's first two join two biomes), the boss roads (Prefabs.Bosses.cs) while a boss is on; a junction in the forest.
    static readonly SceneType[] Biomes = { SceneType.FOREST, SceneType.RESIDENTIAL, SceneType.MOUNT, SceneType.Iceland, SceneType.CAVE };
    /// <summary>
    /// Every biome gets one straight road per id, so the five biomes give fifteen road prefabs.
    /// Each has six rows in RunLoaded and nine in RunInspector: the six from Cell plus its Id and
    /// two pick-up types. Each id is also written into its road's RoadInfo.Id and listed in the
    /// biome's mRoads.
    /// </summary>
    static readonly int[] RoadIds = { 1, 2, 3 };
    /// <summary>
    /// The enum's name becomes the folder, so Road(SceneType.MOUNT, 2) gives
    /// "Roads/MOUNT/Straight2" and the Iceland roads sit under "Roads/Iceland". Both tables build
    /// their addresses with this call, so they stay in step.
    /// </summary>
    static string Road(SceneType scene, int id) { return "Roads/" + scene + "/Straight" + id; }
    /// <summary>
    /// The FOREST folder is written out by hand here, so it must match that biome's name. Only the
    /// FOREST RoadObj lists this road in mRoads, after its three straight roads. Its L and R
    /// children carry CellTrigger in RunLoaded and become the LeftChild and RightChild waypoints in
    /// RunInspector.
    /// </summary>
    const string Junction = "Roads/FOREST/T_Cross";

    // A road cell: one waypoint at its start, its end marker, the trigger laying the next cell, the grid NpcLoadMgrMD fills.
    static object[][] Cell(string road, SceneType scene)
    {
        // Gives the rows for one straight cell in RunInspector's form (address, component, member,
        // value): a single waypoint, endMarker1 and roadEndPos both at the far end, the biome
        // written into NpcLoadMgrMD.sceneType, and children L and R 10 units to each side.
        // RunInspector adds the road's RoadInfo.Id and its shield and shoes types after these. The
        // components themselves come from the road's RunLoaded rows.
        return new[]
        {
            new object[] { road, typeof(TileMarker), "waypoints", 1 },
            new object[] { road + ":endMarker1", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength) },
            new object[] { road, typeof(NpcLoadMgrMD), "sceneType", scene },
            new object[] { road + ":roadEndPos", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength) },
            new object[] { road + ":L", typeof(Transform), "localPosition", new Vector3(-10, 0, 0) },
            new object[] { road + ":R", typeof(Transform), "localPosition", new Vector3(10, 0, 0) },
        };
    }

    // The AIs of AIMgr, each on its own child, off until the game enables it.
    static readonly (string, Type)[] AIs =
    {
        ("UnderRunAI", typeof(UnderRun)), ("ArmorAI", typeof(Armor)), ("FastFowardAI", typeof(FastFoward)), ("DeathRunAI", typeof(DeathRun)),
        ("EnstrongAI", typeof(EnStrong)), ("EnableMeatAI", typeof(Meat)), ("MagnetAI", typeof(MagnetAI)), ("FastWingAI", typeof(FastWing)),
        ("FastRun", typeof(FastRun)), ("ArmyGroup", typeof(ArmyGroup)), ("DemonWingAI", typeof(Demonwing)), ("Rainbow", typeof(InitiativeSkill)),
        ("FastRollAI", typeof(FastRoll)), ("MultiBodyAI", typeof(MultiBody)), ("FeibiaoAI", typeof(Feibiao)), ("PoliceEnergeAI", typeof(PoliceVariation)),
        ("AXMEnergeAI", typeof(Zhaohuan)), ("STEnergeAI", typeof(FlyLc)), ("QingEnergeAI", typeof(qingWL)), ("GuiEnergeAI", typeof(TurtleZH)),
    };

    // The people NpcLoadMgrMD places by NPCType ("NPC/<n>"), the zombies they turn into (Loading preloads them by name),
    // and the pick-ups it places ("Property/<PropType>", the trigger on a child that takes the prop away).
    static readonly NPCType[] People = { NPCType.General, NPCType.Police, NPCType.Pedlar, NPCType.Soldier, NPCType.Ruffian, NPCType.Miner, NPCType.Aborigines };
    /// <summary>
    /// Each name gives one prefab "LoadPfb/Zombie/&lt;name&gt;" with following, delayed-animation
    /// and death components. Nothing in this file pairs these names with People by position, so
    /// their order does not matter here.
    /// </summary>
    static readonly string[] Zombies = { "ZombieNormal", "ZombiePolice", "ZombieMerchant", "ZombieMiner", "ZombieRuffian", "ZombieSoldier", "ZombieTuZhu" };
    /// <summary>
    /// Each pair ties a pick-up prefab to the ProperType its trigger gives. RunLoaded makes
    /// "Property/&lt;PropType&gt;" and its child Pick with a ProperTyTrigger, and RunInspector sets
    /// that trigger's type. For example, (Tool_Magnet, Magnet) yields "Property/Tool_Magnet:Pick"
    /// with type Magnet. The road cells' Shield and Shoes triggers get their types in RunInspector
    /// instead.
    /// </summary>
    static readonly (PropType, ProperType)[] Props =
    {
        (PropType.Tool_RoastPig, ProperType.RoastPig), (PropType.Tool_Drumstick, ProperType.Drumstick), (PropType.Tool_Magnet, ProperType.Magnet),
        (PropType.Tool_Medicine_Blue, ProperType.Medicine_Blue), (PropType.Tool_Medicine_Green, ProperType.Medicine_Green), (PropType.Tool_BaoXiang, ProperType.BaoXiang),
    };

    // The HUD tool buttons, shown with the power bar.
    static readonly ToolsInshopType[] HudTools = { ToolsInshopType.MageNet, ToolsInshopType.Meat, ToolsInshopType.RainBow, ToolsInshopType.BigMedical, ToolsInshopType.UViruses };
    /// <summary>
    /// Root of the power bar. RunInspector hangs one child per HudTools entry under PowerRoot,
    /// named by position: skillItemList0 gets MageNet and skillItemList4 gets UViruses, so
    /// reordering HudTools reorders the buttons. Each of these, and each of the three
    /// JieliSkillArray slots, starts with its CDObj fill at zero.
    /// </summary>
    const string Power = "LoadPfb/UI/PowerUIMove";

    /// <summary>
    /// Each row is an address followed by the components its object carries; an address alone, such
    /// as the Faller NPC or a pick-up's root, only names the prefab. The fixed rows come first.
    /// Then, per role, its player with the common components plus its skill, and five children.
    /// Then one row per person NPC and per zombie, two per pick-up, and six per road cell (ninety
    /// for the fifteen roads). Static fields start in the order written, so every list used here
    /// must stay declared above this table.
    /// </summary>
    public static readonly object[][] RunLoaded = new[]
    {
        new object[] { "Roads/Start", typeof(TileMarker) },
        new object[] { Junction, typeof(TileMarker) },
        new object[] { Junction + ":CellTrigger", typeof(CellTrigger) },
        new object[] { Junction + ":Turn", typeof(TurnTrig) },
        new object[] { Junction + ":L", typeof(CellTrigger) },
        new object[] { Junction + ":R", typeof(CellTrigger) },
        new object[] { Junction + ":Wall", typeof(CrashTrigger) },
        new object[] { "Property/Tool_Mubei", typeof(DestorySelf) },
        new object[] { "Property/Tool_Mubei:Stone", typeof(TweenPosition) },
        new object[] { "SpecialEffects/jinbi", typeof(selfdisable), typeof(ParticleSystem) },
        new object[] { "LoadPfb/ZombieDieCntLabel", typeof(UILabel), typeof(DestorySelf) },
        new object[] { "LoadPfb/ZombieDieCntLabelRed", typeof(UILabel), typeof(DestorySelf) },
        new object[] { "Bear", typeof(Bear) },
        new object[] { "NPC/" + (int)NPCType.Faller },
        new object[] { "NPC/" + (int)NPCType.Faller + ":Body", typeof(Obs), typeof(BoxCollider) },
        new object[] { "NPC/" + (int)NPCType.Trap, typeof(TaoHarm) },
        new object[] { "Effects/KulouRun", typeof(Animation), typeof(ParticalColor) },
        new object[] { "Effects/KulouDie", typeof(Animation) },
        new object[] { "LoadPfb/UI/PropHint:PropRoot", typeof(TweenAlpha) },
        new object[] { "LoadPfb/MagNet", typeof(Magnet), typeof(SphereCollider) },
        new object[] { "LoadPfb/MagNet:Inside", typeof(InSideMagenet), typeof(SphereCollider) },
        new object[] { "LoadPfb/UI/BLLMove:LeftMove", typeof(PlayerSideMove) },
        new object[] { "LoadPfb/UI/HPAndRMove:RightMove", typeof(PlayerSideMove) },
    }
    .Concat(Roles.Select(r => new object[] { "Players/" + r, typeof(PlayerInfo), typeof(ThirdPersonController), typeof(ThirdPersonCamera), typeof(ZombieFallow), typeof(ZombieJump), typeof(CapsuleCollider) }
        .Concat(RoleSkills.Where(k => k.Item1 == r).Select(k => k.Item2)).ToArray()))
    .Concat(Roles.SelectMany(r => new[]
    {
        new object[] { "Players/" + r + ":Quad", typeof(MeshRenderer) },
        new object[] { "Players/" + r + ":QiziObj", typeof(Animation) },
        new object[] { "Players/" + r + ":ZombiePlayer", typeof(BoxCollider) },
        new object[] { "Players/" + r + ":EnergeEff", typeof(SphereCollider), typeof(ArmorSphere) },
        new object[] { "Players/" + r + ":ObsCnt", typeof(BoxCollider), typeof(ObsCntTrigger) }, // meets each obstacle the player reaches
    }))
    .Concat(People.Select(n => new object[] { "NPC/" + (int)n, typeof(NPCTrigger) }))
    .Concat(Zombies.Select(z => new object[] { "LoadPfb/Zombie/" + z, typeof(PostionFallow), typeof(AnimDelay), typeof(ZombieDie), typeof(BoxCollider), typeof(Animation) }))
    .Concat(Props.SelectMany(p => new[] { new object[] { "Property/" + p.Item1 }, new object[] { "Property/" + p.Item1 + ":Pick", typeof(ProperTyTrigger) } }))
    .Concat(Biomes.SelectMany(b => RoadIds.SelectMany(id => new[]
    {
        new object[] { Road(b, id), typeof(TileMarker), typeof(RoadInfo), typeof(NpcLoadMgrMD) },
        new object[] { Road(b, id) + ":CellTrigger", typeof(CellTrigger) },
        new object[] { Road(b, id) + ":Coin", typeof(JBTrigger) },
        new object[] { Road(b, id) + ":Zombie", typeof(ZombieTrigger) },
        new object[] { Road(b, id) + ":Shield", typeof(ProperTyTrigger) },
        new object[] { Road(b, id) + ":Shoes/Pick", typeof(ProperTyTrigger) },
    })))
    .ToArray();

    /// <summary>
    /// Rows of address, component, member and value. A string value may itself be an address, as
    /// PlayerOriPoint names CellMgr's StartPt. All four Start*Road members point at the same
    /// "Roads/Start", and mRoadObjs lists the five biome RoadObjs and then TutorialRoads.
    /// PlayerManager.Players follows the order of Roles, and each player's PlayerInfo.Id is its
    /// role's enum value. Each AI gets a row naming its member, then one turning it off. The dotted
    /// rows for DeathRunAI, MultiBodyAI and EnablePorkAI come after the rows that name them. A
    /// biome in BossBiomes lists both boss roads in mRoads and again in mBossRoads.
    /// </summary>
    public static readonly object[][] RunInspector = new[]
    {
        new object[] { "LoadPfb/CellMgr:StartPt", typeof(GameObject), "tag", "StartPt" },
        new object[] { "LoadPfb/PlayerManager", typeof(PlayerManager), "PlayerOriPoint", "LoadPfb/CellMgr:StartPt" },
        new object[] { "LoadPfb/CellMgr", typeof(CellMgr), "StartRoad", "Roads/Start" },
        new object[] { "LoadPfb/CellMgr", typeof(CellMgr), "StartchinaRoad", "Roads/Start" },
        new object[] { "LoadPfb/CellMgr", typeof(CellMgr), "StartDesertRoad", "Roads/Start" },
        new object[] { "LoadPfb/CellMgr", typeof(CellMgr), "StartIcelandRoad", "Roads/Start" },
        new object[] { "LoadPfb/CellMgr", typeof(CellMgr), "mRoadObjs", Biomes.Select(b => "LoadPfb/CellMgr:" + b).Concat(new[] { TutorialRoads }).ToArray() },
        new object[] { "Roads/Start", typeof(TileMarker), "waypoints", 1 },
        new object[] { "Roads/Start:endMarker1", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength) },
        // the junction: a wall ahead, and a branch to each side with its own trigger halfway along
        new object[] { Junction, typeof(TileMarker), "waypoints", 1 },
        new object[] { Junction, typeof(TileMarker), "LchildWaypoint", new[] { Junction + ":L" } },
        new object[] { Junction, typeof(TileMarker), "RchildWaypoint", new[] { Junction + ":R" } },
        new object[] { Junction + ":L", typeof(CellTrigger), "_LocalCellType", LcellType.LeftChild },
        new object[] { Junction + ":R", typeof(CellTrigger), "_LocalCellType", LcellType.RightChild },
        new object[] { Junction + ":L", typeof(Transform), "localPosition", new Vector3(-RoadLength / 4, 0, RoadLength / 2) },
        new object[] { Junction + ":R", typeof(Transform), "localPosition", new Vector3(RoadLength / 4, 0, RoadLength / 2) },
        new object[] { Junction + ":endMarker1", typeof(Transform), "localPosition", new Vector3(-RoadLength / 2, 0, RoadLength / 2) },
        new object[] { Junction + ":endMarker1", typeof(Transform), "localEulerAngles", new Vector3(0, -90, 0) },
        new object[] { Junction + ":endMarker2", typeof(Transform), "localPosition", new Vector3(RoadLength / 2, 0, RoadLength / 2) },
        new object[] { Junction + ":endMarker2", typeof(Transform), "localEulerAngles", new Vector3(0, 90, 0) },
        new object[] { Junction + ":Wall", typeof(Transform), "localPosition", new Vector3(0, 0, RoadLength / 2) },
        new object[] { "LoadPfb/PlayerManager", typeof(PlayerManager), "Players", Roles.Select(r => "Players/" + r).ToArray() },
        new object[] { "LoadPfb/UI/BLLMove:LeftMove", typeof(PlayerSideMove), "_LocalSide", BtnSide.Left },
        new object[] { "LoadPfb/UI/HPAndRMove:RightMove", typeof(PlayerSideMove), "_LocalSide", BtnSide.Right },
        new object[] { "LoadPfb/UI/GameOver:RootTw", typeof(GameObject), "active", false },
        new object[] { "LoadPfb/UI/BossHpUI:BossWarning", typeof(GameObject), "active", false },
        new object[] { "LoadPfb/UI/BossHpUI:BossHP", typeof(GameObject), "active", false },
        new object[] { "Property/Tool_Mubei:Stone", typeof(TweenPosition), "from", new Vector3(0, -5, 0) },
        new object[] { "SpecialEffects/jinbi", typeof(selfdisable), "delayTime", 1f },
        new object[] { "LoadPfb/ZombieDieCntLabel", typeof(DestorySelf), "DelayTime", 1f },
        new object[] { "LoadPfb/ZombieDieCntLabelRed", typeof(DestorySelf), "DelayTime", 1f },
        new object[] { "LoadPfb/BearMgr", typeof(BearMgr), "OriBear", "Bear" },
        new object[] { "NPC/" + (int)NPCType.Faller + ":Body", typeof(Obs), "LocalType", ObsType.BingZhui },
        new object[] { Power + ":PowerRoot", typeof(PowerUIMove), "skillItemList", HudTools.Select(t => typeof(SkillItem)).ToArray() },
    }
    .Concat(HudTools.Select((t, i) => new object[] { Power + ":PowerRoot/skillItemList" + i, typeof(SkillItem), "skillType", t }))
    .Concat(HudTools.Select((t, i) => new object[] { Power + ":PowerRoot/skillItemList" + i + "/CDObj", typeof(UISprite), "fillAmount", 0f }))
    .Concat(Enumerable.Range(0, 3).Select(i => new object[] { Power + ":JieliSkillArray" + i + "/CDObj", typeof(UISprite), "fillAmount", 0f }))
    .Concat(AIs.SelectMany(ai => new[]
    {
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), ai.Item1, new[] { ai.Item2 } },
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), ai.Item1 + ".enabled", false },
    }))
    .Concat(new[]
    {
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), "DeathRunAI.KulouRunObj", "Effects/KulouRun" },
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), "DeathRunAI.KulouDieObj", "Effects/KulouDie" },
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), "MultiBodyAI.tempTurtle", Enumerable.Repeat(typeof(PostionFallow), 8).ToArray() },
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), "EnablePorkAI", new[] { typeof(Meat) } },
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), "EnablePorkAI.enabled", false },
        new object[] { "LoadPfb/AIMgr", typeof(AIMgr), "EnablePorkAI._LocalMeatType", MeatType.BakePork },
    })
    .Concat(Roles.SelectMany(r => new[]
    {
        new object[] { "Players/" + r, typeof(PlayerInfo), "Id", (int)r },
        new object[] { "Players/" + r, typeof(GameObject), "layer", GameLayer.PlayerLayer },
        new object[] { "Players/" + r + ":Fallow", typeof(PlayerInfo), "ZombiePt", Enumerable.Repeat(typeof(PostionFallow), 20).ToArray() },
        new object[] { "Players/" + r + ":ZombiePlayer", typeof(BoxCollider), "enabled", false },
        new object[] { "Players/" + r + ":EnergeEff", typeof(GameObject), "layer", GameLayer.Armor },
        new object[] { "Players/" + r + ":EnergeEff", typeof(GameObject), "active", false },
    }))
    .Concat(People.Select(n => new object[] { "NPC/" + (int)n, typeof(NPCTrigger), "npcType", n }))
    .Concat(Props.Select(p => new object[] { "Property/" + p.Item1 + ":Pick", typeof(ProperTyTrigger), "type", p.Item2 }))
    .Concat(Biomes.SelectMany(b => new[]
    {
        new object[] { "LoadPfb/CellMgr:" + b, typeof(RoadObj), "mScene", b },
        new object[] { "LoadPfb/CellMgr:" + b, typeof(RoadObj), "mRoads", RoadIds.Select(id => Road(b, id)).Concat(b == SceneType.FOREST ? new[] { Junction } : new string[0])
            .Concat(BossBiomes.Contains(b) ? new[] { BossRoad(b, 1), BossRoad(b, 2) } : new string[0]).ToArray() },
        new object[] { "LoadPfb/CellMgr:" + b, typeof(RoadObj), "mBossRoads", BossBiomes.Contains(b) ? new[] { BossRoad(b, 1), BossRoad(b, 2) } : new string[0] },
    }))
    .Concat(Biomes.SelectMany(b => RoadIds.SelectMany(id => Cell(Road(b, id), b).Concat(new[]
    {
        new object[] { Road(b, id), typeof(RoadInfo), "Id", id },
        new object[] { Road(b, id) + ":Shield", typeof(ProperTyTrigger), "type", ProperType.Dun },
        new object[] { Road(b, id) + ":Shoes/Pick", typeof(ProperTyTrigger), "type", ProperType.Shoes },
    }))))
    .ToArray();
}
