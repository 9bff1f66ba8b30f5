/// <summary>
/// Single recharge rebate activity
/// </summary>
public class ActivityRechargeData : ActivityData
{
}
