/*
 * Shows one selectable pre-battle item cell. Init resolves a shop id to its shop and prop data. If
 * the prop's unlock level is above the highest open level, it shows a lock icon and text and stops
 * there. Otherwise it shows the normal icon and lays out the price as a row of digit images inside
 * a background sized to fit. SetChooseState swaps the frame between its selected and unselected
 * art.
 */
using WelroTro;
using WelroTro.Data.Shop;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.UI;

public class BattlePreItem : MonoBehaviour {

    [HideInInspector]
    public int ItemID;
    public Image Icon;
    public GameObject Choose;               //选中的边框样式
    public Image numBg;      //花费多少的图层
    public Image FrameBg;     //包括边框
    public Image Gold;              //金币
    public GameObject NumPrefab;
    public Text Lock;               //下一级

    /// <summary>
    /// Width for numBg, seeded in SetItemPrice and grown by each digit placed.
    /// </summary>
    private float numbgLength;
    /// <summary>
    /// X of the next digit image, advanced as digits are placed.
    /// </summary>
    private float numX = -45;

    private int curLevel = 1;
    private PropData propData;

    void Start() {

        FrameBg.sprite = WelrotroSprite.LoadSprite("Texture/Common/Props_Frame_UnSelected");
    }

    /// <summary>
    ///初始化 
    /// </summary>
    /// <param name="id">id</param>
    /// <param name="index">第几个</param>
    /// <param name="level">当前等级</param>
    public void Init(int id, int index, int level) {
        ItemID = id;
        curLevel = level;
        // An unknown shop id leaves the cell with no icon or price.
        ShopData data =  ShopDataList.GetInstance().GetShopdata(id);
        if (data == null) {       
            return;
        }
        propData = PropDataList.GetInstance().GetPropdata(data.Item_PropID);
        int levelRecordMaxLevel =  LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        if (data != null) {
            // 道具解锁
            if (propData != null && levelRecordMaxLevel < propData.Item_Unlock_Level) {//座位记录表最大等级为第一关时获取不到，
                // Locked when the highest open level is below the prop's unlock level, e.g. max 5
                // against unlock 8. The cell then shows the "_lock" icon and the unlock level
                // followed by a fixed suffix.
                Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName + "_lock");
                Lock.transform.parent.gameObject.SetActive(true);
                Lock.text = propData.Item_Unlock_Level + "关开启";
                // Checks for a '1' digit anywhere, so levels 12 and 31 move the label to x -4
                // while 25 stays at 0.
                if (propData.Item_Unlock_Level.ToString().Contains("1")) {
                    Lock.transform.localPosition = new Vector3(-4, Lock.transform.localPosition.y, Lock.transform.localPosition.z);
                }else {
                    Lock.transform.localPosition = new Vector3(0, Lock.transform.localPosition.y, Lock.transform.localPosition.z);
                }
                // Returning here means locked items get no price digits.
                return;

            } else {
                Icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName);
            }
        }

   
        // Sets where the digit row starts for the cell's position. Index 2 starts 3 units further
        // left, and any other index keeps the current numX.
        switch (index) {
            case 0:
                numX = -45;
                break;
            case 1:
                numX = -45;
                break;
            case 2:
                numX = -48;
                break;
        }

        // Each character of the formatted value becomes one digit image, so 150 yields three
        // images.
        SetItemPrice(data.Item_SpendData.Value);
    }

    /// <summary>
    /// 设置选中状态
    /// </summary>
    /// <param name="state"></param>
    public void SetChooseState(bool state) {
        Choose.SetActive(state);
        if (state == false) {
            FrameBg.sprite = WelrotroSprite.LoadSprite("Texture/Common/Props_Frame_UnSelected");
        }else {
            FrameBg.sprite = WelrotroSprite.LoadSprite("Texture/Common/Props_Frame_Selected");
        } 
        FrameBg.SetNativeSize();
    }

    /// <summary>
    /// 设置价格
    /// </summary>
    /// <param name="num"></param>
    private void SetItemPrice(float num) {
        // Background width starts at 40 plus the gold icon width, and SetNumImage adds each
        // digit's width. For example, a 30-wide coin and "150" with 20-wide digits gives 40 + 30 +
        // 60 = 130.
        numbgLength = 40 + Gold.rectTransform.rect.width;
        string str = num.ToString();
        for (int i = 0; i < str.Length; i++) {
            string n = str.Substring(i, 1);
            SetNumImage(n);
        }

        SetNumBg(numbgLength);
    }

    /// <summary>
    /// 设置背景长度
    /// </summary>
    /// <param name="length"></param>
    private void SetNumBg(float length) {
        Rect rect = numBg.rectTransform.rect;
        numBg.rectTransform.sizeDelta = new Vector2(length,rect.height);
        Debuger.Log("================================"+ length);
    }

    /// <summary>
    /// 设置数字图片
    /// </summary>
    /// <param name="num"></param>
    private void SetNumImage(string num) {
        if (num == "1") {
            // A "1" moves the start of its own image 2 units left, tightening the spacing around
            // it.
            numX -= 2;
        }
        GameObject temp = Instantiate(NumPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        temp.transform.SetParent(numBg.transform);
        temp.transform.localScale = new Vector3(1, 1, 1);
        Image img = temp.GetComponent<Image>();
        img.sprite = WelrotroSprite.LoadSprite("UI/Image/Battlestart/num" + num);
        img.SetNativeSize();
        // The digit sits at numX with y fixed at 2, after which numX moves right by this digit's
        // native width so the next one follows on.
        temp.transform.localPosition = new Vector3(numX, 2, 0);
        numX += img.rectTransform.rect.width;
        numbgLength += img.rectTransform.rect.width; 
    }

}
