/// <summary>
/// Sign-in request types. Each constructor sets its action path; the sign and repair requests also
/// carry a day, and the cumulative reward request carries a total day count.
/// </summary>
public class RQOrderSign : RQOrderBase
{
    public int day = 0;

    public RQOrderSign(int signDay_)
    {
        m_strAction = "playerMarkAction/mark/";
        day = signDay_;
    }
}

public class RQOrderSignBefore : RQOrderBase
{
    /// <summary>
    /// Defaults to 0, but the only constructor always overwrites it with its argument.
    /// </summary>
    public int day = 0;

    public RQOrderSignBefore(int signDay_)
    {
        m_strAction = "playerMarkAction/repair/";
        day = signDay_;
    }
}

public class RQOrderSignCumulativeReward : RQOrderBase
{
    public int totalDay = 0;

    public RQOrderSignCumulativeReward(int totalDay_)
    {
        totalDay = totalDay_;
        m_strAction = "playerMarkAction/getTotalReward/";
    }
}

public class RQOrderSignList : RQOrderBase
{
    public RQOrderSignList()
    {
        m_strAction = "playerMarkAction/getInitParam/";
    }
}

public class RQOrderSignConfig : RQOrderBase
{
    public RQOrderSignConfig()
    {
        m_strAction = "playerMarkAction/getConfig/";
    }
}
