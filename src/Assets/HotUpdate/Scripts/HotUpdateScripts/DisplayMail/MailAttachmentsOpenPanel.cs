/*
 * Shows a mail that carries attachments. InitData puts the title and content into the text fields.
 * ResetData runs after the server confirms the open: it sets the same fields again and adds one
 * grid row for each attached prop.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
public class MailAttachmentsOpenPanel : MonoBehaviour 
{
    public Text MailTtile;
    public Text MailContect;
    public MailData data;
    public Button GetAttachBtn;
    private UIGridPanel attachGridPanel;

    private void Awake()
    {
        attachGridPanel = GetComponentInChildren<UIGridPanel>();
    }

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
        InitAttachGridPanel();
    }

    /// <summary>
    /// Item_PropID[i] is paired with Item_PropCount[i], so the count array must be at least as long
    /// as the ID array. Each row gets the icon file of the prop looked up in PropDataList, plus its
    /// count.
    /// </summary>
    public void InitAttachGridPanel()
    {
        for(int i = 0; i < data.Item_PropID.Length; i++)
        {
            PropData prop = PropDataList.GetInstance().GetPropdata(data.Item_PropID[i]);
            Transform trans = attachGridPanel.AddElementHeight(false);
            MailAttachItem item = trans.GetComponent<MailAttachItem>();
            item.InidAttachItem(prop.Item_IconFileName, data.Item_PropCount[i]);
        }
    }

    public void Close()
    {
        Destroy(this.gameObject);
    }
}
