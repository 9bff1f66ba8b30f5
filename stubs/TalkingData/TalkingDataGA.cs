// Stand-in for TalkingDataGA (the TalkingData analytics SDK's entry): records the calls it is given, nothing more.
using System.Collections.Generic;

public static class TalkingDataGA
{
    // Every call made to the SDK stand-ins, in order.
    public static readonly List<TalkingDataRecord> Recorded = new List<TalkingDataRecord>();

    internal static void Record(string call, params object[] arguments)
    {
        Recorded.Add(new TalkingDataRecord(call, arguments));
    }

    public static void OnStart(string appId, string channelId)
    {
        Record("TalkingDataGA.OnStart", appId, channelId);
    }

    public static void OnEvent(string eventId)
    {
        Record("TalkingDataGA.OnEvent", eventId, null);
    }

    public static void OnEvent(string eventId, Dictionary<string, object> parameters)
    {
        Record("TalkingDataGA.OnEvent", eventId, parameters);
    }
}
