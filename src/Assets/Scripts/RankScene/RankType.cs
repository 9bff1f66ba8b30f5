/// <summary>
/// Tab of the rank board
/// </summary>
public enum RankType
{
    Type_Friend,
    Type_Country,
}
