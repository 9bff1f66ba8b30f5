/// <summary>
/// Notice shown in the activity center
/// </summary>
public class ActivityNotice : ActivityData
{
}
