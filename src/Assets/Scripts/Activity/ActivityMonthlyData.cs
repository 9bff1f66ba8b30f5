/// <summary>
/// First monthly card activity
/// </summary>
public class ActivityMonthlyData : ActivityData
{
    public int state; //ActivityData.ActivityState
}
