// The prefab table's part for boot, user creation, daily reward, notice, tutorial (see Prefabs.cs for the forms).
using System.Linq;
using UnityEngine;

public static partial class GameHost
{
    const string UserCreateUI = "LoadPfb/UI/UserCreateMgr", DailyUI = "LoadPfb/UI/LoginRewardEveryDayMgr", NoticeUI = "LoadPfb/UI/NoticeMgr", TutorialUI = "LoadPfb/UI/TutorialMgr";

    public static readonly object[][] StartLoaded =
    {
    };

    public static readonly object[][] StartInspector = new[]
    {
        // the user-create window, its name dice filling the name input
        new object[] { UserCreateUI + ":firstMask", typeof(GameObject), "active", false },
        new object[] { UserCreateUI + ":ts", typeof(GameObject), "active", false },
        new object[] { UserCreateUI + ":ts/dice", typeof(RandomGetNameHandle), "nameLab", UserCreateUI + ":inputName" },
        // the daily sign-in window with the seven days' rewards inside it; the reward's sprite flies to the day's place
        new object[] { DailyUI + ":firstMaskObj", typeof(GameObject), "active", false },
        new object[] { DailyUI + ":ts", typeof(GameObject), "active", false },
        new object[] { DailyUI + ":ts", typeof(LoginRewardMoveControl), "tweenTran", DailyUI + ":ts/tweenTran" },
        new object[] { DailyUI + ":ts/tweenTran", typeof(TweenTransform), "enabled", false },
        new object[] { DailyUI + ":ts/tweenTran", typeof(UISprite), "enabled", false },
        // the notice window; the notice's local cache
        new object[] { NoticeUI + ":firstMaskObj", typeof(GameObject), "active", false },
        new object[] { NoticeUI + ":ts", typeof(GameObject), "active", false },
        new object[] { NoticeUI, typeof(NoticeMgr), "contentLab", new[] { typeof(UILabel), typeof(BoxCollider) } },
        new object[] { NoticeUI + ":DataRead", typeof(DataRead), "type", ReadItemType.Notice },
        // the tutorial's panels
        new object[] { TutorialUI + ":UITutorialStart", typeof(GameObject), "active", false },
        new object[] { TutorialUI, typeof(TutorialMgr), "UITutorialEnd", new[] { typeof(TweenScale) }, false },
        new object[] { TutorialUI + ":UIRewardGems", typeof(GameObject), "active", false },
        new object[] { TutorialUI + ":UpgradeBack", typeof(GameObject), "active", false },
        new object[] { TutorialUI + ":PalneUpgradeSt0", typeof(GameObject), "active", false },
        new object[] { TutorialUI + ":PalneUpgradeSt1", typeof(GameObject), "active", false },
        new object[] { "LoadPfb/UI/RoleUpgradePetMgr:PanelTtUpgradeObj", typeof(GameObject), "active", false },
        new object[] { "LoadPfb/UI/RoleUpgradePetMgr:PanelTtUpgradeObj2", typeof(GameObject), "active", false },
        new object[] { "LoadPfb/UI/RoleUpgradePetMgr:PanelTtUpgradeObj3", typeof(GameObject), "active", false },
    }
    // each day's mark of a reward already taken, hidden until then
    .Concat(Enumerable.Range(0, 7).Select(i => new object[] { DailyUI + ":ts/tweenTo" + i, typeof(LoginRewardItem), "LoginRewardResultSprite", new[] { typeof(UISprite) }, false }))
    .ToArray();
}
