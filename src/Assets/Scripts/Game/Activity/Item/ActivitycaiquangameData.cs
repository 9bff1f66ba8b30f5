/// <summary>
/// Rock-paper-scissors H5 game activity: games played and reward state
/// </summary>
public class ActivitycaiquangameData : ActivityData
{
    public int CurState; //0 not reached, 1 can receive, 2 received
    public int nowValue;
    public int maxValue;
    public string Url;
}
