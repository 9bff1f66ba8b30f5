/// <summary>
/// One activity of the activity center, as the server's activity list sends it
/// </summary>
[System.Serializable]
public class ActivityData
{
    /// <summary>
    /// Activity kind, the "Type" number of the server's activity list
    /// </summary>
    public enum ActivityType
    {
        Type_None = 0,
        Type_Shop = 1,          //the list's "Goods", not a "Type"
        Type_Notice = 2,
        Type_Login = 3,
        Type_Task = 4,
        Type_Chengqi = 5,
        Type_Hualun = 6,
        Type_Recharge = 7,
        Type_Monthly = 8,
        Type_ShakeTree = 9,
        Type_AddEnergy = 10,
        Type_LuckyCatNew = 11,
        Type_ShakeTreeNew = 12,
        Type_FirstCharge = 13,
        Type_CumulativeRecharge = 14,
        Type_CumulativeConsumer = 15,
        Type_CaiQuanGame = 16,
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
