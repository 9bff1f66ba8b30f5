/// <summary>
/// Money tree activity
/// </summary>
public class ActivityShakeTreeData : ActivityData
{
    public int sysAllNum;
    public int sysFreeNum;
    public int alreadyPayNum;
    public int alreadyFreeNum;
    public int countdown;
    public int freeCountdown;
    public int payDiamondsNum;
}
