/*
 * One prop slot in the browser. UseProps creates it and calls Accept, which shows the icon with
 * the stocked background and "x1" when the count is exactly 1, otherwise the empty background and
 * "x0". Tapping a slot with no stock opens a BuyBroweProp prompt, and the static list my keeps at
 * most one prompt open; confirming there calls check, which sets the count to 1. Pressing a prop
 * that needs a board target starts block selection, while clicking the shuffle prop uses it at
 * once, zeroes it and destroys the object three levels above the slot.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Runtime;
using WelroTro.Data.PlayerData;
using WelroTro;
using UnityEngine.EventSystems;

public class UsePropPrefabs : MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerClickHandler
{
    public PropBattleData propBattledata;
    public Image image;
    public Image BjImage;
    public Text buyNumber;
    public GameObject MyBtn;
    public GameObject BuyPrefab;
    public Sprite sp1;
    public Sprite sp2;
    public BlockManager Manager;
    public BattleItemLogic BattleItem;
    public GameObject yushe;
    private int BuyNumber = 0;
    /// <summary>
    /// Shared by all slots, it holds the open purchase prompt if there is one. Start on each slot
    /// clears it, and so does the prompt when it closes.
    /// </summary>
    public static ArrayList my = new ArrayList();
    private PropBattleData data;
    void Start() {
        WelrotroAssetBundleManager.LoadAssetBunld("PublicTexture");
        my.Clear();
    }

	void Update () {
	
	}
    public void Accept(PropBattleData data,BlockManager a,BattleItemLogic b)
    {
        Manager = a;
        BattleItem = b;
        propBattledata=data;
            ChangeImage();
    }
    public void ChangeImage()
    {
        // The display only tells exactly one apart from everything else: a count of 3 shows the
        // empty background and "x0".
        if (propBattledata.ItemNum == 1)
        {
            BjImage.sprite = sp2;
            BuyNumber = 1;
            this.image.sprite = WelrotroSprite.LoadSprite("Props_Icon_" + propBattledata.ItemData.Item_ID, "PublicTexture");
            buyNumber.text = "x" + BuyNumber;
        }
        else {
            BjImage.sprite = sp1;
            BuyNumber = 0;
            this.image.sprite = WelrotroSprite.LoadSprite("Props_Icon_" + propBattledata.ItemData.Item_ID, "PublicTexture");
            buyNumber.text = "x" + BuyNumber;
        }
    }
    /// <summary>
    /// Marks the slot as stocked after a purchase by setting the given data's count to 1 and
    /// showing the stocked background and icon.
    /// </summary>
    public void check(PropBattleData da)
    {
        data = da;
        BjImage.sprite = sp2;
        data.ItemNum = 1;
        this.image.sprite = WelrotroSprite.LoadSprite("Props_Icon_" + data.ItemData.Item_ID, "PublicTexture");
        buyNumber.text = "x" + data.ItemNum;
    }
    /// <summary>
    /// 道具不足的情况下点击道具显示购买的预设体
    /// </summary>
    public void buy()
    {
        // Any entry in my means a prompt is already open. This also stops the press and the click
        // of a single tap from opening two prompts.
        if (my.Count >= 1)
        {
            return;
        }
        GameObject a = Instantiate(BuyPrefab,transform.position, Quaternion.identity) as GameObject;
        // The prompt is parented to the slot's great-grandparent, then reset to the local origin
        // at unit scale.
        a.transform.SetParent(transform.parent.parent.parent);
        a.transform.localPosition = new Vector3(0f, 0f, 0f);
        a.transform.localScale = new Vector3(1f, 1f, 1f);
        BuyBroweProp Brwoe= a.GetComponent<BuyBroweProp>();
        Brwoe.accept(propBattledata,gameObject,Manager);
        my.Add(a);

    }
    /// <summary>
    /// 购买藏有助燃剂提示框关闭的时候道具变灰
    /// </summary>
    /// <param name="i">测试用(未知)</param>
    public void backappect(int i)
    {
        // Greys out the slot by setting the count to 0, showing "x0" and the empty background; the
        // argument is not read.
        propBattledata.ItemNum = 0;
        buyNumber.text = "x" + propBattledata.ItemNum;
        BjImage.sprite = sp1;
        
    }
    public void OnPointerDown(PointerEventData eventData)
    {

        if (propBattledata.ItemNum <= 0)
        {
            buy();
            return;
        }

        // Only these five skills need a target block, so their item data goes to BattleItem to
        // start block selection; shuffle is handled in OnPointerClick.
        if (propBattledata.ItemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_CUT ||
            propBattledata.ItemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_PLUS ||
            propBattledata.ItemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_X ||
            propBattledata.ItemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_BOMB_ALL ||
            propBattledata.ItemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_FULL_PET_SKILL)
        {
            BattleItem.UseingItemNeedChooseBlock(propBattledata.ItemData);
        }
        else
        {
            return;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (propBattledata.ItemNum <= 0)
        {
            buy();
            return;
        }
        // Shuffle needs no target, so it is used directly on click.
        if (propBattledata.ItemData.Item_Skill_ID == LinesDefine.ITEM_SKILL_SHUFFLE)
        {
            BattleItem.UseItemsNormal(propBattledata.ItemData);
            propBattledata.ItemNum = 0;
            buyNumber.text = "x" + propBattledata.ItemNum;
            // Removes the prop from the chosen list kept by PropCkDataList before destroying the
            // object three levels up.
            WelroTro.Data.PlayerData.PropCkDataList.GetInstance().RemoveChose(propBattledata.ItemData.Item_ID);
            BjImage.sprite = sp1;
            GameObject Obj = (gameObject.transform.parent.parent.parent).gameObject;
            Destroy(Obj);
        }
        else
        {
            return;
        }
    }
}
