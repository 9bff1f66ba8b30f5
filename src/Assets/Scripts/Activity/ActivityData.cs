/// <summary>
/// One activity of the activity center, as the server's activity list sends it
/// </summary>
public class ActivityData
{
    /// <summary>
    /// Activity kind, the "Type" number of the server's activity list
    /// </summary>
    public enum ActivityType
    {
        Type_None = 0,
        Type_Shop,
        Type_Notice,
        Type_Login,
        Type_Task,
        Type_Chengqi,
        Type_Hualun,
        Type_Recharge,
        Type_Monthly,
        Type_ShakeTree,
        Type_AddEnergy,
        Type_LuckyCatNew,
        Type_ShakeTreeNew,
        Type_FirstCharge,
        Type_CumulativeRecharge,
        Type_CumulativeConsumer,
        Type_CaiQuanGame,
    }

    /// <summary>
    /// Reward state of an activity
    /// </summary>
    public static class ActivityState
    {
        public const int UnFinish = 0;   //condition not reached
        public const int Finish = 1;     //reached, reward not received
        public const int KeepFinish = 2; //reward received
    }

    public int Activity_ID;
    public ActivityType Activity_Type;
    public string Activity_Name;
    public string Activity_Description;
    public string Activity_FunButtonText;
    public string Activity_OpenURL;
    public int Activity_Status;         //1: show the red tag
    public int Activity_IsFinish;       //2: finished
    public string Activity_ImageFileName;
    public string Activity_IconFileName;
    public string Activity_PrefabFilaName;
    public bool Activity_IsShowRed;
}
