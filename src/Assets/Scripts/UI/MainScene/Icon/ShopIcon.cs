/*
 * Shows the shop red dot when the server's shop check reports status 1, and hides it for any other
 * status.
 */
using UnityEngine;
using WelroTro.HttpCommand;

public class ShopIcon : MonoBehaviour {
	private ReadTag readTag;

	private void Awake() {
		readTag=GetComponentInChildren<ReadTag>();
	}
	void Start () {
		// Only subscribes; the shop check itself is sent elsewhere.
		LinesGameHttpByPhp.GetInstance().ShopCheckCallBack += IsActivation;
	}  
	private void OnDestroy(){
		LinesGameHttpByPhp.GetInstance().ShopCheckCallBack -= IsActivation;
	}
	public void IsActivation (int status)
	{
		if (status == 1)
        {
			readTag.gameObject.SetActive (true);
		}else{
			readTag.gameObject.SetActive (false);
		}
	}
}
