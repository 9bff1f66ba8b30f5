using System.Collections.Generic;

/// <summary>
/// The activities the server sent last
/// </summary>
public class ActivityDataList
{
    public List<ActivityData> ActivityList = new List<ActivityData>();

    private static ActivityDataList _instance = null;

    private ActivityDataList()
    {
    }

    public static ActivityDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new ActivityDataList();
        }
        return _instance;
    }
}
