using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One friend mail in the mail panel: a friend sent energy (get it) or asks for energy (agree to send it).
/// </summary>
public class FriendMailItem : MonoBehaviour
{
    public Image Icon;
    public Text FriendName;
    public Text Content;
    public Button AgreeBtn;
    public Button GetBtn;
    public Button IgnoreBtn;
    public FriendMailData data;

    public void InitItemData(FriendMailData data)
    {
        this.data = data;
        FriendName.text = data.Friend.Item_Name;
        Content.text = data.Item_MailContent;

        //energy sent to me is taken, a request for energy is agreed to
        bool isSendMe = data.Item_MailStatus == MailData.MailState.State_SendMe;
        GetBtn.gameObject.SetActive(isSendMe);
        AgreeBtn.gameObject.SetActive(!isSendMe);

        if (!string.IsNullOrEmpty(data.Friend.Item_IconFileName))
        {
            StartCoroutine(LoadImg(data.Friend.Item_IconFileName));
        }
    }

    IEnumerator LoadImg(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            if (texture != null && texture.width >= 40)
            {
                Icon.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0, 0));
            }
        }
    }
}
