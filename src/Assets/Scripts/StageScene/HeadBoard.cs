/*
 * A friend's avatar shown above a level on the map. Init records the friend's suid, which
 * HeadInfoManager compares to decide whether to reload it, then downloads the image from the URL
 * into the HeadBoardIcon child's SpriteRenderer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HeadBoard : MonoBehaviour {

    [HideInInspector]
    public string suid;
    public Sprite HeadIcon;

	// Use this for initialization
	void Start () 
    {

	}
	
    public void Init(string suid, string url)
    {
        // The suid is stored before the download starts, so comparisons see the new friend at
        // once.
        this.suid = suid;
        StartCoroutine(SetHead(url));
    }

    IEnumerator SetHead(string url)
    {
        WWW w = new WWW(url);
        yield return w;

        if (w.error == null)
        {
            Texture2D www = w.texture;
            Debuger.Log("*******************" + www.width + "  " + www.height);
            // Images narrower than 180 px get the default HeadIcon. Download errors are only
            // logged and leave the current sprite in place. Downloaded sprites use a centred
            // pivot.
            if (www == null || www.width < 180)
            {
                transform.Find("HeadBoardIcon").GetComponentInChildren<SpriteRenderer>().sprite = HeadIcon;
            }
            else
            {
                Sprite tempSp = Sprite.Create(www, new Rect(0, 0, www.width, www.height), new Vector2(0.5f, 0.5f));
                transform.Find("HeadBoardIcon").GetComponentInChildren<SpriteRenderer>().sprite = tempSp;
            }
        }
        else
        {
            Debuger.LogError("www.error=" + w.error);
        }

        yield return null;
    }
}
