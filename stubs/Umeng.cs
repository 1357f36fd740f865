// Stand-in for the Umeng analytics SDK: prints each call and keeps the events (tests read Events).
using System.Collections.Generic;

namespace Umeng;

public static class Analytics
{
    public static List<string> Events = new List<string>();

    public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
    {
        UnityEngine.Debug.Log("[Umeng] start " + appKey + " " + channelId);
    }

    public static void Event(string eventId)
    {
        Events.Add(eventId);
        UnityEngine.Debug.Log("[Umeng] event " + eventId);
    }
}
