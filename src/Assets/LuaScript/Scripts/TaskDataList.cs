using System.Collections.Generic;
using WelroTro;
using WelroTro.Data;

/// <summary>
/// Tasks: the task table and the player's tasks as the server last sent them
/// </summary>
public class TaskDataList
{
    private static TaskDataList _instance = null;
    private string CSVName = "Task_Data.csv";

    public List<TaskData> TaskList;         //task table
    public List<MyTaskData> MyTaskList;     //the player's tasks

    public static TaskDataList GetInstance()
    {
        if (_instance == null)
        {
            _instance = new TaskDataList();
        }
        return _instance;
    }

    private TaskDataList()
    {
        TaskList = new List<TaskData>();
        MyTaskList = new List<MyTaskData>();
        InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
    }

    //rows: ID;Describe;MaxValue
    public void InitData(string data)
    {
        if (data.Equals(string.Empty))
        {
            Debuger.Log("TaskDataList InitData : Data initialization failed!");
            return;
        }
        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");
        string[] line = data.Split('\r');
        for (int i = 1; i < line.Length; i++)
        {
            if (line[i] == string.Empty)
            {
                continue;
            }
            string[] row = line[i].Split(';');
            TaskData task = new TaskData();
            task.ID = int.Parse(row[0]);
            task.Describe = row[1];
            task.MaxValue = int.Parse(row[2]);
            TaskList.Add(task);
        }
    }

    public TaskData GetTaskData(int taskID)
    {
        for (int i = 0; i < TaskList.Count; i++)
        {
            if (TaskList[i].ID == taskID)
            {
                return TaskList[i];
            }
        }
        return null;
    }
}
