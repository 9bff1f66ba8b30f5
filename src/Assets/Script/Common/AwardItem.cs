using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro;

public class AwardItem : MonoBehaviour
{
	public Image Icon;
	public Text num;
	public Image numBg;
	// Use this for initialization
	void Start ()
	{
	}

	public void Init(AwardData data)
	{
		if (data != null)
		{
			Debuger.Log("==========================="+data.ItemId+"  "+ data.Num);
			PropData propdata = PropDataList.GetInstance().GetPropdata(data.ItemId);

			Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/"+ propdata.Item_IconFileName);
			if (Icon.sprite.name.Contains("Character"))
			{
				Icon.transform.localScale = new Vector3(0.65f,0.65f,0.65f);
			}
			Icon.SetNativeSize();
			if(data.Num<=0)
			{
				numBg.gameObject.SetActive(false);
			}else
			{
				num.text = data.Num+""; 
				Rect rect = numBg.rectTransform.rect;
				
				float width = num.preferredWidth + 30;
				if(width<52)
				{
					width = 52;
				}
				
				numBg.rectTransform.sizeDelta = new Vector2(width, rect.height); 
			}
		}else
		{
			Debuger.Log("==================data = null");
		}
	}

    IEnumerator screenshot(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(this.gameObject.transform.parent.parent.gameObject);
    }
}
