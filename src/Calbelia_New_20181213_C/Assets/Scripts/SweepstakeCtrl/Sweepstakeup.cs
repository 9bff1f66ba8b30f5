/*
 * A popup that shows a won amount with an icon and is closed with Escape. Start pushes one exit
 * handler onto KeyManager, and OnDestroy pops the same one using the same test, so the push and
 * pop pair up. Onetransform shows a fixed gold icon, while transform shows the given prop's icon.
 * Both write the number into two text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro;

public class Sweepstakeup : MonoBehaviour {
    public Text jinbishuqian;
    public Text jinbishuqian1;
    public Image icon;
    public sweepstake1 sweeps1;
    public sweepstake sweeps;
    // Use this for initialization
	void Start () {
        // Unity's bool test is false for an unassigned or destroyed reference. sweeps1 takes
        // priority when both are set.
        if (sweeps1)
        {
            KeyManager.GetInstance().PushEscapeDelegate(Sweeps1Exit);
        }
        else if (sweeps)
        {
            KeyManager.GetInstance().PushEscapeDelegate(SweepsExit);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void Onetransform(int beishu,int number)
    {
        this.jinbishuqian.gameObject.SetActive(true);
        this.jinbishuqian1.gameObject.SetActive(true);  
        this.jinbishuqian.text = string.Empty+ number;
        this.jinbishuqian1.text = string.Empty + number;
        icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + "Shops_Icon_Gold3");
    }
    /// <summary>
    /// Destroying the object triggers OnDestroy, which pops this handler.
    /// </summary>
    public void Sweeps1Exit(){
        sweeps1.CloseSweepstakeup();
        Destroy(this.gameObject);
    }
    
    public void transform(PropData propdata,int number)
    {
        this.jinbishuqian.gameObject.SetActive(true);
        this.jinbishuqian1.gameObject.SetActive(true);  
        this.jinbishuqian.text = string.Empty + number;
        this.jinbishuqian1.text = string.Empty + number;
        icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + propdata.Item_IconFileName);
    }
    /// <summary>
    /// Clears sweeps.prefab before the popup is destroyed.
    /// </summary>
    public void SweepsExit()
    {
        this.jinbishuqian.gameObject.SetActive(false);
        this.jinbishuqian1.gameObject.SetActive(false);
        sweeps.iamgehuifu();
        sweeps.prefab = null;
        Destroy(this.gameObject);
    }
    /// <summary>
    /// This repeats Start's test, so sweeps1 and sweeps must not change between Start and
    /// destruction or the popped handler will not match the pushed one.
    /// </summary>
    void OnDestroy()
    {
        if (sweeps1)
        {
            KeyManager.GetInstance().PopEscapeDelegate(Sweeps1Exit);
        }
        else if (sweeps)
        {
            KeyManager.GetInstance().PopEscapeDelegate(SweepsExit);
        }
    }
}
