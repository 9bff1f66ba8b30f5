/// <summary>
/// Single recharge rebate activity
/// </summary>
[System.Serializable]
public class ActivityRechargeData : ActivityData
{
}
