/*
 * Runs per-frame housekeeping for player data. Every fps frames it saves playerData and
 * characterList. When more than 60 seconds have built up, or when the app resumes from pause, it
 * asks the server for messages, and also for a server address when not connected.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;

public class GameDataDriver :MonoBehaviour
{
	//初始化帧率
	private int frame=0;
	/// <summary>
	/// Frames between auto-saves. It starts at 0, and updateFPS sets it before the save methods
	/// take frame % fps, so Update must call updateFPS first.
	/// </summary>
	private int fps=0;
	private float curDelayTime = 0;
	public GameDataDriver()
	{
	}

	void OnApplicationPause(bool pauseStatus){
		if(!pauseStatus){
			SendCheckMessage();
		}
	}
	
	void Update(){
		updateFPS();
		playerDataAutoSave();
		playerCharacterAutoSave();
		curDelayTime += Time.deltaTime;
		// Outside battle, SendCheckMessage resets the timer. While GameState is 1 it returns
		// first, so this call repeats every frame until the state changes.
		if (curDelayTime > 60) {
			SendCheckMessage();
		}
		frame++;
	}

	public void SendCheckMessage(){
		if(LinesDefine.GameState == 1 ) //战斗不检测
			return;
		Debuger.Log("NoBattleSceneNoBattleSceneNoBattleSceneNoBattleSceneNoBattleSceneNoBattleSceneNoBattleScene");
		curDelayTime = 0;
		LinesGameHttpByPhp.GetInstance ().CheckServelMessage (GameEvent);
		if (!LinesDefine.IsConnnet) {
			LinesGameHttpByPhp.GetInstance().GetGameSeverDressByPHP(NetConnneted);
		}
	}

	void GameEvent (bool isSuc)
	{
		if (isSuc) {
			OnlineRewardDataList.GetInstance().TimeDownUpdateEvent(OnlineRewardDataList.GetInstance().residualTimeValue_s);
		}
	}

	/// <summary>
	/// Nets the connneted.
	/// </summary>
	/// <param name="isSuc">If set to <c>true</c> is suc.</param>
	void NetConnneted(bool isSuc){
		if (isSuc) {
			Debuger.Log("无网到有网状态");

			GameObject tipPrefab = Resources.Load ("GameDialog/ReLoginTip") as GameObject;
			GameObject tipObj = GameObject.Instantiate (tipPrefab) as GameObject;	
			tipObj.transform.localScale = Vector3.one;
			tipObj.transform.localPosition = Vector3.zero;
			tipObj.transform.localEulerAngles = Vector3.zero;
			
		}
	}

	/// <summary>
	/// 根据场景的帧率来限定建立保存数据的频率・因为保存的时间过长
	/// 在视频上就会有卡的现象
	/// </summary>
	void updateFPS(){
		if(fps<=0)
		{
			fps=60;
		}
		if(frame%fps != 0) return;
		// An unset targetFrameRate is -1, which falls back to 60, giving a save every 60 frames.
		fps=Application.targetFrameRate;
		if(fps<=0)
		{
			fps=60;
		}
	}
	void playerDataAutoSave(){
		if(frame%fps != 0) return;
		PlayerInfo.instance.playerData.saveData(false);
	}
	void playerCharacterAutoSave()
	{
		if(frame%fps != 0) return;
		PlayerInfo.instance.characterList.saveData(false);
	}
	
	void OnApplicationQuit(){
	}
}
