using UnityEngine;

/// <summary>
/// Opens the daily task list.
/// </summary>
public class TaskMain
{
    // opens the task list under the canvas named parentName; closeCallBack runs when it closes
    public static void OpenTaskPanel(string parentName, TaskUIList.CloseTaskBack closeCallBack)
    {
        RectTransform parent = GameObject.Find(parentName).GetComponent<RectTransform>();
        GameObject prefab = Resources.Load("Prefabs/Task/TaskUIList") as GameObject;
        GameObject panel = Object.Instantiate(prefab) as GameObject;
        panel.transform.SetParent(parent);
        panel.transform.localScale = new Vector3(1, 1, 1);
        panel.transform.localPosition = Vector3.zero;
        panel.GetComponent<TaskUIList>().closeCallBack = closeCallBack;
    }
}
