/*
 * Confirmation popup that keeps the parent and close callback from Init and passes them to the
 * sweepstake pass screen when OK is pressed.
 */
using UnityEngine;

public class GetGoldTip : MonoBehaviour {

	private sweepstake1.CloseGoldUI closeui;
	private Transform parent;
	void Start () {
	
	}

	public void Init(Transform parent, sweepstake1.CloseGoldUI closeui)
	{
		this.closeui = closeui;
		this.parent = parent;
	}
	public void ClickCancel() {
		Destroy (gameObject);
	}

	public void ClickOK()
	{

		MainMap_Change.changeInstance.AddSweepstakePass1(parent, closeui);

		Destroy (gameObject);
	}
}
