// The prefab table's part for ranks, friends, hearts and mail, profile (see Prefabs.cs for the forms).
public static partial class GameHost
{
    /// <summary>
    /// A name and the type it is loaded with. The rows below refer to these items by the same
    /// strings (rankItemObj "RankItem", friendItem "FriendItem", myMailItemObj "MyMailItem"), so
    /// renaming one here means renaming its uses too.
    /// </summary>
    public static readonly object[][] SocialLoaded =
    {
        // the list items the data managers instantiate
        new object[] { "RankItem", typeof(RankItem) },
        new object[] { "FriendItem", typeof(FriendItem) },
        new object[] { "FindFriendItem", typeof(FindFriendItem) },
        new object[] { "SystemRecommendItem", typeof(SystemRecommendItem) },
        new object[] { "WaitReviveItem", typeof(WaitReviveItem) },
        new object[] { "MyMailItem", typeof(MyMailItem) },
    };

    /// <summary>
    /// Rows are mostly path, component type, member and value. A component with several members set
    /// takes one row per member, as FriendDataMgr's four item fields do. One object may take rows
    /// for two components, as friendListGridObj does for UIGrid and DataRead. The system mail item
    /// is given by its full path because SocialLoaded has no row for it.
    /// </summary>
    public static readonly object[][] SocialInspector =
    {
        // ranks: the rank item's heart and add-friend buttons with their sprites; the three lists (vertical grids)
        // RankDataMgr fills, each scroll view ScrollViewRankMgr opens with the reader of its cached list
        new object[] { "RankItem:giveHeartButton", typeof(UISprite), "spriteName", "songtili" },
        new object[] { "RankItem:AddFriendBtn", typeof(UISprite), "enabled", true },
        new object[] { "LoadPfb/RankDataMgr", typeof(RankDataMgr), "rankItemObj", "RankItem" },
        new object[] { "LoadPfb/RankDataMgr:myRankGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/RankDataMgr:worldRankGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/RankDataMgr:friendRankGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/UI/RankMgr:ScrollViewRank/myRankScrollView", typeof(DataRead), "type", ReadItemType.MyRank },
        new object[] { "LoadPfb/UI/RankMgr:ScrollViewRank/peakednessRankScrollView", typeof(DataRead), "type", ReadItemType.PeakednessRank },
        new object[] { "LoadPfb/UI/RankMgr:ScrollViewRank/friendRankScrollView", typeof(DataRead), "type", ReadItemType.FriendRank },
        // friends: the friend window carries the lists' tabs and search; FriendDataMgr's four lists and their items
        new object[] { "LoadPfb/UI/FriendMgr", typeof(FriendMgr), "tweenTran", new[] { typeof(TweenTransform), typeof(FriendContentMgr) }, false },
        new object[] { "LoadPfb/UI/FriendDataMgr", typeof(FriendDataMgr), "friendItem", "FriendItem" },
        new object[] { "LoadPfb/UI/FriendDataMgr", typeof(FriendDataMgr), "findFriendItem", "FindFriendItem" },
        new object[] { "LoadPfb/UI/FriendDataMgr", typeof(FriendDataMgr), "systemRecommendItem", "SystemRecommendItem" },
        new object[] { "LoadPfb/UI/FriendDataMgr", typeof(FriendDataMgr), "waitReviveItem", "WaitReviveItem" },
        new object[] { "LoadPfb/UI/FriendDataMgr:friendListGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/UI/FriendDataMgr:findFriendGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/UI/FriendDataMgr:reviveFriendGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/UI/FriendDataMgr:systemRecommondGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/UI/FriendDataMgr:friendListGridObj", typeof(DataRead), "type", ReadItemType.FriendList },
        new object[] { "LoadPfb/UI/FriendDataMgr:reviveFriendGridObj", typeof(DataRead), "type", ReadItemType.RequestFriendsList },
        new object[] { "LoadPfb/UI/FriendDataMgr:systemRecommondGridObj", typeof(DataRead), "type", ReadItemType.RecommendFriendsList },
        // mail: the mail window carries its tabs; the two scroll views MailScrollViewMgr opens, each with its cached list's reader; MailDataMgr's lists and items
        new object[] { "LoadPfb/UI/MailMgr", typeof(MailMgr), "tweenTran", new[] { typeof(TweenTransform), typeof(MailButtonMgr) }, false },
        new object[] { "LoadPfb/UI/MailScrollViewMgr:SystemMailObj/ScrollView", typeof(UIScrollView), "enabled", true },
        new object[] { "LoadPfb/UI/MailScrollViewMgr:MyMailObj/ScrollView", typeof(UIScrollView), "enabled", true },
        new object[] { "LoadPfb/UI/MailScrollViewMgr:SystemMailObj", typeof(DataRead), "type", ReadItemType.SystemMail },
        new object[] { "LoadPfb/UI/MailScrollViewMgr:MyMailObj", typeof(DataRead), "type", ReadItemType.MyMail },
        new object[] { "LoadPfb/MailDataMgr", typeof(MailDataMgr), "systemMailItemObj", "LoadPfb/UI/GridItem/SystemMailItem" },
        new object[] { "LoadPfb/MailDataMgr", typeof(MailDataMgr), "myMailItemObj", "MyMailItem" },
        new object[] { "LoadPfb/MailDataMgr:systemMailGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        new object[] { "LoadPfb/MailDataMgr:myMailGridObj", typeof(UIGrid), "arrangement", UIGrid.Arrangement.Vertical },
        // profile: the avatar choice (ten marks) inside the personal card
        new object[] { "LoadPfb/UI/PersonalInfoMgr:ts", typeof(IconSelectMgr), "selectedSpriteList", 10 },
    };
}
