/// <summary>
/// Sign and gift rewards as the server sends them
/// </summary>
public class WelroTroSignAndGift
{
    //keys of one reward in the server's answer
    public const string RewardPropIdString = "propID";
    public const string RewardPropNumString = "propNum";
}
