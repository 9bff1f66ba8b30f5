/*
 * Takes two phone-number entries from text fields, checks that each is 11 characters long, and
 * posts them with the player and activity IDs to an activity sign-up endpoint. Submit copies the
 * inputs into the string fields and starts the request. RechargeNumberyByPHPCallBack parses the
 * JSON reply's status. On 1 it calls Succeed, which destroys this panel, sets typle on the owning
 * ActivityRechargeSmallPanel to 2 and refreshes that panel. The loading indicator shown in Submit
 * closes at the end of the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro.Data;
using LitJson;

public class ActivityRechargeSmallPanelPrefabs : MonoBehaviour {
	public Text Photo1;
	public Text Photo2;
	public Text Tips;

	[HideInInspector]
	public string Phototext1;
	
	public string Phototext2;
	[HideInInspector]
	public ActivityRechargeSmallPanel activel;
	// Use this for initialization
	void Start () {
	       NetLoading.GetInstance ().EndLoading ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Submit (){
		
		Phototext1 =Photo1.text;
		Phototext2 =Photo2.text;
		
		// Only the length is checked, so any 11 characters pass. Both fields must have 11
		// characters; otherwise a red hint is shown and no request is sent.
		if (Phototext1.Length==11&&Phototext2.Length==11){
			
			{
				RechargeNumberByPHP(SignCallBack, activel.data.Activity_ID);

				NetLoading.GetInstance().ShowLoading();
			}
				}else {
			Tips.text="<color=#f12103>"+"请输入11位数字"+"</color>";
		}

	}
	public void RechargeNumberByPHP(CommandDelegateGameCallBack gameEventCallBack,int activityID)
	{
		HttpFormData formData = new HttpFormData();
		formData.AddField("playerID", PlayerInfo.instance.playerData.playerID);
		formData.AddField("activityID", activityID); 	
		// These fields hold the values that Submit copied from the inputs, so they must be set
		// before this method runs.
		formData.AddField("mobile", Phototext1);
		formData.AddField("verifyMobile", Phototext2);
		HttpCommandByPhp httpCommand = new HttpCommandByPhp();
		httpCommand.HttpCommandByPHP(RechargeNumberyByPHPCallBack, gameEventCallBack, "PlayerActivityUserAction/addActivityUser/", formData);
	}	

	void SignCallBack(bool isSuc) {
	}
	
	public void RechargeNumberyByPHPCallBack(bool	isSuccess,string	result,CommandDelegateGameCallBack	gameEventCallBack)
	{
		if(isSuccess)
		{	
			//返回的结果
			Debuger.Log("UseShopByPHPCallBack ==="+result);
			JsonData hintData = LitJson.JsonMapper.ToObject(result);
			
			// The cast needs status to be a JSON integer. Any value other than 1 counts as a
			// rejected entry and empties both inputs.
			int type = (int)hintData["status"];
			if( type==1)
			{	//成功
				Succeed();
			}
			else
			{	//失败
				
				SystemPopUpBox.GetInstance ().ShowPromptInfoBg ("输入错误，请输入正确的手机号码", "PlayerInfoUICanvas");
				 Photo1.text =null;
					
				Photo2.text =null;

			}
			
		}
		else
		{
		}
		
		NetLoading.GetInstance().EndLoading();
	}
/// <summary>
/// 活动报名成功的结果
/// </summary>
	public void Succeed(){

		// Destroy takes effect at the end of the frame, so activel is still updated after this
		// call.
		DestiryThis ();
		activel.typle =2;
		activel.UIChange();
		SystemPopUpBox.GetInstance().ShowPromptInfoBg("您已经成功提交,请静候佳音", "PlayerInfoUICanvas");
		
	}
/// <summary>
/// 报名结束.移除这个UI预支置。
/// </summary>
	public void DestiryThis(){

		Destroy (this.gameObject);
		AssetResources.instance.RemoveUseAsseteName("activity/ActivityRechargeSmallPanelPrefabs");
	
	}

}
