/// <summary>
/// Lucky cat activity
/// </summary>
public class ActivityLuckCatData : ActivityData
{
}
