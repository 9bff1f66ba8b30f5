// Stand-in for TDGAAccount (TalkingData's player account): keeps its values and records the calls.
public class TDGAAccount
{
    TDGAAccount(string accountId)
    {
        AccountId = accountId;
    }

    public string AccountId { get; private set; }

    public string GameServer { get; private set; }

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("TDGAAccount.SetAccount", accountId);
        return new TDGAAccount(accountId);
    }

    public void SetGameServer(string gameServer)
    {
        GameServer = gameServer;
        TalkingDataGA.Record("TDGAAccount.SetGameServer", AccountId, gameServer);
    }
}
