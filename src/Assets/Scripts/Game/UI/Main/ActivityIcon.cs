/*
 * Shows or hides the red-dot marker on the activity icon in response to the activity check event,
 * and hides the whole icon for ViewVersonB. The handler is subscribed in Start and removed in
 * OnDestroy, so a destroyed icon is no longer called.
 */
using UnityEngine;
using WelroTro.Data;
using WelroTro;

public class ActivityIcon : MonoBehaviour
{

    private ReadTag readTag;
    void Awake()
    {
        readTag = GetComponentInChildren<ReadTag>();

        readTag.IsActivation(2);
        if (ViewVersonManager.instance.viewVersonType == ViewVersonManager.ViewVersonType.ViewVersonB)
        {
            gameObject.SetActive(false);
        }
    }

	// Use this for initialization
	void Start () {
        LinesGameHttpByPhp.GetInstance().ActivityCheckCallBack += IsActivation;
    }

    void OnDestroy()
    {
        LinesGameHttpByPhp.GetInstance().ActivityCheckCallBack -= IsActivation;
    }

    public void IsActivation(int status)
    {
        Debuger.Log("IsActivation=============  " + status);
        // Status 1 shows the marker and any other value hides it, but the loop below can still
        // turn it on.
        if (status == 1)
        {
            readTag.gameObject.SetActive(true);
        }
        else
        {
            readTag.gameObject.SetActive(false);
        }

        ActivityData tempActivityData = null;
        foreach (var keyValue in ActivityDataList.GetInstance().ActivityList)
        {
            tempActivityData = keyValue;
            var nameStr = WelrotroSave.GetString(tempActivityData.Activity_Name);
            // The first activity flagged to show red turns the marker on and ends the search.
            if (tempActivityData.Activity_IsShowRed)
            {
                readTag.gameObject.SetActive(true);
                break;
            }
        }
    }
}
