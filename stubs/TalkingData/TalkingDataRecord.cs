// Part of the TalkingData SDK stand-in: one call the game made to the SDK, as recorded.
public class TalkingDataRecord
{
    public TalkingDataRecord(string call, object[] arguments)
    {
        Call = call;
        Arguments = arguments;
    }

    // The SDK call, e.g. "TalkingDataGA.OnEvent".
    public string Call { get; private set; }

    public object[] Arguments { get; private set; }

    public override string ToString()
    {
        return Call + "(" + string.Join(", ", Arguments) + ")";
    }
}
