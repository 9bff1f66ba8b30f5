/*
 * Shows the money-cat icon only once its unlock level is reached, and toggles its marker on the
 * cat check event.
 */
using UnityEngine;

public class CatIcom : MonoBehaviour {

    private ReadTag readTag;
    void Awake()
    {
        readTag = GetComponentInChildren<ReadTag>();
    }

    // Use this for initialization
    void Start()
    {
        LinesGameHttpByPhp.GetInstance().CatCheckCallBack += IsActivation;
        string cat = FunctionLevelLimit.GetInstance().GetFunctionLevelLimit(FunctionLevelLimit.FunctionID.FunctionMoneyCat);
        // An empty limit leaves the icon as it is; otherwise the text must parse as an integer.
        if (cat == string.Empty)
        {
            return;
        }
        var levelid = LevelRecordDataList.GetInstance().GetMaxOpenLevel();

        // With a limit of 5 and a highest open level of 4, the icon is hidden.
        gameObject.SetActive(levelid >= int.Parse(cat));
    }

    void OnDestroy()
    {
        LinesGameHttpByPhp.GetInstance().CatCheckCallBack -= IsActivation;
    }

    public void IsActivation(int status)
    {

        // Only status 2 shows the marker.
        if (status == 2)
        {
            readTag.gameObject.SetActive(true);
        }
        else
        {
            readTag.gameObject.SetActive(false);
        }
    }

}
