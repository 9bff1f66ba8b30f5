/*
 * Info board for one battle prop while it is being chosen. Call SetPropBattleSkill before Init,
 * because the select check goes through it. Init fills the icon, name, description, count and time
 * sign. For a prop that needs a target, it then has the block manager pick a random block;
 * otherwise it blocks input and may dim the screen. ClickUse checks state and hands the button and
 * prop id to the manager's use callback, and ClickCancel hides the board and runs the cancel
 * callback. At main guide steps 26 and 35 the use button is guided, and a one-shot closure undoes
 * the guide on the next use click.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;
using WelroTro.Data;

public class PropsInfo : MonoBehaviour
{
    public Image Icon;
    public Text Num;
    public Text Name;
    public Text Info;
    public Image SignTemp;
    public Image SignTime;
    public Image MengBan;


    private UsePropButton useProp;

    private int propId;
    private UsePropButton.UseItemCallBack useCallBack;
    private PropData propdata;
    private System.Action CancelItemUseProp;
    public Button useButton;
    private PropBattleSkill propBattleSkill;
    private System.Action guildCallFun;
    public void SetPropBattleSkill(PropBattleSkill propBattleSkill_)
    {
        propBattleSkill = propBattleSkill_;
    }
    void Start()
    {
        
    }

    /// <summary>
    /// 初始化，需要调用初始化方法
    /// </summary>
    /// <param name="prop"></param>
    /// <param name="PropID"></param>
    /// <param name="num"></param>
    /// <param name="sign"></param>
    /// <param name="isNeedBg"></param>
    public void Init(UsePropButton prop,int PropID, int num, BattleItemSign sign, bool isNeedBg,UsePropButton.UseItemCallBack callBack, System.Action _CancelItemUseProp)
    {
        propdata = PropDataList.GetInstance().GetPropdata(PropID);
        useProp = prop;
        propId = PropID;

        Num.text = num.ToString();
        Name.text = propdata.Item_Name;
        Info.text = propdata.Item_Description;
        Icon.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/"+propdata.Item_IconFileName);
        this.useCallBack = callBack;
        CancelItemUseProp = _CancelItemUseProp;

        SetSign(sign);
        // A prop with no target forces isNeedBg to true. A targeting prop blocks input only when
        // the caller passed true.
        if (isNeedSelectBlock)
        {
             RandomSelectBlockToUseItem();
        }
        else
        {
            isNeedBg = true;
        }
        if (isNeedBg)
        {
            BlockManager.GetBlockManager().PlayerEventEnable = false;
        }
        SetMengBan(isNeedBg);
        //增加引导,道具更新
        ShowUseGuild();
    }

    private void ShowUseGuild()
    {
        // Only guide steps 26 and 35 start the use-button guide. Other steps do nothing here.
        int step = GuideDataManager.instance.GetGuideStep(GuideDataManager.GuideType.MainGuide);
        if (step == 26)
        {
            HandleGuild(8, 26); ;
        }
        if (step == 35)
        {
            HandleGuild(10, 35);
        }
    }

    public void HandleGuild(int level,int step)
    {
        // Both steps use the same level-8 guide start and prefab. The closure stored in
        // guildCallFun restores the button's canvas settings, removes the guide background and
        // panel, completes the step, and at step 35 also calls GuildSendItem on the prop button.
        GuideSelectObject selectObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.UIObject,useButton.gameObject, GuideDataManager.GuideType.MainGuide, step);
        Transform parent;
        parent = GuideViewManager.instance.StartGuildItemLevel8(selectObject);
        GameObject guideNumberGameObject;
        guideNumberGameObject = GuildLeve(8, "Guide_0_8_2", null, parent);

       
        guildCallFun = () =>
        {
            StartCoroutine(ResetUIObjectLayer(selectObject.selectObject, selectObject.guideUIHasCanvas, selectObject.guideUICanvasOverrideSorting, selectObject.guideUICanvasSortingOrder, selectObject.guideUIHasGraphRaycaster));
            DestroyImmediate(GuideViewManager.instance.guideUIBackground);//瞬间销毁
            GuideViewManager.instance.guideUIBackground = null;
            Destroy(guideNumberGameObject);
            GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, step);
            useButton.gameObject.SetActive(true);
            if (step == 35)
            {
                if (useProp != null)
                {
                    useProp.GuildSendItem();
                }
            }
            GuideDataManager.instance.isInGuide = false;
        };
    }
    /// <summary>
    /// Removes or adds the raycaster and the canvas to match the saved flags, and gives the canvas
    /// its saved sorting. The object is then switched off and back on after the end of the frame,
    /// unless it was destroyed in between.
    /// </summary>
    public IEnumerator ResetUIObjectLayer(GameObject selectUIObject, bool guideUIHasCanvas_, bool guideUICanvasOverrideSorting_, int guideUICanvasSortingOrder, bool guideUIHasGraphRaycaster_)
    {
        GraphicRaycaster caster = selectUIObject.GetComponent<GraphicRaycaster>();
        if (!guideUIHasGraphRaycaster_)
        {
            if (caster != null)
            {
                Destroy(caster);
            }
        }
        else
        {
            if (caster == null)
            {
                selectUIObject.AddComponent<GraphicRaycaster>();
            }
        }

        Canvas canvas = selectUIObject.GetComponent<Canvas>();
        if (!guideUIHasCanvas_)
        {
            if (canvas != null)
            {
                Destroy(canvas);
            }
        }
        else
        {
            if (canvas == null)
            {
                canvas = selectUIObject.AddComponent<Canvas>();
            }
            canvas.overrideSorting = guideUICanvasOverrideSorting_;
            canvas.sortingOrder = guideUICanvasSortingOrder;
        }
        selectUIObject.SetActive(false);
        yield return new WaitForEndOfFrame();
        if (selectUIObject != null)
        {
            selectUIObject.SetActive(true);
        }
    }


    /// <summary>
    /// Loads a guide prefab from Resources by name and parents it when a parent is given. It then
    /// resets the local transform and sets the click callback, so the prefab must carry a
    /// GuideBattleGamePlay component.
    /// </summary>
    private GameObject GuildLeve(int _level, string _prefabNameIndex, GuideBattleGamePlay.GuidePanelClickSure callback = null, Transform parent = null)//指引界面创建入口
    {
        string prefabIndexName;
        prefabIndexName = _prefabNameIndex;

        GameObject prefab = Resources.Load("Prefabs/Guide/" + _prefabNameIndex) as GameObject;

        GameObject panel = Instantiate(prefab) as GameObject;
        if (parent != null)
        {
            panel.transform.SetParent(parent); //将3D场景游戏对象设置到所在UI Canvas Panel下
        }
        Transform trans = panel.transform;
        trans.localPosition = Vector3.zero;
        trans.localEulerAngles = Vector3.zero;
        trans.localScale = Vector3.one;
        trans.GetComponent<GuideBattleGamePlay>().clickSureCallBack = callback;
        return panel;
    }

    public void RandomSelectBlockToUseItem()
    {
        BlockManager.GetBlockManager().RandomSelectBlockToUseItem();
    }

    
    private void SetMengBan(bool flag)
    {
        // The dim layer is changed only when playerLightProtect is 2; otherwise it keeps its
        // current state.
        if (PlayerInfo.instance.playerData.playerLightProtect == 2)
        {
            MengBan.gameObject.SetActive(flag);
        }
    }

    private void SetSign(BattleItemSign type)
    {
        // Before-battle shows the temp sign, timed shows the time sign, and permanent shows
        // neither. Any other value leaves both signs as they were.
        switch (type)
        {
            case BattleItemSign.BattleBefore:
                {
                    SignTime.gameObject.SetActive(false);
                    SignTemp.gameObject.SetActive(true);
                }
                break;
            case BattleItemSign.BattleTime:
                {
                    SignTemp.gameObject.SetActive(false);
                    SignTime.gameObject.SetActive(true);
                }
                break;
            case BattleItemSign.BattleForever:
                {
                    SignTime.gameObject.SetActive(false);
                    SignTemp.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// 需要选择宝石的道具
    /// </summary>
    private bool isNeedSelectBlock
    {
        get
        {
            // This depends on SetPropBattleSkill having run and on Init having set propdata.
            return propBattleSkill.SkillNeedSelect(propdata.Item_Skill_ID);
        }
    }

    public void ClickUse()
    {
		Debuger.Log("===================ClickUse");

        // The guide closure runs once and before the checks, so the guide is cleared even if the
        // click then cancels.
        if (guildCallFun != null)
        {
            guildCallFun();
            guildCallFun = null;
        }

        // During a block guide, or for a targeting prop with no selected block, the click counts
        // as a cancel.
        if (BlockManager.GetBlockManager().blockGuide.isGuide)
        {
            ClickCancel();
            return;
        }
        if (isNeedSelectBlock)
        {
            if (BlockManager.GetBlockManager().itemSelectBlock == null)
            {
                ClickCancel();
                return;
            }
        }
        if (useCallBack != null)
        {
            useCallBack(useProp,propId);
        }

        TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleItemUse_" + propdata.Item_ID);
    }

    public void ClickCancel()
    {
		Debuger.Log("=====================clickcancel");

        // The board is hidden before the cancel callback runs, and that callback resets the
        // manager's prop state.
        this.gameObject.SetActive(false);

        if (CancelItemUseProp != null)
        {
            CancelItemUseProp();
        }

        TalkDataManager.getInstance().EventWithLevelAndRole("ClickBattleItemCancle_" + propdata.Item_ID);
    }
}
