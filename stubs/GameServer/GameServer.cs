// Stand-in for the game's server: a plain HTTP server on 127.0.0.1 that keeps users, scores, friends, friend requests,
// hearts, mail and notices in memory (the users also in a file where one is given, read back at a restart) and answers
// each request NetWorkMgr posts (form to <url><RequestName>) with {"status":"1","info":...}, or
// {"status":"0","info":{"errmsg":...}} for an unknown user or bad input.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public class GameServer
{
    class User
    {
        public string Id, Imei, Phone, Name = "", Icon = "", IsVip = "0";
        public bool Created;
        public long MaxScore, Score, Dist, Coin, Infected; // Score..Infected: best of the current week
        public int Week, SignNum, NewRequests, NewHearts, SysMailSeen;
        public DateTime LastSign;
        public HashSet<string> Friends = new HashSet<string>();
        public List<string> Requests = new List<string>(); // who asked to become this user's friend
        public List<string> Hearts = new List<string>();   // mail: one heart from each id listed
        public Dictionary<string, DateTime> HeartSent = new Dictionary<string, DateTime>();
    }

    const int HeartsPerDay = 10;
    static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };
    readonly string url, file;
    readonly Dictionary<string, User> users = new Dictionary<string, User>();
    readonly List<object> notices = new List<object>();
    readonly List<object> systemMails = new List<object>();
    HttpListener listener;

    public string UIStyle = "0"; // "0": the regular menus

    // file: where the users are kept between runs (none: in memory only).
    public GameServer(string url, string file = null)
    {
        this.url = url;
        this.file = file;
        if (file != null && File.Exists(file)) users = JsonSerializer.Deserialize<Dictionary<string, User>>(File.ReadAllText(file), Fields);
        AddNotice("公告", "欢迎来到僵尸世界！每天登录都可领取奖励，连续登录七天奖励更丰厚。", "祝您游戏愉快！");
        AddSystemMail("1", "10", "欢迎新玩家，送上钻石一份！");
    }

    public void Start()
    {
        listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    public void Stop() { listener.Close(); }

    public void AddNotice(string title, string content, string desc)
    {
        lock (users) notices.Add(new { title, content, desc });
    }

    public void AddSystemMail(string itemId, string itemValue, string info)
    {
        lock (users) systemMails.Add(new { itemId, itemValue, info });
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; } // stopped
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            object reply;
            lock (users)
            {
                reply = Handle(ctx.Request.Url.Segments.Last(), HttpUtility.ParseQueryString(body));
                if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(users, Fields));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static object Ok(object info) { return new Dictionary<string, object> { { "status", "1" }, { "info", info } }; }
    static object Fail(string errmsg) { return new Dictionary<string, object> { { "status", "0" }, { "info", new { errmsg } } }; }

    static int ThisWeek() { return DateTime.Today.Year * 100 + ISOWeek.GetWeekOfYear(DateTime.Today); }

    List<User> Ranked()
    {
        return users.Values.Where(u => u.Created).OrderByDescending(u => u.MaxScore).ThenBy(u => u.Id).ToList();
    }

    object Entry(User u, User me, List<User> ranked)
    {
        DateTime sent;
        return new
        {
            userid = u.Id, name = u.Name, icon = u.Icon, score = u.MaxScore, gr_position = ranked.IndexOf(u) + 1,
            isvip = u.IsVip, province = "",
            sendHPstatus = !me.Friends.Contains(u.Id) ? "0" : me.HeartSent.TryGetValue(u.Id, out sent) && sent == DateTime.Today ? "1" : "2"
        };
    }

    static object UserList(IEnumerable<object> list)
    {
        List<object> l = list.ToList();
        return Ok(new { count = l.Count, userlist = l });
    }

    object Handle(string name, NameValueCollection f)
    {
        switch (name)
        {
            case "Init":
                if (string.IsNullOrEmpty(f["imei"])) return Fail("bad input");
                User found = users.Values.FirstOrDefault(x => x.Imei == f["imei"]);
                if (found == null)
                {
                    found = new User { Id = (10001 + users.Count).ToString(), Imei = f["imei"] };
                    users[found.Id] = found;
                }
                found.Phone = f["phone"] ?? found.Phone;
                return Ok(new { userid = found.Id, isfirstlogin = found.Created ? "0" : "1" });
            case "Announcement":
                return notices.Count == 0 ? Fail("no notice") : Ok(notices[notices.Count - 1]);
            case "GetUIStyle":
                return Ok(new { uistyle = UIStyle });
        }
        User me, other;
        if (!users.TryGetValue(f["userid"] ?? "", out me)) return Fail("unknown user");
        users.TryGetValue(f["fid"] ?? f["sid"] ?? "", out other);
        if ((name is "AddFriend" or "DeleteFriend" or "MakeFriend" or "IgnoreFriendRequest" or "SendHP" or "GetHP") && (other == null || other == me)
            || name == "GetUserInfo" && other == null)
            return Fail("unknown user");
        int week = ThisWeek();
        DateTime today = DateTime.Today;
        List<User> ranked = Ranked();
        switch (name)
        {
            case "CreateUser":
            case "UpdateUserInfo":
                if (f["username"] == null || f["icon"] == null) return Fail("bad input");
                me.Name = f["username"];
                me.Icon = f["icon"];
                me.Created = true;
                return Ok(new { userid = me.Id, username = me.Name, icon = me.Icon });
            case "UpdateVIPInfo":
                me.IsVip = "1";
                return Ok(new { isvip = me.IsVip });
            case "UpdatePhoneNum":
                if (f["phone"] == null) return Fail("bad input");
                me.Phone = f["phone"];
                return Ok(new { phone = me.Phone });
            case "UpdateHighScore":
                long score, dist, coin, infected;
                if (!long.TryParse(f["score"], out score) || !long.TryParse(f["dist"], out dist)
                    || !long.TryParse(f["coin"], out coin) || !long.TryParse(f["infected"], out infected))
                    return Fail("bad input");
                if (me.Week != week)
                {
                    me.Week = week;
                    me.Score = me.Dist = me.Coin = me.Infected = 0;
                }
                me.MaxScore = Math.Max(me.MaxScore, score);
                me.Score = Math.Max(me.Score, score);
                me.Dist = Math.Max(me.Dist, dist);
                me.Coin = Math.Max(me.Coin, coin);
                me.Infected = Math.Max(me.Infected, infected);
                if (f["isvip"] == "1") me.IsVip = "1";
                return Ok(new { maxscore = me.MaxScore });
            case "GetUserInfo":
                bool current = other.Week == week;
                return Ok(new
                {
                    sid = other.Id, username = other.Name, icon = other.Icon, maxscore = other.MaxScore,
                    score = current ? other.Score : 0, dist = current ? other.Dist : 0,
                    coin = current ? other.Coin : 0, infected = current ? other.Infected : 0
                });
            case "GetWorldRankList":
                return UserList(ranked.Where((u, i) => i < 50 || u == me).Select(u => Entry(u, me, ranked)));
            case "GetMyRankList":
                int at = ranked.IndexOf(me);
                return UserList(ranked.Where((u, i) => Math.Abs(i - at) <= 5).Select(u => Entry(u, me, ranked)));
            case "GetFriendRankList":
            {
                List<object> list = ranked.Where(u => u == me || me.Friends.Contains(u.Id)).Select(u => Entry(u, me, ranked)).ToList();
                return Ok(new { count = list.Count, userlist = list, resendHPcount = HeartsPerDay - me.HeartSent.Values.Count(d => d == today) });
            }
            case "GetFriendList":
                return UserList(ranked.Where(u => me.Friends.Contains(u.Id)).Select(u => Entry(u, me, ranked)));
            case "GetRecommendFriendsList":
                return UserList(ranked.Where(u => u != me && !me.Friends.Contains(u.Id) && !me.Requests.Contains(u.Id) && !u.Requests.Contains(me.Id))
                    .Take(10).Select(u => new { userid = u.Id, name = u.Name, icon = u.Icon }));
            case "GetRequestFriendsList":
                me.NewRequests = 0;
                return UserList(me.Requests.Select(id => users[id]).Select(u => new { userid = u.Id, name = u.Name, icon = u.Icon }));
            case "AddFriend":
                if (me.Friends.Contains(other.Id) || other.Requests.Contains(me.Id)) return Fail("already friends or asked");
                other.Requests.Add(me.Id);
                other.NewRequests++;
                return Ok(new { fid = other.Id });
            case "MakeFriend":
                if (!me.Requests.Remove(other.Id)) return Fail("no such request");
                other.Requests.Remove(me.Id);
                me.Friends.Add(other.Id);
                other.Friends.Add(me.Id);
                return Ok(new { fid = other.Id });
            case "IgnoreFriendRequest":
                if (!me.Requests.Remove(other.Id)) return Fail("no such request");
                return Ok(new { fid = other.Id });
            case "DeleteFriend":
                if (!me.Friends.Remove(other.Id)) return Fail("not a friend");
                other.Friends.Remove(me.Id);
                return Ok(new { fid = other.Id });
            case "SendHP":
            {
                DateTime sent;
                int sentToday = me.HeartSent.Values.Count(d => d == today);
                if (!me.Friends.Contains(other.Id) || me.HeartSent.TryGetValue(other.Id, out sent) && sent == today || sentToday >= HeartsPerDay)
                    return Fail("cannot send a heart");
                me.HeartSent[other.Id] = today;
                other.Hearts.Add(me.Id);
                other.NewHearts++;
                return Ok(new { recount = HeartsPerDay - sentToday - 1 });
            }
            case "GetHP":
                if (!me.Hearts.Remove(other.Id)) return Fail("no heart from this user");
                return Ok(new { fid = other.Id });
            case "GetMyMail":
                me.NewHearts = 0;
                return Ok(new { count = me.Hearts.Count, msglist = me.Hearts.Select(id => users[id]).Select(u => new { userid = u.Id, name = u.Name, icon = u.Icon, isvip = u.IsVip }).ToList() });
            case "GetSystemMail":
                me.SysMailSeen = systemMails.Count;
                return Ok(new { count = systemMails.Count, msglist = systemMails });
            case "GetNewMsgStatus":
                return Ok(new
                {
                    hasnewmsg = Math.Min(me.NewHearts, me.Hearts.Count),
                    hasnewrequest = Math.Min(me.NewRequests, me.Requests.Count),
                    hasnewsysmsg = systemMails.Count - me.SysMailSeen
                });
            case "SignIn":
                if (me.LastSign == today) return Fail("already signed in today");
                me.SignNum = me.LastSign == today.AddDays(-1) && me.SignNum < 7 ? me.SignNum + 1 : 1;
                me.LastSign = today;
                return Ok(new { sign_num = me.SignNum });
        }
        return Fail("unknown request");
    }
}
