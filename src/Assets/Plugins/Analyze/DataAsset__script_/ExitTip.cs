/*
 * Exit popup: OK shuts down the native layer and then quits, and cancel closes it.
 */
using UnityEngine;
using UnityEngine.UI ;

public class ExitTip : MonoBehaviour
{
	void Start () {
	}
	public void OnClickOk()
	{
		NativeManager.Instance.Exit();
		Application.Quit();
	}
	public void OnClickCancle()
	{
		Destroy(gameObject);
	}
}
