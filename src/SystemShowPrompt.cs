/*
 * Shows a text prompt whose background width follows the text. InitMessage sets the text and
 * restarts a countdown of 2. Update then resizes the background on three frames (counter values 2,
 * 1 and 0) to the text width plus 94; for example, text 200 wide gives a 294-wide background.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemShowPrompt : MonoBehaviour {

    public Text infoText;

    public RectTransform labelBackground;

	// Use this for initialization
	void Start () {

	}
    private int changeBackgroundSize = 2;
	// Update is called once per frame
	void Update () {
        if (changeBackgroundSize >= 0)
        {
            if (labelBackground != null)
            {
                labelBackground.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, infoText.rectTransform.rect.size.x + 94);
            }
            --changeBackgroundSize;
        }
	}

	public void DeleMySelf(){
		Destroy (this.gameObject);
	}


    public void InitMessage(string constant_)
    {
        infoText.text = constant_;
        changeBackgroundSize = 2;
    }
}
