/// <summary>
/// One task of the player as the server sends it (PlayerAction/getDailyTask)
/// </summary>
public class MyTaskData
{
    public int taskID;
    public int taskIndex;           //place in the server's list
    public int CurProgressValue;    //done so far
    public int IsFinish;            //1 under way, 2 finished
    public int IsReceive;           //1 reward not yet received
    public int CurStart;            //1 under way, 2 can be received, 3 received
    public int rewardID;            //prop id
    public int rewardNum;
}
