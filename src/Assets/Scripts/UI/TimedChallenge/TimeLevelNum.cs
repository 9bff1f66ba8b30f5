/*
 * Shows a number string as one image per character, loading each sprite from Resources by the
 * character itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeLevelNum : MonoBehaviour {

    public Image[] imageList;

	// Use this for initialization
	void Start () {
	
	}

    public void Init(string num)
    {
        for (int i = 0; i < num.Length; i++)
        {
            // For example, "12" loads sprites named 1 and 2 into the first two images and sizes
            // them natively.
            string temp = num.Substring(i, 1);
            imageList[i].sprite = Resources.Load("UI/Image/Battlestart/" + temp, typeof(Sprite)) as Sprite;
            imageList[i].SetNativeSize();
        }
    }
}
