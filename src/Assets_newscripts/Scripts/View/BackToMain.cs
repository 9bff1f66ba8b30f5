/*
 * Closes the shop view by destroying the parent of shopMain and reopening the main map window. It
 * also hides the buy popup along with its dark backdrop.
 */
using UnityEngine;

/// <summary>
/// MainMapView返回按钮
/// </summary>
public class BackToMain : MonoBehaviour
{

    public GameObject shopMain;
    public GameObject buy;
    public GameObject blackBack;
    public RectTransform backGround;
    /// <summary>
    /// The background is reset to the origin here and again in Start, and the object is set to unit
    /// scale.
    /// </summary>
    void Awake()
    {
        backGround.localPosition = new Vector3(0, 0, 0);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
    }
    void Start()
    {
        backGround.localPosition = new Vector3(0, 0, 0);
    }

    void Update()
    {

    }
    /// <summary>
    /// 返回按钮
    /// </summary>
    public void BackToMainView()
    {

        Destroy(shopMain.transform.parent.gameObject);
        MainMap_Change.OpenUIWindow();


    }

    public void CloseBuy()
    {
        buy.SetActive(false);
        blackBack.SetActive(false);
    }


}
