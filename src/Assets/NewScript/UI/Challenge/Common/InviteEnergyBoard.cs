/*
 * Popup shown when energy cannot be requested from friends. Init picks the message and chooses
 * which of the invite and send buttons is visible. Invite shares a message through the native
 * layer and closes the popup on success. Send only shows a prompt and leaves the popup open.
 */
using UnityEngine;
using WelroTro;
using WelroTro.HttpCommand;
using UnityEngine.UI;

public class InviteEnergyBoard : MonoBehaviour
{
	public Text tip;
	public Button invite;
	public Button send;
	void Start ()
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
	}
	public void Init(int type)
	{
	
		// Type 1 is the no-friends case, and type 2 centres the tip horizontally. Any other value
		// leaves the prefab's text and buttons as they are.
		if (type == 1)
		{
			tip.text ="连一个朋友都没有。。。";
			invite.gameObject.SetActive(true);
			send.gameObject.SetActive(false);
		}
		else if (type == 2)
		{
			tip.text ="已无可索要体力的好友";
			tip.transform.localPosition = new Vector3(0,tip.transform.localPosition.y, tip.transform.localPosition.z);

			invite.gameObject.SetActive(false);
			send.gameObject.SetActive(true);
		}
	}

	public void Cancle()
	{
		Debuger.Log("========Cancle===========");

		Close();
	}
	public void ClickInvite()
	{
		Debuger.Log("========ClickInvite===========");
		NativeManager.Instance.SendWeiBoMessage(AssetResources.instance.shareMessage4,"http://share.example/unity/image/weibo.png",ShareSuc,true);

		TalkDataManager.getInstance().EventWithLevel("ClickEnergyInvite");
    }  
	void ShareSuc()
	{
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("邀请成功","PlayerInfoUICanvas");
		Close();
	}
	public void ClickSend()
	{
		Debuger.Log("========ClickSend===========");
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("已无可索要体力的好友","PlayerInfoUICanvas");
	}

	void Close()
	{
		Destroy(gameObject);
	}
	void OnDestroy()
	{
		// The shared asset entry is released only when no BuyEnergyBoard is open.
		if (BuyEnergyBoard.instance == null)
		{
			AssetResources.instance.RemoveUseAsseteName("common/InviteEnergy");
		}
	}
}
