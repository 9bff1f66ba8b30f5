/*
 * Dialog where the player types an exchange code and posts it to the server. The reply closes the
 * dialog and shows any returned awards under the dialog's parent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.PlayerData;

public class SettingExChange : MonoBehaviour
{
    public InputField input;

    void Start()
    {
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
        input.text = string.Empty;
    }

    public void OnClickAward()
    {
        Debuger.Log("========OnClickAward==============");    
        // Blank or whitespace-only input gets a prompt and no request is sent; the code itself is
        // sent untrimmed.
        if (input.text == null || input.text.Trim() == string.Empty)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请输入兑换码", "PlayerInfoUICanvas");
            return;
        }
        SetRequest();
    }

    void SetRequest()
    {
        RQOrderExchange rq = new RQOrderExchange(input.text);
        HttpManager.GetInstance().SendPost(rq, new RPOrderExchange(ExchangeCallBack), true);
    }

    void ExchangeCallBack(bool issuc, params object[] objs)
    {
        // The dialog is closed whatever issuc is. Destroy takes effect at the end of the frame, so
        // transform.parent is still valid when the awards are shown below.
        OnClickClose();
        if (objs != null)
        {
            List<AwardData> coinList = objs[0] as List<AwardData>;

            AwardManager.GetInstance().ShowAward(coinList, transform.parent);

            PlayerInfo.instance.Synchronous();
        }
    }

    public void OnClickClose()
    {
        Destroy(this.gameObject);
    }
}
