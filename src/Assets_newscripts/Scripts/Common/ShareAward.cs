/*
 * Runs the invite panel, which shows the player's ID as an invite code and asks the server for the
 * current invite counts. It then switches the invite-code and friend-reward buttons between their
 * normal and dark versions, based on the counters in ShareAwardManager. Each claim button checks
 * those counters locally before it sends a request. Each success callback increments the matching
 * counter and redraws the buttons through InitData. The escape key is bound to OnClickClose from
 * Start until OnDestroy.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System;
using WelroTro.Data;
using WelroTro;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;

public class ShareAward : MonoBehaviour
{
    public InputField input;
    public Text askText;
    public Text passFriend;
    public Button askBtn;
    public Button darkAskBtn;
    public Button passBtn;
    public Button darkPassBtn;
    public Image text;

    private bool isCanClick = true;

    private void Start()
    {
        KeyManager.GetInstance().PushEscapeDelegate(OnClickClose);
        Init();
    }

    private void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(OnClickClose);
    }
    /// <summary>
    /// The ID appears at once, but the button states wait for the server reply that InitCallBack
    /// handles.
    /// </summary>
    private void Init()
    {
        askText.text = PlayerInfo.instance.playerData.playerID.ToString();
        RQOrderAskFriend askFried = new RQOrderAskFriend();
        HttpManager.GetInstance().SendPost(askFried, new RPOrderAskFriend(InitCallBack));
    }

    /// <summary>
    /// The loading indicator is ended whether or not the request succeeded; on failure InitData is
    /// not run and the buttons are left as they were.
    /// </summary>
    public void InitCallBack(bool isSuc, object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuc)
        {
            InitData();
        }
    }
    private void InitData()
    {
        passFriend.text = "已通过30关的好友：" + ShareAwardManager.Instance.receiveSum + "/" + ShareAwardManager.Instance.receiveMax;

        // A player who has already redeemed one invite code sees only the dark invite button.
        if (ShareAwardManager.Instance.beInviteNum >= 1)
        {
            askBtn.gameObject.SetActive(false);
            darkAskBtn.gameObject.SetActive(true);
        }
        else
        {
            askBtn.gameObject.SetActive(true);
            darkAskBtn.gameObject.SetActive(false);
        }

        // The friend-reward button turns dark once the claimed count reaches receiveMax, for
        // example 5 of 5.
        if (ShareAwardManager.Instance.receiveNum >= ShareAwardManager.Instance.receiveMax)
        {
            passBtn.gameObject.SetActive(false);
            darkPassBtn.gameObject.SetActive(true);
        }
        else
        {
            passBtn.gameObject.SetActive(true);
            darkPassBtn.gameObject.SetActive(false);
        }
    }



    public void OnClickShare()
    {
        // isCanClick stays false until the native share call reports back through ShareCallBack.
        isCanClick = false;
        Debuger.Log("===============OnClickShare=========");
        NativeManager.Instance.WeixinShare(ShareCallBack, "来自小丸子的邀请", "樱桃小丸子冒险世界，2016年最炫酷的消除类休闲游戏，让你一刻都停不下来。", "http://cdn.example/share/icon.png", 1, 1);
    }
    public void OnClickCopy()
    {
        Debuger.Log("===============OnClickCopy=========");
        NativeManager.Instance.CopyToClipBoard(PlayerInfo.instance.playerData.playerID.ToString());
        SystemPopUpBox.GetInstance().ShowPromptInfoBg("复制成功", "PlayerInfoUICanvas");
    }

    /// <summary>
    /// Captures the screen and re-encodes it until the byte count divided by 1000 is 32 or less
    /// (under 33,000 bytes) or quality is no longer above 1. It then shows the result on the text
    /// image.
    /// </summary>
    IEnumerator CaptureScreenshotJPG()
    {
        // ReadPixels has to run after rendering finishes, so the capture waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);
        Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        screenShot.ReadPixels(rect, 0, 0);
        screenShot.Apply();
        byte[] bytes = screenShot.EncodeToJPG();
        Debuger.Log("==============11111==================="+bytes.Length);
        int size = bytes.Length / 1000;
        int quality = 100;
        JPGEncoder encoder = null;
        // Quality steps down by 10 from 100, so a large image is tried at 100, 90, 80 and so on.
        // After the pass at quality 10, quality drops to 0 and the loop ends.
        while (size > 32 && quality > 1)
        {
            encoder = new JPGEncoder(screenShot, quality);
            encoder.doEncoding();
            while (!encoder.isDone)
            {
                yield return null;
            }
            size = encoder.GetBytes().Length / 1000;
            quality -= 10;

            Debuger.Log("============2222222============" + encoder.GetBytes().Length+"  "+quality);

        }
        Texture2D screenShot1 = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        // If the first JPG was already small enough, the loop never ran and the original bytes are
        // used.
        screenShot1.LoadImage(encoder != null ? encoder.GetBytes() : bytes);
        byte[] bytes1 = screenShot1.EncodeToJPG();
        Debuger.Log("==============33333333===================" + bytes1.Length);
        Sprite tempSp = Sprite.Create(screenShot1, new Rect(0, 0, rect.width, rect.height), new Vector2(0, 0));
        text.sprite = tempSp;
        text.SetNativeSize();
    }
    public void ShareCallBack()
    {
        Debuger.Log("===============ShareCallBack=========");
        isCanClick = true;
    }
    public void OnClickAskAward()
    {
        Debuger.Log("==========OnClickAskAward===========");
        // 判断是否输入邀请码
        if (input.text == null || input.text.Trim() == string.Empty)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请输入邀请码", "PlayerInfoUICanvas");
            return;
        }
        // 判断是否已经领取过奖励


        if(ShareAwardManager.Instance.beInviteNum >= 1)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已领取过奖励", "PlayerInfoUICanvas");
            return;
        }
        // The code is sent as typed, without the trimming used in the empty check above.
        RQOrdeFriendReward requsetObj = new RQOrdeFriendReward(input.text);
        HttpManager.GetInstance().SendPost(requsetObj, new RPOrderFriendReward(AskAwardCallBack));
    }
    public void AskAwardCallBack(bool isSuc, object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuc)
        {
            ShareAwardManager.Instance.beInviteNum++;
            InitData();
        }
    }

    public void OnClickPassAward()
    {
        Debuger.Log("==============OnClickPassAward====================");
        // 判断是否有可领取的好友奖励
        if (ShareAwardManager.Instance.receiveNum >= ShareAwardManager.Instance.receiveSum)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("暂时无奖励可领取，快去邀请好友吧", "PlayerInfoUICanvas");
            return;
        }
        RQOrderPassReward requestObj = new RQOrderPassReward();
        HttpManager.GetInstance().SendPost(requestObj, new RPOrderPassReward(PassAwardCallBack));
    }

    /// <summary>
    /// On success the local claimed count is increased rather than fetched again, and then the
    /// buttons are redrawn.
    /// </summary>
    public void PassAwardCallBack(bool isSuc, object[] objs)
    {
        NetLoading.GetInstance().EndLoading();
        if (isSuc)
        {
            ShareAwardManager.Instance.receiveNum++;
            InitData();
        }
    }

    /// <summary>
    /// Destroy leads to OnDestroy, which unbinds this method from the escape key; the asset name is
    /// then reported to AssetResources as no longer in use.
    /// </summary>
    public void OnClickClose()
    {
        Destroy(gameObject);
        AssetResources.instance.RemoveUseAsseteName("common/ShareAward");
    }
}
