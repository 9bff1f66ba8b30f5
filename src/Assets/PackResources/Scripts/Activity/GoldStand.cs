/*
 * Shows a popup for a gold gain and manages its own lifetime. SetData fills the texts and starts
 * an iTween scale-up. Its completion calls PlayMoveAni, whose move completion calls PlayOver,
 * which destroys the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GoldStand : MonoBehaviour {
    public Text multipleTxt;
    public Text numTex;
    public Text numTex2;
    public void SetData(int multiple,int num)
    {
        multipleTxt.text = multiple.ToString();
        numTex.text = "+" + num.ToString();
        numTex2.text = "+" + num.ToString();
        this.gameObject.SetActive(true);
        PlayScaleAni();
    }

    /// <summary>
    /// 播放缩放动画
    /// </summary>
    public void PlayScaleAni()
    {
        // Starts at a tenth of full size and grows to 1 over 0.25 s.
        this.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Hashtable table = new Hashtable();
        table.Add("easeType", iTween.EaseType.easeOutBack);
        table.Add("scale", Vector3.one);
        table.Add("time", 0.25f);
        // iTween looks up the oncomplete methods by string, so renaming PlayMoveAni or PlayOver
        // breaks the chain.
        table.Add("oncomplete", "PlayMoveAni");
        iTween.ScaleTo(this.gameObject, table);
    }

    /// <summary>
    /// 物体移动消失
    /// </summary>
    public void PlayMoveAni()
    {
        Hashtable table = new Hashtable();
        table.Add("easeType", iTween.EaseType.easeOutCirc);
        table.Add("delay", 0.5f);
        table.Add("time", 1f);
        // After a 0.5 s delay, the object rises 3 units over 1 s. A 2 s fade to transparent runs
        // alongside it without a delay.
        table.Add("y", 3f);
        table.Add("oncomplete", "PlayOver");
        iTween.MoveAdd(this.gameObject, table);

        Hashtable fadeTable = new Hashtable();
        fadeTable.Add("easeType", iTween.EaseType.easeInOutExpo);
        fadeTable.Add("alpha", 0);
        fadeTable.Add("time", 2f);
        iTween.FadeTo(this.gameObject, fadeTable);
    }

    /// <summary>
    /// 完成移动
    /// </summary>
    public void PlayOver()
    {
        GameObject.Destroy(this.gameObject);
    }
}
