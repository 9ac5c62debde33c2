// The prefab table's part for shop, paid offers, settings, pause, exit (see Prefabs.cs for the forms).
using System;

public static partial class GameHost
{
    /// <summary>
    /// Left empty, so the shop's prefabs take no added components from this part. The members
    /// ShopInspector fills are the only things it sets.
    /// </summary>
    public static readonly object[][] ShopLoaded =
    {
    };

    /// <summary>
    /// Every row has five parts: the manager's address, its component, the member to fill, the
    /// components for that member's object, and a closing false. The components are an empty Type
    /// array where the member needs only the object. The closing false is the same value the Start
    /// part uses for reward marks that stay hidden until needed. Several rows share one manager and
    /// differ only by member, such as the four shop tabs or NtfMgr's three panels with the same
    /// TweenAlpha and UILabel pair. Setting and Kefu each pair a RootTw with a BackMask, and a new
    /// window is one more such row.
    /// </summary>
    public static readonly object[][] ShopInspector =
    {
        // the shop's four tabs, each with its buy buttons' script, shown when the tab opens
        new object[] { "LoadPfb/UI/ShopUIPanelMgr", typeof(ShopUIPanelMgr), "_giftBagObj", new[] { typeof(GiftBagBuy) }, false },
        new object[] { "LoadPfb/UI/ShopUIPanelMgr", typeof(ShopUIPanelMgr), "_propertyObj", new[] { typeof(PropertyBuy) }, false },
        new object[] { "LoadPfb/UI/ShopUIPanelMgr", typeof(ShopUIPanelMgr), "_coinObj", new[] { typeof(CoinsBuy) }, false },
        new object[] { "LoadPfb/UI/ShopUIPanelMgr", typeof(ShopUIPanelMgr), "_staminaObj", new[] { typeof(StaminaBuyMgr) }, false },
        // the notices' fading panels with their text
        new object[] { "LoadPfb/UI/NtfMgr", typeof(NtfMgr), "twMax", new[] { typeof(TweenAlpha), typeof(UILabel) }, false },
        new object[] { "LoadPfb/UI/NtfMgr", typeof(NtfMgr), "twMid", new[] { typeof(TweenAlpha), typeof(UILabel) }, false },
        new object[] { "LoadPfb/UI/NtfMgr", typeof(NtfMgr), "twMin", new[] { typeof(TweenAlpha), typeof(UILabel) }, false },
        // the countdown after a pause, scaling each number in
        new object[] { "LoadPfb/UI/UIMgr", typeof(UIMgr), "TimeCntLabel", new[] { typeof(UILabel), typeof(TweenScale) }, false },
        // windows and masks the game opens
        new object[] { "LoadPfb/UI/ShopUI", typeof(ShopUI), "_maskObj", new Type[0], false },
        new object[] { "LoadPfb/UI/ShopUI", typeof(ShopUI), "_secondMaskObj", new Type[0], false },
        new object[] { "LoadPfb/UI/UISTore", typeof(UISTore), "MainAnimTw", new[] { typeof(TweenTransform) }, false },
        new object[] { "LoadPfb/UI/StoreNtf", typeof(StoreNtf), "Root", new Type[0], false },
        new object[] { "LoadPfb/UI/PurchanseHeart", typeof(PurchanseHeart), "mRoot", new Type[0], false },
        new object[] { "LoadPfb/UI/FirstChargeBigGiftBagMgr", typeof(FirstChargeBigGiftBagMgr), "Mask", new Type[0], false },
        new object[] { "LoadPfb/UI/introduceMgr", typeof(introduceMgr), "IntroduceRoot", new Type[0], false },
        new object[] { "LoadPfb/UI/introduceMgr", typeof(introduceMgr), "Mask", new Type[0], false },
        new object[] { "LoadPfb/UI/ExitMgr", typeof(ExitMgr), "ts", new[] { typeof(TweenScale) }, false },
        new object[] { "LoadPfb/UI/ExitMgr", typeof(ExitMgr), "maskObj", new Type[0], false },
        new object[] { "LoadPfb/UI/Setting", typeof(Setting), "RootTw", new[] { typeof(TweenTransform) }, false },
        new object[] { "LoadPfb/UI/Setting", typeof(Setting), "BackMask", new Type[0], false },
        new object[] { "LoadPfb/UI/Kefu", typeof(Kefu), "RootTw", new[] { typeof(TweenTransform) }, false },
        new object[] { "LoadPfb/UI/Kefu", typeof(Kefu), "BackMask", new Type[0], false },
        new object[] { "LoadPfb/AiYouXiMoreMgr", typeof(AiYouXiMoreMgr), "aboutTS", new[] { typeof(TweenScale) }, false },
        new object[] { "LoadPfb/AiYouXiMoreMgr", typeof(AiYouXiMoreMgr), "helpTS", new[] { typeof(TweenScale) }, false },
        new object[] { "LoadPfb/AiYouXiMoreMgr", typeof(AiYouXiMoreMgr), "maskObj", new Type[0], false },
        new object[] { "LoadPfb/UI/LocalPauseCtr", typeof(LocalPauseCtr), "_Root", new Type[0], false },
    };
}
