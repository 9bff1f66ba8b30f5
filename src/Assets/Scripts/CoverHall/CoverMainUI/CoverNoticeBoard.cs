/*
 * Shows one notice in a panel, stacking title, body and signature from top to bottom with 20-unit
 * gaps. It then resizes the panel height to fit their preferred heights. The owner passes a close
 * callback through SetCloseCall, and ClickClose invokes it after sending an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;
using WelroTro.BSEase;

public class CoverNoticeBoard : MonoBehaviour {
    public delegate void NoticeBoardClose();
    /// <summary>
    /// Stays null until SetCloseCall runs; in that case ClickClose only sends the event.
    /// </summary>
    private NoticeBoardClose closeCallDelegate;

    //webView大小修正用
    public RectTransform webViewSizeTransform;

    public GameObject[] showObjects;
    public RectTransform rect;
    public Text content;         //公告
    public Text Title;           //标题
    public Text Info;            //签名       

    public void SetCloseCall(NoticeBoardClose closeCallDelegate_) {
        closeCallDelegate = closeCallDelegate_;
    }

    public void SetLoadUrl(string url) {        
        NetLoading.GetInstance().ShowLoading();
        CheckWebViewSize();
    }

    public void CheckWebViewSize() {
        //因为有0.5拉伸在。先计算出当前手机的像素比
        float scale = Screen.height / 1920.0f;
        //web显示大小
        float webViewX = (ScreenManager.ScreenWidth - webViewSizeTransform.rect.size.x) / 2;
        float webViewTop = ScreenManager.ScreenHeight * 0.5f - webViewSizeTransform.localPosition.y - webViewSizeTransform.rect.size.y * 0.5f;
        float webViewBottom = ScreenManager.ScreenHeight * 0.5f + webViewSizeTransform.localPosition.y - webViewSizeTransform.rect.size.y * 0.5f;

        float webViewWidth = Screen.width - webViewSizeTransform.rect.size.x;
    }

    public void SetNotice(CoverNoticeData notice) {
        Title.text = notice.noticeTitle;
        content.text = notice.noticeContent;
        Info.text = notice.noticeInfo;

        // With an empty title the body moves to the top (y = 0). Otherwise it sits 20 below the
        // title; for a title 40 high, the body goes to y = -60.
        if (Title.text == null || Title.text == string.Empty) {
            content.transform.localPosition = new Vector3(content.transform.localPosition.x, 0, content.transform.localPosition.z);
        } else {
            content.transform.localPosition = new Vector3(content.transform.localPosition.x, -(Title.preferredHeight + 20), content.transform.localPosition.z);
        }

        // Runs after the texts are assigned, so preferredHeight reflects the new strings. For a
        // title 40 high and a body 200 high, the height is 40 + 200 + 20 = 260.
        float height = 0;
        if (Title.text == null || Title.text == string.Empty) {
            height = content.preferredHeight;
        } else {
            height = Title.preferredHeight + content.preferredHeight + 20;
        }
        // The signature goes 20 below the running height and adds its own height plus 20.
        // Continuing the example, it sits at y = -280, and a signature 30 high gives a total of
        // 310.
        if (Info.text != null && Info.text != string.Empty) {
            Info.transform.localPosition = new Vector3(Info.transform.localPosition.x, -(height + 20), Info.transform.localPosition.z);
            height += Info.preferredHeight + 20;
        }

        // Only the height changes; the current rect width is kept.
        rect.sizeDelta = new Vector2(rect.rect.width, height);
    }

    /// <summary>
    /// unity共用的close按钮回调
    /// </summary>
    public void ClickClose() {
        TalkingDataGA.OnEvent("登录公告确定", null);
        if (closeCallDelegate != null) {
            closeCallDelegate();
        }
    }
}
