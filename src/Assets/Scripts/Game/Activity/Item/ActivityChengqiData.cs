/// <summary>
/// Chengqi activity, leads to the login days rewards
/// </summary>
public class ActivityChengqiData : ActivityData
{
}
