/// <summary>
/// Result board the rank board is shown on
/// </summary>
public enum RankBoardType
{
    Type_BattleWin,
    Type_BattleLose,
    Type_NewCheckpoint,
}
