// Stand-in for the Umeng analytics SDK: keeps what the game sends instead of reporting it.
using System.Collections.Generic;

namespace Umeng
{
    public static class Analytics
    {
        public static readonly List<string> Events = new List<string>();
        public static string AppKey;
        public static string ChannelId;
        public static bool LogEnabled;

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { AppKey = appKey; ChannelId = channelId; }
        public static void SetLogEnabled(bool value) { LogEnabled = value; }
        public static void Event(string eventId) { Events.Add(eventId); }
    }
}
