/*
 * Counts occurrences of level task types keyed by numeric id strings, through one lazily created
 * shared instance. InitTaskData sets the registered ids to zero, AddTaskData increments a
 * registered id, and GetTaskArrayData turns each pair into a LevelTaskData.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class LevelTaskManager
{
    public static LevelTaskManager _instance;

    public string Type1 = "8";
    public string Type2 = "9";
    public string Type3 = "10";
    public string Type4 = "11";
    public string Type5 = "12";
    public string Type6 = "13";

    public string Type9 = "16";

    public string Type11 = "18";
    public string Type12 = "19";

    public string Type21 = "21";

    public string Type24 = "24";

    /// <summary>
    /// Only keys added by InitTaskData exist here, so later calls cannot add new ids.
    /// </summary>
    private Dictionary<string, int> taskDic = new Dictionary<string, int>();

    public LevelTaskManager()
    {
        InitTaskData();
    }

    public static LevelTaskManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new LevelTaskManager();
        }
        return _instance;
    }

    /// <summary>
    /// Calling this again resets every registered count to zero.
    /// </summary>
    public void InitTaskData()
    {
        taskDic[Type1] = 0;
        taskDic[Type2] = 0;
        taskDic[Type3] = 0;
        taskDic[Type4] = 0;
        taskDic[Type5] = 0;
        taskDic[Type6] = 0;
        taskDic[Type9] = 0;
        taskDic[Type11] = 0;
        taskDic[Type21] = 0;
        taskDic[Type24] = 0;
    }

    public void AddTaskData(string type)
    {
        // Unregistered ids are ignored; Type12's "19" is never a key, so passing it changes
        // nothing.
        if (type != string.Empty)
        {
            if (taskDic.ContainsKey(type))
            {
                taskDic[type] = taskDic[type] + 1;
            }      
        }
    }

    public ArrayList GetTaskArrayData()
    {
        ArrayList dataArray = new ArrayList();
        foreach (KeyValuePair<string, int> o in taskDic)
        {
            // Parsing succeeds because every key is a digit string such as "8".
            LevelTaskData da = new LevelTaskData(int.Parse(o.Key.ToString()), o.Value);
            dataArray.Add(da);
        }
        return dataArray;
    }
}
