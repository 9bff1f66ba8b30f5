/*
 * Shows the package icon only while the server's package check reports status 1; it starts hidden
 * and subscribes before it asks for the check.
 */
using UnityEngine;
using WelroTro.HttpCommand;

public class PackageIcon : MonoBehaviour {
	private ReadTag readTag;
	private void Awake() {
		readTag=GetComponentInChildren<ReadTag>();
	}
	void Start () {
		gameObject.SetActive (false);
		// Subscribing before sending the request means a reply is not missed.
		LinesGameHttpByPhp.GetInstance().PackageCheckCallBack += IsActivation;
		LinesGameHttpByPhp.GetInstance ().CheckServelMessage(null);
	}  

	private void OnDestroy(){
		LinesGameHttpByPhp.GetInstance().PackageCheckCallBack -= IsActivation;
	}
	public void IsActivation (int status)
	{
		if (status == 1)
        {
            gameObject.SetActive (true);
		}else{
			gameObject.SetActive (false);
		}
	}
}
