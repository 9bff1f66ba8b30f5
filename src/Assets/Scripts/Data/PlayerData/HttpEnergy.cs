/// <summary>
/// Energy bookkeeping of the player data
/// </summary>
public class HttpEnergy
{
    /// <summary>
    /// How energy was added: the type given to PlayerData.addPlayerRemainEnergy
    /// (types 1 and 2 play a sound there, these two stay silent)
    /// </summary>
    public enum EnergyAddWays
    {
        BattleReward = 3,   //refilled over time
        MailGift = 4,       //got from a mail
    }
}
