/*
 * Shows a reward popup that plays a UI sound on start and picks its title sprite from Resources by
 * a numeric type. On click it destroys itself, or its parent when the parent's name contains
 * "Pass", then asks the guide trigger manager to recheck. AwardData pairs an item id with a count.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardData
{
	public int ItemId;
	public int Num;
	public AwardData(int id , int num)
	{
		ItemId = id;
		Num = num;
	}
}


public class AwardTip : MonoBehaviour
{
	public Image title;  
    void Start()
    {
        WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");
    }

	public void Init (int type )
	{
		string titleName = GetTitleName(type);
        // Types outside 1 to 4 leave the current sprite as it is.
        if (titleName == string.Empty)
		{
			return;
		}

        title.sprite = Resources.Load<Sprite>("Texture/Common/"+titleName);

        title.SetNativeSize();
	}

	public void OnClickAward() 
	{
		if(this.gameObject.transform.parent.gameObject.name.Contains("Pass"))
		{
			Destroy(this.gameObject.transform.parent.gameObject);
		}else
		{
			Destroy (this.gameObject);
		}

        GuideTriggerManager.instance.CheckListTrigger();
    }

	public string GetTitleName (int type)
	{
		switch (type)
		{
			case 1:
				return "title_share";
			case 2:
				return "title_buy";
			case 3:
				return "title_day";
			case 4:
				return "title_buysuc";
			default:
				return string.Empty;
		}
	}
}
