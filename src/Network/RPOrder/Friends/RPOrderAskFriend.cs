/*
 * Handles the reply to an invitation query. On status 1 it parses four counts sent as text and
 * stores them on ShareAwardManager.Instance, with receiveLimit going into receiveMax. Other
 * statuses show the server message and a transport error the network prompt; the callback then
 * gets the flag and null.
 */
using UnityEngine;
using LitJson;
using WelroTro;

public class RPOrderAskFriend : RPOrderBase
{
	public RPOrderAskFriend()
	{

	}

	public RPOrderAskFriend(WelrotroGameLayerDelegate gameCallBack)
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
				//数据集合
				JsonData dataSets = jd["data"];
				// All four are parsed before any is stored, so a value that is not numeric text,
				// such as a JSON number, throws and leaves the manager unchanged; "3" becomes 3.
				int beInviteNum = int.Parse((string)dataSets["beInviteNum"]);
				int receiveSum = int.Parse((string)dataSets["receiveSum"]);
				int receiveNum = int.Parse((string)dataSets["receiveNum"]);
				int receiveLimit = int.Parse((string)dataSets["receiveLimit"]);

				ShareAwardManager.Instance.beInviteNum = beInviteNum;
				ShareAwardManager.Instance.receiveSum = receiveSum;
				ShareAwardManager.Instance.receiveNum = receiveNum;
				ShareAwardManager.Instance.receiveMax = receiveLimit;
			}
            
			else//失败
			{
				rs = false;
				string message = (string)jd["info"]["message"];
				SystemPopUpBox.GetInstance().ShowPromptInfoBg(message, "PlayerInfoUICanvas");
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
