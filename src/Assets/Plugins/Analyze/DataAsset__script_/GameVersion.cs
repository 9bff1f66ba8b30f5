/*
 * Update prompt that offers a download link. Init stores the link and a type, and the type picks
 * the buttons: type 2, the default, shows the exit button and any other value shows the ignore
 * button. OK opens the link, swaps the info panel for the download panel and quits after three
 * seconds.
 */
using UnityEngine;
using System.Collections;
using WelroTro ;

public class GameVersion : MonoBehaviour
{
	private string apkUrl;
	private int type = 2;

	public GameObject info ;
	public GameObject down ;
	public GameObject btnExit;
	public GameObject btnIgnor;
	void Start ()
	{
		WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
		info.SetActive(true);
		down.SetActive(false);
	}
	
	void Update ()
	{

	}

	public void Init(string url,int type = 2)
	{
		apkUrl = url;
		this.type = type;
		SetButtonState();
	}
	public void SetButtonState()
	{
		if(type == 2)
		{
			btnExit.SetActive(true);
			btnIgnor.SetActive(false);
		}
		else
		{
			btnExit.SetActive(false);
			btnIgnor.SetActive(true);
		}
	}
	public void OnClickOK()
	{
		Debuger.Log("=================="+apkUrl);
		// A visible download panel means the update has already started, so further clicks do
		// nothing.
		if (down.activeSelf)
		{
			return;
		}
		Application.OpenURL(apkUrl);
		info.SetActive(false);
		down.SetActive(true);
		StartCoroutine(Quit());
	}
	public void OnClickIgnore()
	{
		
		// Ignoring lets login continue by calling Synchronous on the StartButton's LoginBtnJudge,
		// if that object and component exist.
		GameObject startBtn = GameObject.Find("StartButton");
		
		if (startBtn!=null)
		{
			LoginBtnJudge loginBtn = startBtn.GetComponent<LoginBtnJudge>();
			if (loginBtn!=null)
			{
				loginBtn.Synchronous(true);
			}
		}
		Destroy(gameObject);
	}
	
	IEnumerator Quit()
	{
		yield return new WaitForSeconds(3);
		Application.Quit();
	}
	public void OnClickClose()
	{
		Application.Quit();
	}
}
