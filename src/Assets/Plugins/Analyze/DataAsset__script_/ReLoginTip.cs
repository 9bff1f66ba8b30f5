/*
 * Relogin prompt: OK starts a player data sync, then logs out at once without waiting for the
 * empty callback.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class ReLoginTip : MonoBehaviour
{

	void Start () {
	
	}
	public void OnClickOk()
	{


		PlayerInfo.instance.Synchronous(SynchronousCallBack,false);
      
  
		PlayerInfo.instance.LogOutGame();
	}
	void SynchronousCallBack(bool issuc)
	{
	}
	public void OnClickClose()
	{
		Destroy(gameObject);
	}
}
