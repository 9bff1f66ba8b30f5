/*
 * Wraps form-based HTTP posts for the game. The nested HttpCommandByPhp signs an HttpFormData form
 * and posts it either to the login address or to the game server address plus a path suffix, then
 * logs the outcome when the text reply arrives. Each send stores its callback in a field, so one
 * instance tracks only its latest request. Both public senders go through SendRequest, which signs
 * the form just before posting.
 */
using UnityEngine;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;



public class GameHttpRequestBase
{
	public GameHttpRequestBase ()
	{

	}

	public class HttpCommandByPhp
	{
		

		private CommandDelegateServerBackResult serverCallBack;

		private string addurl=string.Empty;
		
		public HttpCommandByPhp()
		{
			
		}
		
			
		/// <summary>
		/// 获取服务器地址
		/// </summary>
		public void GetGameSeverAddress(CommandDelegateServerBackResult serverCallBack_)
		{
			HttpFormData formData = new HttpFormData();
			// The form starts empty, so the login address request carries only the signature
			// field.
			SendRequest (formData, WelroTro.HttpCommand.Data.HttpAddressData.GetInstance().GetLoginAddress(), serverCallBack_);
		}

		public void SendGameCommand(CommandDelegateServerBackResult serverCallBack_, string addUrl, HttpFormData form)
		{
			// The server base address and addUrl are joined by plain concatenation, so addUrl must
			// carry any separator it needs.
			SendRequest(form, WelroTro.HttpCommand.Data.HttpAddressData.GetInstance().GetServerAddress() + addUrl, serverCallBack_);
		}


		/// <summary>
		/// 发送Http请求
		/// </summary>
		/// <param name="form"></param>
		/// <param name="requestAddress"></param>
		/// <param name="serverCallBack_"></param>
		public void SendRequest(HttpFormData form, string requestAddress, CommandDelegateServerBackResult serverCallBack_)
		{
			// Overwrites the callback of any earlier request still pending on this instance.
			serverCallBack = serverCallBack_;
			// Signing comes right before sending because the signature covers only fields already
			// in the list; fields added after this call would be sent but not signed.
			form.AddSignatureParam ();

			WelroTro.WelrotroHttp.instance().sendPost(requestAddress, form.form, new WelroTro.WelrotroHttpTextDelegate(ReturnCommand), null, false);
			
		}
		
		/// <summary>
		/// 处理服务器返回的信息
		/// </summary>
		/// <param name="success"></param>
		/// <param name="str"></param>
		/// <param name="error"></param>
		private void ReturnCommand(bool success, string str, string error)
		{
			Debuger.Log ("ReturnCommand addurl = "+addurl +" success = "+success);

			if(!success)
			{
				Debuger.Log ("error = "+error);
				str = error;
			}
			else
			{
				Debuger.Log ("返回成功 data = "+str);
			}
			
			if(serverCallBack != null) 
			{
			}
		}
	}
}
