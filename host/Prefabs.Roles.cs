// The prefab table's part for roles and mounts, tools, lottery and quests (see Prefabs.cs for the forms).
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
    public static readonly object[][] RolesLoaded =
    {
        // the lottery's chest buttons, on the chests' panel beside its CardMove
        new object[] { "LoadPfb/UI/LotteryMgr:ts", typeof(CardContentHandle) },
    };

    // The tools of the tools screen in the order of its buttons (PropMgr.One ... th12).
    static readonly ToolsInshopType[] ShopTools =
    {
        ToolsInshopType.BigMedical, ToolsInshopType.Rebon, ToolsInshopType.DWill, ToolsInshopType.RainBow, ToolsInshopType.RWing, ToolsInshopType.UViruses,
        ToolsInshopType.DWing, ToolsInshopType.GWill, ToolsInshopType.MageNet, ToolsInshopType.ToolPack, ToolsInshopType.Meat, ToolsInshopType.RevivePack,
    };
    static readonly string ToolUpgrades = "LoadPfb/UI/PropMgr:rootObj/Upgrade/";
    static readonly string Cards = "LoadPfb/UI/LotteryMgr:ts/Card";
    static readonly string RoleCards = "LoadPfb/UI/PlayerInfoShow:Card";

    // A part of its own for an item whose field would otherwise share the prefab's first one: a child named after the field.
    static object[] Own(string item, string field, System.Type part) { return new object[] { item + "/" + field, part, "enabled", true }; }

    public static readonly object[][] RolesInspector = new[]
    {
        // the role upgrade dialog: this level and the next, a picture per role
        new object[] { "LoadPfb/UI/RoleUpgradePetDataMgr", typeof(RoleUpgradePetDataMgr), "upgradeContent.UpgradeContentList", 2 },
        new object[] { "LoadPfb/UI/RoleUpgradePetDataMgr", typeof(RoleUpgradePetDataMgr), "upgradeContent.RoleTextureList", 5 },
        // the level table names each role as Json/CharacterInfo's "Characters" does
        new object[] { "Players/Normal", typeof(PlayerInfo), "Name", "Normal" },
        new object[] { "Players/Police", typeof(PlayerInfo), "Name", "Police" },
        new object[] { "Players/Peri", typeof(PlayerInfo), "Name", "Peri" },
        new object[] { "Players/Jackson", typeof(PlayerInfo), "Name", "Jackson" },
        new object[] { "Players/Qing", typeof(PlayerInfo), "Name", "Qing" },
        // a picture for each tool the Wasteland Survivor may get at the start
        new object[] { "LoadPfb/UI/STRandomGiveTool", typeof(STRandomGiveTool), "ToolsGamobjlist", ShopTools.Length },
    }
    // each role of the two role lists: its role, and its own stamina, speed and bonus bars
    .Concat(new[] { "LoadPfb/UI/RoleUpgradePetDataMgr:RoleItemList", "LoadPfb/UI/RolePetDataMgr:RoleItemList" }.SelectMany(m => Enumerable.Range(0, 6).SelectMany(i =>
        new[] { new object[] { m + i, typeof(RoleItem), "LocalType", (RoleType)i } }.Concat(new[] { "Tineng", "Volicity", "Additive" }
        .SelectMany(f => new[] { Own(m + i, f, typeof(SliderCtr)), new object[] { m + i, typeof(RoleItem), f, m + i + "/" + f } })))))
    // the role cards of PlayerInfoShow, one per role by its number up to Normal (Json/CharacterInfo's "Characters"):
    // each a RoleSelectItem that tweens its size and its back's colour
    .Concat(Enumerable.Range(0, 6).SelectMany(i => new[]
    {
        new object[] { RoleCards + i, typeof(RoleSelectItem), "Back", new[] { typeof(UISprite), typeof(TweenColor) } },
        new object[] { RoleCards + i, typeof(TweenScale), "enabled", false },
    }))
    .Concat(new[] { new object[] { "LoadPfb/UI/PlayerInfoShow", typeof(PlayerInfoShow), "RoleArray", Enumerable.Range(0, 6).Select(i => RoleCards + i).ToArray() } })
    // the tools screen and popups the screens open
    .Concat(new[] { "PropMgr:rootObj", "PropMgr:GoldAndGemsNtf/Root", "PropMgr:ntf/Root", "RoleUpgradePetMgr:ThirdMaskObj", "RoleUpgradePetMgr:ta", "LotteryMgr:secondMaskObj",
        "LotteryMgr:secondTs", "STRandomGiveTool:RootObj", "SceneSelectNtf:Root" }.Select(p => new object[] { "LoadPfb/UI/" + p, typeof(GameObject), "active", false }))
    // the tools screen's items, each counting one tool
    .Concat(ShopTools.Select((t, i) => new object[] { "LoadPfb/UI/PropMgr:rootObj/ItemList" + i, typeof(PropItemUI), "localType", t }))
    .Concat(new[] { new object[] { "LoadPfb/UI/PropMgr", typeof(PropMgr), "ItemList", ShopTools.Select((t, i) => "LoadPfb/UI/PropMgr:rootObj/ItemList" + i).ToArray() } })
    // the tool upgrade items: level stars, and the price in a box of its own
    .Concat(System.Enum.GetValues(typeof(UpdateToolType)).Cast<UpdateToolType>().SelectMany(t => new[]
    {
        new object[] { ToolUpgrades + t, typeof(Tool_Up_Item), "_Type", t },
        Own(ToolUpgrades + t, "Grid", typeof(ToolGrid)),
        new object[] { ToolUpgrades + t, typeof(Tool_Up_Item), "Grid", ToolUpgrades + t + "/Grid" },
        new object[] { ToolUpgrades + t, typeof(Tool_Up_Item), "Grid.GridSprite", 5 },
        new object[] { ToolUpgrades + t + "/Price/Icon", typeof(UISprite), "spriteName", "jin~~" },
        new object[] { ToolUpgrades + t, typeof(Tool_Up_Item), "Cost_Sprite", ToolUpgrades + t + "/Price/Icon" },
    }))
    // the eight chests of the lottery: a card that turns and moves, shows its prize and is clicked once dealt
    .Concat(Enumerable.Range(0, 8).SelectMany(i => new[]
    {
        new object[] { Cards + i, typeof(CardItem), "ChildSprite", new[] { typeof(UISprite), typeof(TweenAlpha) } },
        new object[] { Cards + i, typeof(UISprite), "spriteName", "xz0" },
        new object[] { Cards + i, typeof(TweenRotation), "enabled", false },
        new object[] { Cards + i, typeof(TweenPosition), "enabled", false },
        new object[] { Cards + i, typeof(BoxCollider), "enabled", false },
    }))
    // the chests' panel, which the lottery screen opens, holds them (the field's own blank becomes that panel)
    .Concat(new[]
    {
        new object[] { "LoadPfb/UI/LotteryMgr:ts", typeof(CardMove), "cardList", Enumerable.Range(0, 8).Select(i => Cards + i).ToArray() },
        new object[] { "LoadPfb/UI/LotteryMgr:ts", typeof(GameObject), "active", false },
        new object[] { "LoadPfb/UI/LotteryMgr", typeof(LotteryMgr), "ts", "LoadPfb/UI/LotteryMgr:ts" },
    })
    .ToArray();
}
