/*
 * Handles the add-friend reply: status 1 counts as success without reading data, and another
 * status shows the server's message. An error or null result shows the network prompt, then the
 * callback gets the flag and null.
 */
using UnityEngine;
using LitJson;
using WelroTro;

public class RPOrderAddFriend : RPOrderBase
{
	public RPOrderAddFriend()
	{

	}

	public RPOrderAddFriend(WelrotroGameLayerDelegate gameCallBack)
	{
		this.gameCallBack = gameCallBack;
	}

	public override void ParseJson()
	{
		bool rs = true;
		if (error == null && result != null)
		{
			JsonData jd = JsonMapper.ToObject(result);

			//状态
			int status = (int)jd["status"];
			if (status == 1)//成功
			{


			}
            
			else//失败
			{
				string message = (string)jd["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
				rs = false;
			}
		}

		else
		{
			rs = false;
			SystemPopUpBox.GetInstance().ShowPromptInfoBg("请检查您的网络", "PlayerInfoUICanvas");
		}

		//CallBack gameCallBack添加
		if (gameCallBack != null)
			gameCallBack(rs, null);
	}
}
