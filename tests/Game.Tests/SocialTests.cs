using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;
using static TestGame;
using Object = UnityEngine.Object;

// Ranks, friends, hearts and mail, profile, against the game-server stand-in with a second player on it.
public class SocialTests : IDisposable
{
    /// <summary>
    /// A single client carries every request from the other phone.
    /// </summary>
    static readonly HttpClient http = new HttpClient();

    // Another phone running the game: a request to the server as NetWorkMgr posts it; the reply's info.
    static Dictionary<string, object> Other(string request, string form)
    {
        var content = new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded");
        var reply = http.PostAsync(Network.ServerUrl + request, content).Result.Content.ReadAsStringAsync().Result;
        // Every reply is a JSON object with an "info" object inside; the cast fails if the server
        // leaves it out.
        return (Dictionary<string, object>)((Dictionary<string, object>)KyleMiniJSON.Json.Deserialize(reply))["info"];
    }

    static List<string> Names(Dictionary<string, object> info, string list = "userlist")
    {
        return ((List<object>)info[list]).Select(u => ((Dictionary<string, object>)u)["name"].ToString()).ToList();
    }

    // A second player, created on another phone, with its best score; its id.
    static string OtherPlayer(string name, int score)
    {
        // A fresh Guid as imei makes a new player each time, even though the server is shared.
        string id = Other("Init", "imei=" + Guid.NewGuid())["userid"].ToString();
        Other("CreateUser", "userid=" + id + "&username=" + name + "&icon=3");
        Other("UpdateHighScore", "userid=" + id + "&score=" + score + "&dist=900&coin=40&isvip=0&infected=12");
        return id;
    }

    // First launch: the player ZED is created through the user-create window; the player's id.
    static string Me()
    {
        TestGame.Boot();
        Assert.True(TestGame.StepUntil(() => !string.IsNullOrEmpty(PlayerDataMgr.Instance.UserId)));
        int frames = 0;
        // The counter turns this call into a fixed wait of 31 frames; its result is not needed.
        TestGame.StepUntil(() => ++frames > 30); // the boot's second sign-up (the rank list's) answers too
        // The name is typed as Zed; the lists and the other phone then show ZED.
        GameHost.Execute("type UserCreateMgr.inputName Zed");
        UserCreateMgr.Instance.CreateUser();
        Assert.True(TestGame.StepUntil(() => PlayerDataMgr.Instance.UserCreateSuccess == "1"));
        return PlayerDataMgr.Instance.UserId;
    }

    // A first launch finds no local cache of server lists; none is left behind.
    public SocialTests() { Dispose(); }
    /// <summary>
    /// xUnit builds a new instance for each test, so the folder is cleared before and after every
    /// test.
    /// </summary>
    public void Dispose() { foreach (var f in Directory.GetFiles(Application.persistentDataPath, "*.txt")) File.Delete(f); }

    // The player asks the other for friendship; the other phone accepts.
    static void BeFriends(string me, string other)
    {
        NetWorkMgr.Instance.AddFriend(other);
        // The request has to be on the server before the other phone can accept it.
        Assert.True(TestGame.StepUntil(() => Names(Other("GetRequestFriendsList", "userid=" + other)).Contains("ZED")));
        Other("MakeFriend", "userid=" + other + "&fid=" + me);
    }

    // The label texts of the items of a list (a grid of RankDataMgr, or every live item of a type).
    static string[] Texts(Transform list) { return list.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }
    static string[] Texts<T>() where T : Component { return Object.FindObjectsOfType<T>().SelectMany(i => Texts(i.transform)).ToArray(); }
    static Transform Grid(string name) { return RankDataMgr.Instance.transform.Find(name); }
    static ScrollViewRankMgr Ranks { get { return Object.FindObjectOfType<ScrollViewRankMgr>(); } }

    // A tap on a button of a list item, as NGUI sends it.
    static void Tap(Component item, string button) { item.transform.Find(button).SendMessage("OnClick"); }

    [Fact]
    public void TheHighScoreUploadedAtGameOverShowsInTheRankLists()
    {
        string me = Me();
        string bob = OtherPlayer("BOB1", 800);

        // an endless run ends with 1500 points
        MainMenu.Instance._CurrentModel = GameMode.WJ;
        // The score is set directly, as if the run had ended with it.
        PlayerDataMgr.SingleScore = 1500;
        GameOver.Instance.ShowGameOverUI();
        Ranks.OpenPeakednessRankScrollView();

        // The list arrives later from the server, so the test waits for it.
        Assert.True(TestGame.StepUntil(() => Texts(Grid("worldRankGridObj")).Contains("BOB1")));
        // The player's own row is a separate object, not part of the grid.
        Assert.Contains("ZED", Texts(RankDataMgr.Instance.rankItemMeObj.transform));
        // the other phone's world list has the score, above BOB1's
        var world = ((List<object>)Other("GetWorldRankList", "userid=" + bob)["userlist"]).Cast<Dictionary<string, object>>().ToList();
        var mine = world.First(u => u["userid"].ToString() == me);
        // MiniJSON reads whole numbers as long, so a boxed int 1500 would not be equal.
        Assert.Equal(1500L, mine["score"]);
        // A higher score comes earlier in the list: 1500 ranks above 800.
        Assert.True(world.IndexOf(mine) < world.FindIndex(u => u["name"].ToString() == "BOB1"));
        // the list is kept in the local cache
        Assert.True(TestGame.StepUntil(() => File.ReadAllText(DataRead.UrlPeakednessRank).Contains("BOB1")));

        Ranks.OpenMyRankScrollView();
        Assert.True(TestGame.StepUntil(() => Texts(Grid("myRankGridObj")).Contains("BOB1")));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void FriendsAreRecommendedSearchedAddedListedAndDeleted()
    {
        string me = Me();
        string bob = OtherPlayer("BOB2", 500);
        MainMenuButtonEventMgr.Instance.OpenMyFriendUI();
        var friends = Object.FindObjectOfType<FriendContentMgr>();
        // A new player starts with 0 friends.
        Assert.True(TestGame.StepUntil(() => Show("FriendDataMgr.friendCountLab") == "0"));

        friends.ShowAddFriend();
        // the server's top players (other tests' players may rank above BOB2)
        Assert.True(TestGame.StepUntil(() => Texts<SystemRecommendItem>().Any()));
        // The other player is looked up by id.
        GameHost.Execute("type FriendContentMgr.inputFriendId " + bob);
        friends.FindFriend();
        Assert.True(TestGame.StepUntil(() => Texts<FindFriendItem>().Contains("BOB2")));
        Tap(Object.FindObjectOfType<FindFriendItem>(), "addButton");
        Assert.True(TestGame.StepUntil(() => Names(Other("GetRequestFriendsList", "userid=" + bob)).Contains("ZED")));

        // The other phone accepts; reopening the list reloads it from the server.
        Other("MakeFriend", "userid=" + bob + "&fid=" + me);
        friends.ShowFriendList();
        Assert.True(TestGame.StepUntil(() => Texts<FriendItem>().Contains("BOB2")));
        Assert.Equal("1", Show("FriendDataMgr.friendCountLab"));

        Object.FindObjectOfType<FriendItem>().DeleteFriend();
        // DeleteFriend opens the confirm window, and this confirms it.
        FrienddeletCfm.Instance.DeletFriend();
        Assert.True(TestGame.StepUntil(() => Object.FindObjectOfType<FriendItem>() == null));
        // The friendship is gone on the friend's side too.
        Assert.Empty(Names(Other("GetFriendList", "userid=" + bob)));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Theory]
    [InlineData("agreeButton", 1)]
    [InlineData("refuseButton", 0)]
    public void AFriendRequestIsAcceptedOrRefused(string button, int friends)
    {
        string me = Me();
        string ann = OtherPlayer("ANN", 300);
        // The request comes from the other phone, so it waits on this player's side.
        Other("AddFriend", "userid=" + ann + "&fid=" + me);
        MainMenuButtonEventMgr.Instance.OpenMyFriendUI();
        Object.FindObjectOfType<FriendContentMgr>().ShowAddFriend();
        Assert.True(TestGame.StepUntil(() => Texts<WaitReviveItem>().Contains("ANN")));

        Tap(Object.FindObjectOfType<WaitReviveItem>(), button);

        Assert.True(TestGame.StepUntil(() => Object.FindObjectOfType<WaitReviveItem>() == null));
        // Agree leaves 1 friend and refuse leaves 0; in both cases the request is cleared.
        Assert.Equal(friends, Names(Other("GetFriendList", "userid=" + ann)).Count);
        Assert.Empty(Names(Other("GetRequestFriendsList", "userid=" + me)));
    }

    [Fact]
    public void AHeartIsSentOncePerFriendAndShowsInTheFriendsMail()
    {
        string me = Me();
        string bob = OtherPlayer("BOB3", 800);
        BeFriends(me, bob);

        Ranks.OpenFriendRankScrollView();
        Assert.True(TestGame.StepUntil(() => Texts(Grid("friendRankGridObj")).Contains("BOB3")));
        // The item is kept so the test can tell when the list has been rebuilt.
        var bobsItem = Grid("friendRankGridObj").GetComponentInChildren<RankItem>();
        Tap(bobsItem, "giveHeartButton");

        // the list comes back with the heart sent; the friend's mail has it; a second one is refused
        Assert.True(TestGame.StepUntil(() => !ReferenceEquals(Grid("friendRankGridObj").GetComponentInChildren<RankItem>(), bobsItem)));
        Assert.Equal("songtili(hui)", Grid("friendRankGridObj").GetComponentInChildren<RankItem>().transform.Find("giveHeartButton").GetComponent<UISprite>().spriteName);
        Assert.Equal(9, RankDataMgr.Instance.ResendHPcount);
        Assert.Equal(new[] { "ZED" }, Names(Other("GetMyMail", "userid=" + bob), "msglist"));
        // The second tap goes to the rebuilt item.
        Tap(Grid("friendRankGridObj").GetComponentInChildren<RankItem>(), "giveHeartButton");
        Assert.Equal("今天已赠送体力,请明天继续！", NetNtfMgr.Instance.mNtfText.text);
        // A refused send leaves the count where the first send left it.
        Assert.Equal(9, RankDataMgr.Instance.ResendHPcount);
    }

    [Theory]
    [InlineData(4, 5, 0, "")]
    [InlineData(5, 5, 1, "您的体力已满，暂时不能增加！")]
    public void AHeartInTheMailIsReceivedUnlessHeartsAreFull(int hearts, int after, int left, string notice)
    {
        string me = Me();
        string bob = OtherPlayer("BOB5", 800);
        BeFriends(me, bob);
        // With 4 hearts the received one gives 5 and the mail is used up. With 5 the hearts stay
        // at 5 and the mail stays, 1 left.
        PlayerDataMgr.PlayerHearts = hearts;

        MailMgr.Instance.OpenSystemMailUI();
        // The first load of the system mail finishes before the tabs are switched.
        Assert.True(TestGame.StepUntil(() => Texts<SystemMailItem>().Contains("钻石 * 10")));
        // the friend's heart comes while the mail is closed; the mail opened again on its tab shows it
        MailMgr.Instance.OpenMyMailUI();
        MailMgr.Instance.CloseMail();
        // The mail must be fully closed before the heart is sent, so that opening it again has to
        // fetch the new mail.
        Assert.True(TestGame.StepUntil(() => PlayerDataMgr.Instance.IsAllowExit));
        Other("SendHP", "userid=" + bob + "&fid=" + me);
        MailMgr.Instance.OpenMyMailUI();
        Assert.True(TestGame.StepUntil(() => Texts<MyMailItem>().Contains("BOB5")));
        Tap(Object.FindObjectOfType<MyMailItem>(), "receiveHeartButton");

        // The server drops the mail only when the heart was taken.
        Assert.True(TestGame.StepUntil(() => Names(Other("GetMyMail", "userid=" + me), "msglist").Count == left));
        Assert.Equal(after, PlayerDataMgr.PlayerHearts);
        // An empty notice means no refusal was shown.
        Assert.Equal(notice, NtfMgr.Instance.twMin.GetComponentInChildren<UILabel>(true).text);
        Assert.Equal(0, Debug.ExceptionCount);
    }

    [Fact]
    public void ProfilesShowAndTheChosenAvatarIsKept()
    {
        string me = Me();
        string bob = OtherPlayer("BOB4", 700);
        MainMenuButtonEventMgr.Instance.OpenPersonCardUI();
        // A new player's best score is 0.
        Assert.True(TestGame.StepUntil(() => Show("PersonalInfoDataMgr.maxScoreLab") == "0"));

        var avatars = Object.FindObjectOfType<IconSelectMgr>();
        // As the checks below show, button 3 picks icon "4", shown as sprite "tx4".
        avatars.ClickButton3();
        avatars.SubmitSelect();
        Assert.True(TestGame.StepUntil(() => Show("PersonalInfoDataMgr.iconSprite") == "tx4"));
        Assert.Equal("4", PlayerDataMgr.Instance.Icon);
        // The other phone sees the new icon, so it was stored on the server.
        Assert.Equal("4", Other("GetUserInfo", "userid=" + bob + "&sid=" + me)["icon"]);

        Ranks.OpenPeakednessRankScrollView();
        Assert.True(TestGame.StepUntil(() => Texts(Grid("worldRankGridObj")).Contains("BOB4")));
        // Other tests' players may be in the list, so BOB4's item is picked by its text.
        Tap(Grid("worldRankGridObj").GetComponentsInChildren<RankItem>().First(i => Texts(i.transform).Contains("BOB4")), "iconBtn");
        Assert.True(TestGame.StepUntil(() => Show("OthersInfoDataMgr.userNameLab") == "BOB4"));
        Assert.Equal("shown", Show("OthersInfoMgr.ts"));
        Assert.Equal("700", Show("OthersInfoDataMgr.maxScoreLab"));
        Assert.Equal(bob, Show("OthersInfoDataMgr.userIdLab"));
        Assert.Equal(0, Debug.ExceptionCount);
    }

    // A server error takes the game's own failure path: the others' info is not opened and a message says so.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AServerErrorShowsTheGamesMessage(bool serverDown)
    {
        Me();
        string bob = OtherPlayer("BOB6", 100);
        // The address is put back in finally, so the checks after the error still reach the
        // server.
        string url = Network.ServerUrl;
        // Nothing is expected to answer on port 1, so the request fails without any reply.
        if (serverDown) Network.ServerUrl = "http://127.0.0.1:1/";
        try
        {
            // With the server up, an unknown id gets an error reply; with it down, there is no
            // reply at all.
            NetWorkMgr.Instance.GetUserInfo(serverDown ? bob : "99999", true);
            Ranks.OpenPeakednessRankScrollView();
            Assert.True(TestGame.StepUntil(() => NetNtfMgr.Instance.mNtfText.text.StartsWith("信息获取失败")));
        }
        finally { Network.ServerUrl = url; }
        // On both kinds of failure the others' info window stays closed.
        Assert.Equal("hidden", Show("OthersInfoMgr.ts"));
        Assert.Equal(0, Debug.ExceptionCount);
    }
}
