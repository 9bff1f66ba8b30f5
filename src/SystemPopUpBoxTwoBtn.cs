/*
 * Two-button dialog filled by SystemPopUpBox.ShowTwoBtn, which sets the labels through
 * ReloadShowPrompt and then assigns one callback per button. Each click handler runs its callback
 * if one is set and then destroys the dialog, so the dialog closes after the first click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemPopUpBoxTwoBtn : MonoBehaviour {
    public delegate void ClickBtnInvoke();

	public Text promptInfo;

	public Text leftInfo;

	public Text rightInfo;

    public ClickBtnInvoke leftInvoke;
    public ClickBtnInvoke rightInvoke;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    public void ReloadShowPrompt(string promInfo_, string leftProm_, string rightProm_)
    {
        leftInfo.text = leftProm_;
        rightInfo.text = rightProm_;
        promptInfo.text = promInfo_;
    }

	public void ClickLeftBtn(){
        if (leftInvoke != null)
        {
            leftInvoke();
        }

        Destroy(gameObject);
	}

	public void ClickRightBtn(){
        if (rightInvoke != null)
        {
            rightInvoke();
        }

        Destroy(gameObject);
	}
}
