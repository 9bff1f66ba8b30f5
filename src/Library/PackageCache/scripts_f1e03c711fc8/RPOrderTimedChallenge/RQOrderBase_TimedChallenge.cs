/// <summary>
/// Requests for the timed-challenge config and reset actions; each constructor only sets the action
/// path.
/// </summary>
public class RPQrderTimedChallengeGetConfig : RQOrderBase
{
    public RPQrderTimedChallengeGetConfig()
    {
        m_strAction = "PlayerDeadlineCopyAction/getConfig/";
    }
}

public class RPQrderTimedChallengeReset : RQOrderBase
{
    public RPQrderTimedChallengeReset()
    {
        m_strAction = "PlayerDeadlineCopyAction/reset/";
    }
}
