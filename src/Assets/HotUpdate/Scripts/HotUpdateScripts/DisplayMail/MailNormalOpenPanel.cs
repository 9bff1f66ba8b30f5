/*
 * Reading panel for a mail without attachments. InitData stores the mail and fills in the title
 * and content. ResetData fills them in again from the stored mail after the server confirms, and
 * Close destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailNormalOpenPanel : MonoBehaviour 
{
    public Text MailTtile;
    public Text MailContect;
    public MailData data;

    public void InitData(MailData data)
    {
        this.data = data;
        MailTtile.text = data.Item_MailTitle;
        MailContect.text = data.Item_MailContent;       
    }

    public void ResetData()
    {
        MailTtile.text = data.Item_MailTitle;
        MailContect.text = data.Item_MailContent.ToString();
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }
}
