// Stand-in for the TalkingData game-analytics service behind TalkingDataMgr: keeps what the game sends instead of reporting it.
using System.Collections.Generic;

public static class TalkingDataGA
{
    public static readonly List<string> Events = new List<string>();
    public static string Account;

    public static void SetAccount(string account) { Account = account; }
    public static void OnEvent(string name, string detail) { Events.Add(name + ":" + detail); }
}
