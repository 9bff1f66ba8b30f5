/*
 * Displays one reward slot: an icon from Texture/PropIcon plus a count. Awake hides the slot, so
 * callers must activate it. The Init overloads accept a prop record, a prop id or an icon file
 * name, and Lock swaps the content for the lock image.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour {
	public Image PropImg;
	public Text NumText;

	public Image LockImg;

	public GameObject NumBG;
	public Image ExtrasImg;
	void Awake(){
		gameObject.SetActive(false);
	}
	public void Init(WelroTro.Data.PlayerData.PropData data, int num){
		PropImg.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/"+data.Item_IconFileName,null);
		PropImg.SetNativeSize();
		NumText.text = num.ToString();
	}
    /// <summary>
    /// An unknown id leaves the previous sprite and only updates the count.
    /// </summary>
    public void Init(int itemID, int num)
    {
        WelroTro.Data.PlayerData.PropData data = WelroTro.Data.PlayerData.PropDataList.GetInstance().GetPropdata(itemID);
        if (data != null)
        {
            PropImg.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName, null);
            PropImg.SetNativeSize();
        }
        NumText.text = num.ToString();
    }

	public void Init(string icon, int num){
		PropImg.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/"+icon,null);
		PropImg.SetNativeSize();
		NumText.text = num.ToString();
	}

    /// <summary>
    /// Each part is null-checked, so prefabs that lack some parts can still be locked.
    /// </summary>
    public void Lock()
    {
        if (NumBG != null)
        {
            NumBG.SetActive(false);
        }
        if (LockImg != null)
        {
            LockImg.gameObject.SetActive(true);
        }
        if (ExtrasImg != null)
        {
            ExtrasImg.gameObject.SetActive(false);
        }
        if (PropImg != null)
        {
            PropImg.gameObject.SetActive(false);
        }
    }
}
