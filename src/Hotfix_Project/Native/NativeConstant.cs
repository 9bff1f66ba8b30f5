/// <summary>
/// Values the native (platform) side hands to the game.
/// </summary>
public class NativeConstant
{
    // Channel of this install: the default authorization channel until the device or server gives its own.
    public static string channelId = "10961003";
}
