/*
 * Single-button dialog: SystemPopUpBox.ShowOneBtn sets its text and optional callback through
 * SetContentText, and Start wires the yes button and sizes the root to 640 by 1136.
 */
using UnityEngine;
using UnityEngine.UI;

public class PublicPopUpBoxOneBtn : MonoBehaviour {

    public RectTransform selfSize;

    public Text contentText;

    public Transform yesBtnTrans;

    // Use this for initialization
    void Start () {
        EventTriggerListener.Get (yesBtnTrans.gameObject).onClick = ClickYesBtn;
        selfSize.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, 640);
        selfSize.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, 1136);
    }

    // Update is called once per frame
    void Update () {
    
    }

    public delegate void Sure();

    public Sure sureCallBack;

    public void SetContentText(string contentStr_, Sure sureCallBack_ = null){
        contentText.text = contentStr_;
        sureCallBack = sureCallBack_;
    }

    /// <summary>
    /// The callback runs before Destroy, and Destroy takes effect at the end of the frame, so the
    /// callback can still reach this object.
    /// </summary>
    public void ClickYesBtn(GameObject obj){
        if (sureCallBack != null) {
            sureCallBack();
        }

        Destroy (gameObject);
    }
}
