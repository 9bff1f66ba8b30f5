/// <summary>
/// Log of the WelroTro framework, by level; goes through Debuger and its switch.
/// </summary>
public class WelrotroLog
{
    public static void Debug(string message)
    {
        Debuger.Log(message);
    }

    public static void info(string message)
    {
        Debuger.Log(message);
    }

    public static void warn(string message)
    {
        Debuger.LogWarning(message);
    }

    public static void error(string message)
    {
        Debuger.LogError(message);
    }
}
