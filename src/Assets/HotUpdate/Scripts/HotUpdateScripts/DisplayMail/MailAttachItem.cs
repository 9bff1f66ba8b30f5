using UnityEngine;
using UnityEngine.UI;
using WelroTro;

/// <summary>
/// One attachment (prop icon and count) of an opened system mail.
/// </summary>
public class MailAttachItem : MonoBehaviour
{
    public Image Icon;
    public Text Num;

    public void InidAttachItem(string iconFileName, int num)
    {
        Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + iconFileName);
        Icon.SetNativeSize();
        Num.text = "x" + num;
    }
}
