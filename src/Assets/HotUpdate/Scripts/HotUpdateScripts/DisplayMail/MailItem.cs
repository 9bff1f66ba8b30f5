/*
 * One row in the system mail list. It shows the icon, title, sender and date from its MailData.
 * When the mail is opened, it moves from its unopened state to the matching opened state and
 * reloads the icon, because GetIconFileName depends on that state.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;


public class MailItem : MonoBehaviour 
{
    public Image MailIcon;
    public Text Title;
    public Text SendName;
    public Text Date;
    public Button btn;
    public MailData data;

    public void InitItemData(MailData data)
    {
        this.data = data;       
        MailIcon.sprite = WelrotroSprite.LoadSprite("Texture/MailIcon/" + data.GetIconFileName());
        MailIcon.SetNativeSize();
        Title.text = data.Item_MailTitle;
        SendName.text = data.Item_SendName;
        Date.text = data.Item_CreateTime;
    }

    /// <summary>
    /// Any other status, such as one that is already opened, is left as it is, but the icon is
    /// still reloaded.
    /// </summary>
    public void ItemOpen()
    {
        if (data.Item_MailStatus == MailData.MailState.State_Normal)
        {
            data.Item_MailStatus = MailData.MailState.State_NormalOpen;
        }
        else if (data.Item_MailStatus == MailData.MailState.State_Add)
        {
            data.Item_MailStatus = MailData.MailState.State_AddOpen;
        }
        
        MailIcon.sprite = WelrotroSprite.LoadSprite("Texture/MailIcon/" + data.GetIconFileName());
        MailIcon.SetNativeSize();
    }
}
