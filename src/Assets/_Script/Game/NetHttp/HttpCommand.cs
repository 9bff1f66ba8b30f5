/*
 * Sends binary game commands as a posted byte payload and routes each binary reply to the matching
 * LinesGameCallBackHttp handler by command ID. A LoginGame overload sets one of two callbacks and
 * fixes the command ID. SendRequest then picks the target host from that ID and parks the instance
 * in a static list until ReturnCommand runs. ReturnCommand checks the echoed command ID and a
 * state code before dispatching. It then fires any callback not already handed to a handler,
 * clears pending player actions for most commands, and drops the instance from the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro.HttpCommand.Data;


namespace WelroTro.HttpCommand
{
	/// <summary>
	/// HttpCommand
	/// </summary>
	public class HttpCommand {

		/// <summary>
		/// Callback with no arguments. Handlers that take it over set this field to null so it is
		/// not called a second time.
		/// </summary>
		private CommandDelegate calBack;

		/// <summary>
		/// Integer callback, which receives -1 when the request fails at the transport level.
		/// </summary>
		private CommandDelegateInt calBackInt;

		/// <summary>
		/// Stays -1 until a LoginGame overload sets it. It selects the host and is compared with
		/// the ID echoed in the reply.
		/// </summary>
		private int commandId=-1;

		public HttpCommand()
		{
		}

		/// <summary>
		/// Holds every in-flight command so the instance stays referenced until its reply is
		/// handled. Each return path of ReturnCommand removes it.
		/// </summary>
		private static ArrayList httpList=new ArrayList();

		public void LoginGame(CommandDelegate calBack_,WelrotroByte byteData,int commandId_)
		{
			calBack=calBack_;
			commandId=commandId_;
			WWWForm formData=new WWWForm();
			// The whole byte payload is sent as a single binary field named post.
			formData.AddBinaryData("post",byteData.GetBytes());
			SendRequest(formData,byteData);
		}

		public void LoginGame(CommandDelegateInt calBack_,WelrotroByte byteData,int commandId_)
		{
			calBackInt=calBack_;
			commandId=commandId_;
			WWWForm formData=new WWWForm();
			formData.AddBinaryData("post",byteData.GetBytes());
			SendRequest(formData,byteData);
		}

		/// <summary>
		/// Command 100004 and the range 100005 to 100008 go to their own fixed hosts. Every other
		/// ID goes to the configured server address with the ID as a query parameter; for example,
		/// ID 120006 is posted to that address followed by "?commandID=120006".
		/// </summary>
		private void SendRequest(WWWForm formData,WelrotroByte welrotroByteData)
		{
            //发送任务数据
			if(commandId==100004)
			{
				WelrotroHttp.instance().sendPost("http://" + "203.0.113.10:10101" + "/?commandID=" + commandId, formData, null, new WelrotroHttpBytesDelegate(ReturnCommand), false);
				httpList.Add(this);
				return;
			}

			//GM工具，聊天
			if(commandId>=100005&&commandId<=100008)
			{
                WelrotroHttp.instance().sendPost("http://" + "203.0.113.11:20100" + "/?commandID=" + commandId, formData, null, new WelrotroHttpBytesDelegate(ReturnCommand), false);
				httpList.Add(this);
				return;
			}

			//目前的游戏请求地址
			WelrotroHttp.instance().sendPost(HttpAddressData.GetInstance().GetServerAddress()+"?commandID="+commandId,formData,null,new WelrotroHttpBytesDelegate(ReturnCommand),false);
			httpList.Add(this);
		}

		private void ReturnCommand(bool success,byte[] bytes,string error)
		{
			if(!success)
			{
				if(calBack!=null)
				{
					// On transport failure, each callback that is set gets called, calBackInt with
					// -1, before the network failure prompt is shown.
					calBack();
				}
				if(calBackInt!=null)
				{
					calBackInt(-1);
				}
				httpList.Remove(this);
				SystemPopUpBox.GetInstance().ShowPromptInfo("网络连接失败", "PlayerInfoUICanvas");
				return;
			}
			WelrotroByte welrotroByte=new WelrotroByte(bytes);
			// The reply starts with the command ID. A reply for a different command is dropped
			// without calling any callback.
			int commandIdByte=welrotroByte.ReadInt();
			if(commandId != commandIdByte)
			{
				httpList.Remove(this);
				return ;
			}

			//判断是否有错
			int stateCode = welrotroByte.ReadInt();
			// Only state codes that CheckStateCode recognises stop the dispatch, and no callback
			// runs in that case. Zero and unlisted codes, such as 2000, fall through to the
			// handlers.
			if(stateCode != 0&&CheckStateCode(stateCode))
			{
				httpList.Remove(this);
				return;
			}

			if(commandIdByte==100001)
			{
				// Handlers receive the whole reply array, including the command ID and state code
				// already read here.
				LinesGameCallBackHttp.GetInstance().LoginGameNoTPCallBack(bytes);
			}

			if(commandIdByte==100002)
			{
				LinesGameCallBackHttp.GetInstance().LoginGameTPCallBack(bytes);
			}

			if(commandIdByte==100003)
			{
				LinesGameCallBackHttp.GetInstance().AccountBindTPCallBack(bytes);
		
			}

            //获取服务器地址
            if(commandIdByte==100004)
			{
				LinesGameCallBackHttp.GetInstance().GetServerAddressCallBack(bytes);
			}

			if(commandIdByte==100005 ||commandIdByte==100006)
			{
				// The callback is handed to the handler and cleared, so the generic call near the
				// end does not run it too.
				LinesGameCallBackHttp.GetInstance().GetServerAndBulletinCallBack(bytes,calBack);
				calBack = null;
			}

			if(commandIdByte==100007)
			{
				LinesGameCallBackHttp.GetInstance().GetServerEmails(bytes,calBack);
				calBack = null;

			}

			//玩家数据更新
			if(commandIdByte==120001||commandIdByte==120002||commandIdByte==120003)
			{
				LinesGameCallBackHttp.GetInstance().PlayerUpdataCallBack(bytes);
			}

			if(commandIdByte==120005)
			{
				LinesGameCallBackHttp.GetInstance().VerificationBillingCallBack(bytes);
			}

			if(commandIdByte==120006)
			{
				LinesGameCallBackHttp.GetInstance().BuyMaxEnergyCallBack(bytes);
			}
			
			if(commandIdByte==120007)
			{
				LinesGameCallBackHttp.GetInstance().ReduceEnergyCallBack(bytes);
			}

			if(commandIdByte==120008)
			{
				// Here the integer callback is handed over and cleared. Otherwise calBackInt is
				// only called on failure.
				LinesGameCallBackHttp.GetInstance().TimeCountDownCallBack(bytes,calBackInt);
                calBackInt=null;
			}


			//好友系统
			if(commandIdByte==130001)
			{
				LinesGameCallBackHttp.GetInstance().AskForGiftCallBack(bytes);
			}

			if(commandIdByte==130002)
			{
				LinesGameCallBackHttp.GetInstance().AskForGiftProcessModeCallBack(bytes);
			}

			if(commandIdByte==130003)
			{
				LinesGameCallBackHttp.GetInstance().HelpForFriendCallBack(bytes);
			}

			if(commandIdByte==130004)
			{
				LinesGameCallBackHttp.GetInstance().InspectionHelpCodeStateCallBack(bytes);
			}

			if(commandIdByte==130005)
			{
				LinesGameCallBackHttp.GetInstance().HelpResultCallBack(bytes);
			}

			if(commandIdByte==130006)
			{
				LinesGameCallBackHttp.GetInstance().RequestMessageCallBack(bytes);
			}

			if(commandIdByte==130007)
			{
				LinesGameCallBackHttp.GetInstance().GetFriendListCallBack(bytes);
			}

			if(commandIdByte==130008)
			{
				LinesGameCallBackHttp.GetInstance().ReceiveGiftCallBack(bytes);
			}

			if(commandIdByte==130009)
			{
				LinesGameCallBackHttp.GetInstance().ReloadMessageStateCallBack(bytes);
			}

			if(commandIdByte==130011)
			{
				LinesGameCallBackHttp.GetInstance().GetInviteFriendCallBack(bytes);
			}

			if(commandIdByte==130012)
			{
				LinesGameCallBackHttp.GetInstance().InviteFriendSucessCallBack(bytes);
			}

			if(commandIdByte==130013)
			{
				LinesGameCallBackHttp.GetInstance().GetAddFriendCallBack(bytes,calBack);
				calBack = null;
			}

			if(commandIdByte==130014)
			{
				LinesGameCallBackHttp.GetInstance().AddFriendProcessingCallBack(bytes);
			}

			//自己花园获取
			if(commandIdByte==110001)
			{
				LinesGameCallBackHttp.GetInstance().GetPlayerGardenDataCallBack(bytes,false);
			}

			//花园获取 好友
			if(commandIdByte==110002)
			{
				LinesGameCallBackHttp.GetInstance().GetFriendGardenDataCallBack(bytes,false);
			}

			//刷新花园植物状态

			if(commandIdByte==110003)
			{
				LinesGameCallBackHttp.GetInstance().GetSelfRefreshGardenDataCallBack(bytes,true);
			}

			//授粉
			if(commandIdByte==110004)
			{
				LinesGameCallBackHttp.GetInstance().GetSelfRefreshGardenDataCallBack(bytes,true);
			}

			if(commandIdByte==110005)
			{
				LinesGameCallBackHttp.GetInstance().GetFriendRefreshGardenDataCallBack(bytes,true);
			}

			if(commandIdByte==110006)
			{
				LinesGameCallBackHttp.GetInstance().GetFriendGardenListDataCallBack(bytes);
			}
			
			if(commandIdByte==110007)
			{
				LinesGameCallBackHttp.GetInstance().GetSelfRefreshGardenDataCallBack(bytes,false);
			}
			
			if(commandIdByte==110008)
			{
				LinesGameCallBackHttp.GetInstance().GetSelfRefreshGardenDataCallBack(bytes,false);
			}

			if(commandIdByte==140001)
			{
				LinesGameCallBackHttp.GetInstance().GetLimitedTimeReward(bytes,calBack);
				calBack=null;
			}

			if(commandIdByte==140002)
			{
				
			}

			// Runs only when no handler above took over calBack.
			if(calBack!=null)
			{
				calBack();
			}

			// Pending player actions are kept for commands 100001 and 100002 and cleared after
			// every other reply that reaches this point.
			if(commandIdByte!=100001&&commandIdByte!=100002)
			{
				PlayerGameActionInfo.GetInstance().DeleteAllAction();
			}

			httpList.Remove(this);
		}

		/// <summary>
		/// Check the state code 检查错误状态码.
		/// </summary>
		/// <param name="stateCode">State code.</param>
		public bool CheckStateCode(int stateCode)
		{
			// Returns true for codes 1000 to 1008 and shows a one-button message for each, except
			// 1004, which is absorbed silently. Any other code returns false so the caller carries
			// on.
			switch(stateCode)
			{
				case 1000:
				SystemPopUpBox.GetInstance().ShowOneBtn("指令不存在");
				return true;

				case 1001:
				SystemPopUpBox.GetInstance().ShowOneBtn("作弊数据");
				return true;

				case 1002:
				SystemPopUpBox.GetInstance().ShowOneBtn("玩家ID不正确");
				return true;

				case 1003:
				SystemPopUpBox.GetInstance().ShowOneBtn("信息无效");
				return true;

				case 1004:
				return true;

				case 1005:
				SystemPopUpBox.GetInstance().ShowOneBtn("无可用次数");
				return true;

				case 1006:
				SystemPopUpBox.GetInstance().ShowOneBtn("钻石不足");
				return true;

				case 1007:
				SystemPopUpBox.GetInstance().ShowOneBtn("细菌不足");
				return true;

				case 1008:
				SystemPopUpBox.GetInstance().ShowOneBtn("病毒不足");
				return true;

				default:
				return false;
			}

		}
	}
}
