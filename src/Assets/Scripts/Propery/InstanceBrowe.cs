/*
 * Button that opens the in-battle prop browser. Start resolves the block manager and item logic
 * from linked objects, deletes a set of saved prop keys, and hides the button until the player's
 * highest level reaches the configured display level. A click instantiates the browser prefab as a
 * sibling, positions and sizes its panel, and hands it the manager and item logic, blocking UI
 * input until BackAppect restores it and removes the dimming overlay.
 */
using UnityEngine;
using System.Collections;
using System;
using WelroTro;
using WelroTro.Data.PlayerData;

public class InstanceBrowe : MonoBehaviour {
	public GameObject OkBtn;
    public GameObject yushe;
    public RectTransform rect;
    public GameObject block;
    public GameObject Battle;
    public BlockManager Manger;
    public BattleItemLogic BattleItem;
    public PropData data;
    public static ArrayList dataList;
    public GameObject Obj;
    void Start()
    {

        Manger = block.GetComponent<BlockManager>();
        BattleItem = Battle.GetComponent<BattleItemLogic>();
        WelrotroSave.DeleteKey("PROPS_TWO");
        WelrotroSave.DeleteKey("PROPS_ONE");
        WelrotroSave.DeleteKey("PROPS_THREE");
        WelrotroSave.DeleteKey("PROPS_ONCLICK");
        WelrotroSave.DeleteKey("PROPS_THIRD");
        kouchu();
        appear();     
    }
    public void appear() {
        ShowPropData da = new ShowPropData();
        da.pupData("ItemShowLevel");
        // With a configured level of 5, for example, a player whose max level is 4 never sees the
        // button because the object deactivates itself.
        if (PlayerInfo.instance.playerData.maxLevel >= da.appear)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
            return;
        }
        
    }
    public void kouchu()
    {
    }
    public void Button(GameObject obj)
    {
        // Clicks are ignored entirely while the block guide is running.
        if (Manger.blockGuide.isGuide)
        {
            return;
        }
        // Both event flags must be set, so a second click while the browser is open does nothing,
        // because the UI flag is cleared below.
        if (OkBtn.name.Equals(obj.name)&&Manger.PlayerEventEnable&&Manger.PlayerEventEnable_UI)
        {
            GameObject a=Instantiate(yushe, transform.position, Quaternion.identity) as GameObject;
            a.transform.SetParent(gameObject.transform.parent);
            a.transform.localScale = new Vector3(1f, 1f, 1f);
            a.transform.localPosition = new Vector3(0, 0, 0);
            rect = a.transform.FindChild("道具面板").GetComponent<RectTransform>();
            // The panel is placed 183 units above the new object's origin and given a width of 640
            // along its current anchors.
            a.transform.FindChild("道具面板").gameObject.transform.localPosition = new Vector3(0, 183f, 0);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 640);
            UseProps Beacon = a.transform.FindChild("道具面板").GetComponent<UseProps>();
            // Cleared before accept so the browser opens with board UI input blocked; CloseBrowe
            // and Destroy set it back.
            Manger.PlayerEventEnable_UI = false;
            Beacon.accept(Manger, BattleItem);
        }   
    }

    /// <summary>
    /// 道具的返回
    /// </summary>
    /// <param name="dta">数据集</param>
    /// <param name="useing">是否是要使用</param>
    public void BackAppect(PropData dta,bool useing)
    {
        data = dta;
        // The overlay is found among the siblings by its clone name and is destroyed at the end,
        // whether or not the prop is being used.
        if (gameObject.transform.parent.FindChild("蒙黑(Clone)") != null)
        {
             Obj = gameObject.transform.parent.FindChild("蒙黑(Clone)").gameObject;
        }
       
        // Both branches re-enable UI input, and only a use also calls Find.
        if (useing)
        {
            Manger.PlayerEventEnable_UI = true;
            Find();
        }
        else {
            Manger.PlayerEventEnable_UI = true;
        }
        if (Obj != null)
        {
            Destroy(Obj);
        }
    } 
    public void Find()
    {
        
       
    }
    /// <summary>
    /// Switches whether this object's Button component accepts clicks.
    /// </summary>
    public void ControlBtn(bool use)
    {
        UnityEngine.UI.Button a = gameObject.GetComponent<UnityEngine.UI.Button>();
        a.interactable = use;
    }
}
