/// <summary>
/// Values of LinesDefine.GameState (0 out of battle, 1 in battle).
/// </summary>
public class GameState
{
    // The battle is over and its result board is shown.
    public const int GAMEAFTER = 2;
}
