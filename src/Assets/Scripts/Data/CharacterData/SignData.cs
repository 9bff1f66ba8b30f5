/// <summary>
/// One sign-in reward entry; State is 0 before signing in and 1 after.
/// </summary>
public class SignData
{
    public int DayNum;          //天数
    public int PropID;          //道具ID
    public int PropNum;         //道具数量
    public int State;           //状态 0未签到 1已签到
}
