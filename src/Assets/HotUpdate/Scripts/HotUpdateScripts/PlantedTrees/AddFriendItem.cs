using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One add-friend mail in the mail panel: a player asks to be my friend.
/// </summary>
public class AddFriendItem : MonoBehaviour
{
    public Image Icon;
    public Text FriendName;
    public Text Content;
    public Button AgreeBtn;
    public Button IgnoreBtn;
    public AddFriendMailData data;

    public void InitItemData(AddFriendMailData data)
    {
        this.data = data;
        FriendName.text = data.Item_SendName;
        Content.text = data.Item_MailContent;

        //only a request can be agreed to; an answer (agreed / ignored) can just be ignored
        AgreeBtn.gameObject.SetActive(data.Item_MailStatus == MailData.MailState.State_AddFriendRequest);

        if (!string.IsNullOrEmpty(data.Item_IconFileName))
        {
            StartCoroutine(LoadImg(data.Item_IconFileName));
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
