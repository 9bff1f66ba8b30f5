/*
 * Shows one friend in the ask-energy list: a name, a head image downloaded from the friend's icon
 * URL, and a checkmark whose visibility is the selection state. A click flips the checkmark and
 * reports the new state to the open AskEnergyBoard, if there is one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// [请求好友体力Item控制类]
/// </summary>
public class AskEnergyItem : MonoBehaviour 
{
    public Image Icon;		//头像
    public Text Name;		//昵称
    public Image Choose;	//选中状态
    [HideInInspector]
    public FriendData friendData;
    public Sprite HeadIcon;     //默认头像

	void Start () 
    {
	}
	//初始化数据
	public void Init(FriendData data)
	{
		friendData = data;
		Name.text = data.Item_Name;
		StartCoroutine(ConvertTextureToSprite(data.Item_IconFileName));
		SetIconState(false);
	}

    //选中图片事件
    public void ClickIcon()
    {
        // The checkmark's visibility is the only selection state, which the board reads back when
        // counting and sending.
        SetIconState(!Choose.gameObject.activeSelf);
        if (AskEnergyBoard.instace != null)
        {
            AskEnergyBoard.instace.SetChooseNum(Choose.gameObject.activeSelf);
        }
    }

    //设置Choose显示状态
	public void SetIconState(bool state)
	{
		Choose.gameObject.SetActive(state);
	}

	#region private

	IEnumerator ConvertTextureToSprite(string url)
	{
        Debuger.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + url);
        WWW w = new WWW(url);
        yield return w;
        if (w.error == null)
        {
            var num = w.texture;
            // Download errors, missing textures and textures narrower than 40 pixels all fall back
            // to the default HeadIcon.
            if (num == null || num.width < 40)
            {
                Icon.sprite = HeadIcon;
            }
            else
            {
                // Uses the whole texture, with the pivot at its bottom-left corner.
                var tempSp = Sprite.Create(num, new Rect(0, 0, num.width, num.height), new Vector2(0f, 0f));
                Icon.sprite = tempSp;
            }
        }
        else
        {
            Icon.sprite = HeadIcon;
        }
        yield return null;
    }
	#endregion
}
