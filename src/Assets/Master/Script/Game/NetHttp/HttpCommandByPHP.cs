/*
 * Sends signed form posts to PHP endpoints and hands the text reply to caller callbacks. Both
 * senders store the reply callback, the game-event callback and the URL in fields. They fill in
 * version, platform and channel, plus player ID for game commands, from fixed values and
 * PlayerInfo, then sign the form and post it with ReturnCommand as the text handler. ReturnCommand
 * passes success, the body and the game-event callback to the reply callback, then fires the
 * optional state callback once with the error text. Because the callbacks live in fields, each
 * instance should carry one request at a time.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand
{
	/// <summary>
	/// HttpCommand
	/// </summary>
	public class HttpCommandByPhp
	{

		private CommandDelegateServerBackResult serverCallBack;
		private CommandDelegateSeverStateCallBack serverStateCallBack;

		private CommandDelegateGameCallBack gameEventcallBack;
		
		private string addurl=string.Empty;
		
		public HttpCommandByPhp()
		{
			
		}
		
		/// <summary>
		/// Posts the version check to the login address. Unlike HttpCommandByPHP it does not add
		/// playerID, and it passes true as the last sendPost flag.
		/// </summary>
		public void GetGameSeverDressByPHP(CommandDelegateServerBackResult serverCallBack_,CommandDelegateGameCallBack gameEventCallBack_)
		{
			serverCallBack = serverCallBack_;
			gameEventcallBack = gameEventCallBack_;
			addurl=Data.HttpAddressData.GetInstance().GetLoginAddress();

			HttpFormData formData=new HttpFormData();
			formData.AddField("version","1.1.3");
			formData.AddField ("platform","Android");
            formData.AddField("channelID", PlayerInfo.instance.playerData.channelID.ToString());
			formData.AddSignatureParam ();


			WelrotroHttp.instance().sendPost(addurl,formData.form,new WelrotroHttpTextDelegate(ReturnCommand),null,true);

		}
		
		
		
		/// <summary>
		/// Caller-supplied fields take priority: each default is added only if HasParamKey finds no
		/// signed field of that name. When defaultUrl is given, it replaces the configured server
		/// address as the prefix placed before addUrl.
		/// </summary>
		public void HttpCommandByPHP(CommandDelegateServerBackResult serverCallBack_,CommandDelegateGameCallBack gameEventCallBack_,string addUrl,HttpFormData form,string defaultUrl = null, CommandDelegateSeverStateCallBack state=null)
		{
			serverCallBack = serverCallBack_;
			gameEventcallBack = gameEventCallBack_;
			addurl=addUrl;

			// A null state leaves any earlier state callback in place rather than clearing it.
			if(state != null)
			{
				serverStateCallBack = state;
			}

			if(!form.HasParamKey("version"))
			{
				form.AddField("version","1.1.3");
			}

			if(!form.HasParamKey("platform"))
			{
				form.AddField("platform","Android");
			}
			
			if(!form.HasParamKey("channelID"))
			{
                form.AddField("channelID", PlayerInfo.instance.playerData.channelID.ToString());
				
			}

			if(!form.HasParamKey("playerID"))
			{
				form.AddField("playerID",PlayerInfo.instance.playerData.playerID.ToString());
				
			}
			
			// Signs after the defaults are filled in, so they are part of the signature.
			form.AddSignatureParam ();

			if(defaultUrl == null)
			{
				WelrotroHttp.instance().sendPost(Data.HttpAddressData.GetInstance().GetServerAddress() + addUrl, form.form, new WelrotroHttpTextDelegate(ReturnCommand), null, false);
			}
			else
			{
				WelrotroHttp.instance().sendPost(defaultUrl + addUrl, form.form, new WelrotroHttpTextDelegate(ReturnCommand), null, false);
			}

		}
		
		

		private void ReturnCommand(bool success, string str, string error)
		{
			Debuger.Log ("ReturnCommand addurl = "+addurl +" success = "+success);

			if(!success)
			{
				Debuger.Log ("error = "+error);
			}
			else
			{
				Debuger.Log ("返回成功 data = "+str);
			}
			
			if(serverCallBack != null) 
			{
				// The reply callback receives the game-event callback to run, so this class never
				// calls gameEventcallBack itself.
				serverCallBack(success, str,gameEventcallBack);
			}

			if(serverStateCallBack != null)
			{
				serverStateCallBack(error);
				// Cleared after one call, so a state callback fires for at most one reply.
				serverStateCallBack=null;
			}

		}



	}
}
