using UnityEngine;
using WelroTro.Data;
using UnityEngine.UI;

/// <summary>
/// View references for one active task row.
/// </summary>
public class ActivePrefabs : MonoBehaviour
{

    public Image raward;
    public Image ActiveYes;
    public Image rawardone_undone;
    public Text rawardone_text;
    public Text ActiveProgress;
    public Text Activedescride;
    public ActiveUI activeui;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ActiveData(TaskData data)
    {

    }
}
