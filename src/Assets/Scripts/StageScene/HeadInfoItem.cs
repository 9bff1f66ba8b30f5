/*
 * One row of the friend popup: it shows the friend's name, star count and list position, and loads
 * the avatar from its URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeadInfoItem : MonoBehaviour {

    public Image Icon;
    public Text Name;
    public Text Num;
    public Text Index;
    public Sprite HeadIcon;


	// Use this for initialization
	void Start () 
    {

	}


    public void Init(FriendData data, int index)
    {
        Name.text = data.Item_Name;
        Num.text = data.Star.ToString();
        // The position is shown with a trailing dot, for example "3.".
        Index.text = index.ToString() + ".";
        StartCoroutine(LoadImg(data.Item_IconFileName));
    }

    IEnumerator LoadImg(string url)
    {
        Debuger.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + url);
        WWW w = new WWW(url);
        yield return w;

        if (w.error == null)
        {
            Texture2D texture2D = w.texture;

            // A download error, a missing texture or a width under 180 px gives the default
            // HeadIcon. Downloaded sprites use a bottom-left pivot.
            if (texture2D == null || texture2D.width < 180)
            {
                Icon.sprite = HeadIcon;
            }
            else
            {
                Sprite tempSp = Sprite.Create(texture2D, new Rect(0, 0, texture2D.width, texture2D.height), new Vector2(0, 0));
                Icon.sprite = tempSp;
            }
        }
        else
        {
            Icon.sprite = HeadIcon;
        }

        yield return null;
    }
}
