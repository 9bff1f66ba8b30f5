/*
 * Shows a won item as an icon with "+amount" and animates it with iTween: it grows from 0.1 to
 * full scale, then drifts up while fading, and destroys itself. Each step starts the next through
 * the `oncomplete` method name, so those strings must match the method names here.
 */
using System.Collections;
using WelroTro;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PropStand : MonoBehaviour {
    public Image icon;
    public Text numTxt;
    public Text numTxt2;

    public void SetData(int propID, int propNum) {
        PropData temp = PropDataList.GetInstance().GetPropdata(propID);

        string path = "Texture/PropIcon/" + temp.Item_IconFileName;
        icon.overrideSprite = Resources.Load<Sprite>(path);

        numTxt.text = "+" + propNum.ToString();
        numTxt2.text = numTxt.text;

        gameObject.SetActive(true);

        PlayScaleAni();
    }

    /// <summary>
    /// Grows to full size over 0.25 s with an overshoot ease, then calls `PlayMoveAni`.
    /// </summary>
    public void PlayScaleAni() {
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Hashtable hash = new Hashtable();
        hash.Add("easeType", iTween.EaseType.easeOutBack);
        hash.Add("scale", Vector3.one);
        hash.Add("time", 0.25f);
        hash.Add("oncomplete", "PlayMoveAni");
        iTween.ScaleTo(this.gameObject, hash);
    }

    /// <summary>
    /// The move starts after 0.25 s, lasts 0.5 s and destroys the object when it ends, 0.75 s after
    /// this call. The 1 s fade starts at once, so it is still running when the object is removed.
    /// </summary>
    public void PlayMoveAni() {
        Hashtable hash = new Hashtable();
        hash.Add("easeType", iTween.EaseType.easeOutCirc);
        hash.Add("delay", 0.25f);
        hash.Add("time", 0.5f);
        hash.Add("y", 2f);
        hash.Add("oncomplete", "PlayOver");
        iTween.MoveAdd(this.gameObject, hash);

        Hashtable hash1 = new Hashtable();
        hash1.Add("easeType", iTween.EaseType.easeInOutExpo);
        hash1.Add("alpha", 0);
        hash1.Add("time", 1f);

        iTween.FadeTo(this.gameObject, hash1);
    }

    public void PlayOver() {
        Destroy(gameObject);
    }
}
