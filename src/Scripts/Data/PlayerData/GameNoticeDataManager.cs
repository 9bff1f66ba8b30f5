using System.Collections.Generic;

using LitJson;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class GameNoticeDataManager
{
	/// <summary>
	/// The game notice data.
	/// </summary>
	private CoverNoticeData _noticeData;
	public IList<string> noticeContents;
	
	public GameNoticeDataManager()
	{
	}
	
	/// <summary>
	/// The _instance.
	/// </summary>
	private static GameNoticeDataManager _instance = new GameNoticeDataManager();
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static GameNoticeDataManager GetInstance()
	{
		return _instance;
	}
	
	/// <summary>
	/// Gets or sets the notice data.
	/// </summary>
	/// <value>The notice data.</value>
	public CoverNoticeData noticeData
	{
		get
		{
			return _noticeData;
		}
		set
		{
			_noticeData = value;
		}
	}
	
	/// <summary>
	/// Gets the game notice.
	/// When the page is loaded, get a list of notices to provide the initial date of notification
	/// </summary>
	/// <param name="gameEventCallBack">Game event call back.</param>
	public void GetGameNotice(CommandDelegateGameCallBack gameEventCallBack)
	{
		HttpFormData formData = new HttpFormData();
		// -1 means no channel, and a fixed default ID is sent instead.
		formData.AddField("channelID", (PlayerInfo.instance.playerData.channelID != -1 ? PlayerInfo.instance.playerData.channelID : 10961003));
		formData.AddField("version", "1.1.3");
		HttpCommandByPhp httpCommand = new HttpCommandByPhp();
		httpCommand.HttpCommandByPHP(GetGameNoticeCallBack, gameEventCallBack, "PlayerAction/getNoticeList/", formData);
	}
	
	/// <summary>
	/// Gets the game notice call back.
	/// </summary>
	/// <param name="isSuccess">If set to <c>true</c> is success.</param>
	/// <param name="result">Result.</param>
	/// <param name="gameEventCallBack">Game event call back.</param>
	public void GetGameNoticeCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
	{
		// Status 1 replaces noticeContents with each entry's "content", in order. Any other status
		// shows info.message if present and reports failure. Malformed JSON throws before the
		// callback runs.
		if (isSuccess) {
			JsonData json = LitJson.JsonMapper.ToObject(result);
			Debuger.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@" + result);
			int status = (int)json["status"];
			if (status == 1) {
				// The list is replaced, not appended to. On failure the previous list stays.
				noticeContents = new List<string>();
				JsonData data = json["data"];
				for (int i = 0; i < data.Count; i++) {
					noticeContents.Add((string)data[i]["content"]);
				}
			} else {
				// A missing or non-string message is ignored, so the callback still fires.
				try{
					string error = (string)json["info"]["message"];
					//Error message display.
					SystemPopUpBox.GetInstance().ShowPromptInfoBg(error, "PlayerInfoUICanvas");
				}catch{
					Debuger.Log("GetGameNoticeCallBack ShowPromptInfoBg fail");
				}
				isSuccess = false;
			}
		}
		
		// The callback is optional.
		if (gameEventCallBack != null) {
			gameEventCallBack(isSuccess);
		}
	}
}
