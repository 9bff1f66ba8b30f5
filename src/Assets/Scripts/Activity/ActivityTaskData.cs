/// <summary>
/// Daily task activity
/// </summary>
public class ActivityTaskData : ActivityData
{
}
