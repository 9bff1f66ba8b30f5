/*
 * Shows a character's current star-level skill and the level, gold and shard costs of the next
 * star, then sends the star-up request. Init rebuilds the shown data from the player's stored
 * record, fills the skill texts and calls SetCurUpNeedNum. SetCurUpNeedNum looks up each cost for
 * the target star through the Get helpers, colours any shortfall and sets three flags that
 * OnClickStarUp reads before posting. On a successful reply, StarUpCallBack deducts gold and
 * shards locally, raises the star level, spawns the star-up show and runs Init again.
 */
using System;
using System.Collections.Generic;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using UnityEngine;
using UnityEngine.UI;

public class CharacterDetailStarUp : MonoBehaviour
{
    private CharacterAllData showData;


    public Image skillLv;
    public PetSkillNumber skillScript;
    public Text skillName;
    public Text skillDes;
    public Text needLvNum;
    public Text needGoldNum;
    public Text needStoneNum;
    public GameObject needLV;
    public GameObject needGold;
    public GameObject needStone;
    public Image[] lines;
    public Text next;
    public SkeletonAnimation btnAnim;
    public SkeletonAnimation titleAnim;
    public Image StoneIcon;


    /// <summary>
    /// These three flags start true and are rewritten only by the below-max branch of
    /// SetCurUpNeedNum. At max star they keep their last values, but OnClickStarUp returns at its
    /// max-star check before it reads them.
    /// </summary>
    private bool isLevelEnough = true;

    private bool isStonelEnough = true;
    private bool isGoldEnough = true;

    void Start () {
	
    }

    // Use this for initialization
	public void Init(CharacterAllData data){
        showData = data;

        // Fetches the player's own copy by the basic id, so the panel reflects the current star
        // level rather than the caller's snapshot.
        PlayerCharacterData pdata = PlayerInfo.instance.characterList.getOneByID(showData.basicData.id);//动态获取
	    showData = new CharacterAllData(pdata);
        
        setSkill();

        SetCurUpNeedNum(data.playerCharacterData.starLevel);//显示主角身上所需的东西
    }


    void setSkill()
    {


        // The skill id depends on the star level, so the shown skill changes as stars rise.
        int skillID = CharacterBasicList.instance.getSkillIDById(showData.basicData.id, showData.playerCharacterData.starLevel);
        var skillObj = CharacterSkillList.GetInstance().GetPetSkill(skillID);

        skillName.text = skillObj.skillName;
        // The sprite name uses starLevel+1, so star level 2 loads the sprite ending in "green3".
        skillLv.sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/green"+(showData.playerCharacterData.starLevel+1) );

        skillDes.text = skillObj.skillDesc;

        skillScript.InitSkillNumber(skillObj.skillIcon);

        int skillNextID = CharacterBasicList.instance.getSkillIDById(showData.basicData.id, showData.playerCharacterData.starLevel + 1);
        var skillNextObj = CharacterSkillList.GetInstance().GetPetSkill(skillID);

        // At or above maxStar the next line shows fixed text. Otherwise it shows skillNextObj's
        // skillNextDesc wrapped in rich-text colour tags.
        if (showData.playerCharacterData.starLevel>=showData.basicData.maxStar)
        {
            next.text = "<color=#cb7a31>( 下一级</color><color=#4ca900> 未开启</color><color=#cb7a31> )</color>";
        }
        else
        {
            next.text = "<color=#cb7a31>( 下一级</color><color=#4ca900>" + skillNextObj.skillNextDesc + "</color><color=#cb7a31> )</color>";
        }
       
             
    }

    //获得宠物当前星级的升星所需等级
    public int GetNeedLv(int curLv)
    {
        int result=1;
        try
        {
            // curLv is the target star, so curLv 3 reads starNeedLv[2]. Any exception, such as an
            // index outside the array for curLv 0 or beyond its length, falls back to level 1.
            result = showData.basicData.starNeedLv[curLv-1];
        }
        catch (Exception ex)
        {
            result = 1;
        }
  
        return result;
    }
    //获得宠物当前星级的材料碎片所需要的数量
    public int GetNeedStone(int curLv)
    {
        int result = 0;
        // Returns 0 when oneStarUpNum is empty. Otherwise element 0 of the array for target stars
        // 1–4 is the shard count, and any other star gives 0.
        if (showData.basicData.oneStarUpNum.Length < 1)
        {
            return 0;
        }
        switch (curLv)
        {
            case 1:
                result = showData.basicData.oneStarUpNum[0];
                break;
            case 2:
                result = showData.basicData.twoStarUpNum[0];
                break;
            case 3:
                result = showData.basicData.threeStarUpNum[0];
                break;
            case 4:
                result = showData.basicData.fourStarUpNum[0];
                break;

        }
        return result;
        
    }

    //获得宠物当前星级的升星所需金币数量
    public int GetNeedGold(int curLv)
    {
        int result = 0;
        // Same lookup as GetNeedStone, but element 1 holds the gold cost, so at least two entries
        // are needed in oneStarUpNum.
        if (showData.basicData.oneStarUpNum.Length < 2)
        {
            return 0;
        }

        switch (curLv)
        {
            case 1:
                result = showData.basicData.oneStarUpNum[1];
                break;
            case 2:
                result = showData.basicData.twoStarUpNum[1];
                break;
            case 3:
                result = showData.basicData.threeStarUpNum[1];
                break;
            case 4:
                result = showData.basicData.fourStarUpNum[1];
                break;

        }
        return result;
        
    }

    //获得宠物当前星级的材料ID;
    public int GetNeedID(int curLv)
    {
        int result = 0;

        // Returns oneStarUpNeed[0] for target stars 1–4. It returns 0 for any other star, or when
        // that array has fewer than two entries.
        if (showData.basicData.oneStarUpNeed.Length<2)
        {
            return 0;
        }
        switch (curLv)
        {
            case 1:
                result = showData.basicData.oneStarUpNeed[0];
                break;
            case 2:
                result = showData.basicData.oneStarUpNeed[0];
                break;
            case 3:
                result = showData.basicData.oneStarUpNeed[0];
                break;
            case 4:
                result = showData.basicData.oneStarUpNeed[0];
                break;

        }
        return result;

    }


    //设置升级宠物所需的等级，材料，金币等
    public void SetCurUpNeedNum(int curLv)
    {
        // At max star every cost shows a placeholder, the skill panel's parent and the button
        // animation are hidden, and the title animation is stopped.
        if (curLv>=showData.basicData.maxStar)//已经到达最大星级了
        {
            needLvNum.text = "? ? ?";
            needLvNum.fontSize = 42;

            needGoldNum.text = "? ? ?";
            needGoldNum.fontSize = 42;

            needStoneNum.text = "? ? ?";
            needStoneNum.fontSize = 42;

            skillLv.transform.parent.gameObject.SetActive(false);
            btnAnim.gameObject.SetActive(false);
            titleAnim.AnimationName = "starup_stop";
        }
        else
        {
            // Costs belong to the next star. For example, curLv 2 gives newStarLv 3, which reads
            // starNeedLv[2] and the threeStarUpNum entries.
            int newStarLv = curLv + 1;

            int needLevel = GetNeedLv(newStarLv);
            int needStone = GetNeedStone(newStarLv);
            int needGolds = GetNeedGold(newStarLv);
            int needItemId = GetNeedID(newStarLv);

            // Each shortfall clears its flag and tints the number red (full red, 100/255 green and
            // blue). A met need restores white.
            if (showData.playerCharacterData.level < needLevel)
            {
                isLevelEnough = false;
                needLvNum.color=new Color(1,100/255f,100/255f,1);
            }
            else
            {
                isLevelEnough = true;
                needLvNum.color = new Color(1,1,1, 1);
            }

            if (PlayerInfo.instance.playerData.playerGolds < needGolds)
            {
                isGoldEnough = false;
                needGoldNum.color = new Color(1, 100 / 255f, 100 / 255f, 1);
            }
            else
            {
                isGoldEnough = true;
                needGoldNum.color = new Color(1,1,1, 1);
            }



            PropData dta= PropDataList.GetInstance().GetPropdata(needItemId);
            // If no prop record is found, the stone icon keeps whatever sprite it already had.
            if (dta!=null)
            {
                

                StoneIcon.sprite =Resources.Load<Sprite>("Texture/PropIcon/" + dta.Item_IconFileName );
            }


            // Owned shards come from the prop's BuyNumber. A missing record counts as not enough.
            PropCkData data = PropCkDataList.GetInstance().GetPropCkdata(needItemId);
            if (data != null)
            {
                if (data.BuyNumber < needStone)
                {
                    isStonelEnough = false;
                    needStoneNum.color = new Color(1, 100 / 255f, 100 / 255f, 1);
                }
                else
                {
                    isStonelEnough = true;
                    needStoneNum.color = new Color(1,1,1, 1);
                }
            }
            else
            {
                isStonelEnough = false;
                needStoneNum.color = new Color(1, 100 / 255f, 100 / 255f, 1);
            }


            needLvNum.text = needLevel+"级";
            needGoldNum.text = needGolds.ToString();
            needStoneNum.text = needStone.ToString();

            // The button animation shows only when all three needs are met.
            if (isLevelEnough&&isGoldEnough&&isStonelEnough)
            {
                btnAnim.gameObject.SetActive(true);
                titleAnim.AnimationName = "starup";
            }
            else
            {
                btnAnim.gameObject.SetActive(false);
                titleAnim.AnimationName = "starup_stop";
            }

        }
	}

	// Update is called once per frame
	void Update () {
	
	}


    //点击升星
    public void OnClickStarUp()
    {

        // Checks run in this order: connection, max star, level, gold, then shards. The first
        // failure shows a prompt and returns before any request is sent.
        if (!LinesDefine.IsConnnet)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
            return;
        }


        if (showData.playerCharacterData.starLevel>= showData.basicData.maxStar)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("已升至当前最高星级！", "PlayerInfoUICanvas");
            
            return;
        }

        // starNeedLv[starLevel] equals GetNeedLv(starLevel+1). When starLevel is past the array's
        // end, no level prompt is shown and control moves on to the gold check.
        if (!isLevelEnough && showData.playerCharacterData.starLevel < showData.basicData.starNeedLv.Length)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("请将角色升至" + showData.basicData.starNeedLv[showData.playerCharacterData.starLevel] + "级！", "PlayerInfoUICanvas");
            
            return;
        }

        if (!isGoldEnough)
        {
            // A gold shortfall spawns the GetGoldTip prefab under the scene object named
            // LevelUpCanvas, with its local transform reset. It passes GotoGoldCallBack so this
            // panel refreshes afterwards.
            UnityEngine.Object obJect = Resources.Load("GameDialog/GetGoldTip") as GameObject;
            var tip = (UnityEngine.GameObject)GameObject.Instantiate(obJect);
            Transform parrentTran = UnityEngine.GameObject.Find("LevelUpCanvas").transform;
            tip.transform.SetParent(parrentTran);
            tip.transform.localScale = Vector3.one;
            tip.transform.localPosition = UnityEngine.Vector3.zero;
            tip.transform.localEulerAngles = UnityEngine.Vector3.zero;
            tip.GetComponent<GetGoldTip>().Init(parrentTran, GotoGoldCallBack);



            return;
        }

        if (!isStonelEnough)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("您的碎片不足！", "PlayerInfoUICanvas");
            return;
        }

        // The request carries only the player character's id, and StarUpCallBack receives the
        // reply. An analytics event is logged with the id and the current level.
        RQOrderStarUp rq = new RQOrderStarUp(showData.playerCharacterData.id);
        HttpManager.GetInstance().SendPost(rq, new RPOrderStarUp(StarUpCallBack), true, null);
        TalkDataManager.getInstance().EventWithLevelAndRole("OnClickStarUp_" + showData.playerCharacterData.id, showData.playerCharacterData.level);

    }

    /// <summary>
    /// Resets text on the detail and list panels when they exist. It then re-runs Init so costs and
    /// flags reflect the new gold total.
    /// </summary>
    public  void GotoGoldCallBack()
    {
        Debuger.Log("xxxxxxxxxxxxxxxxxxxxxxxxxx");
        if (CharacterDetailInfo.Instance!=null)
        {
            var uiReset=CharacterDetailInfo.Instance.gameObject.GetComponent<UITextResetWithFontTextureChange>();
            if (uiReset!=null)
            {
                
            uiReset.ResetText();
            }
        }
        if (CharacterListPanel.instance != null)
        {
            var uiReset=CharacterListPanel.instance.gameObject.GetComponent<UITextResetWithFontTextureChange>() ;
            if (uiReset!=null)
            {
                uiReset.ResetText();
            }
        }
        Init(showData);
    }

    
    public void StarUpCallBack(bool isSuc, object[] objs)
    {
        // The loading indicator ends on both outcomes. A failed reply changes nothing else.
        NetLoading.GetInstance().EndLoading();
        if (isSuc)
        {
            PlayerData tempP=PlayerInfo.instance.playerData;
            IList<CharacterLevelOrGrowDataGoods> goods = showData.levelData.goodsList;

            // Must run before the increment. ReduceNeedNum prices starLevel+1, so swapping the two
            // lines would deduct the following star's costs.
            ReduceNeedNum(showData.playerCharacterData.starLevel);

            showData.playerCharacterData.starLevel++;

            SetStarUpAnim();
            // initData refreshes the derived data for the new level before Init rebuilds the panel
            // from PlayerInfo.
            showData.initData(showData.playerCharacterData);
            Init(showData);

            if (CharacterDetailInfo.Instance!=null)
            {
                CharacterDetailInfo.Instance.InitData();

            }

            WelroTro.WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Pet_LevelUp");

            
            
        }
        else
        {
        }
    }


    /// <summary>
    /// 升城宠物成功后，消耗对应的货币道具
    /// </summary>
    /// <param name="curLv"></param>
    public void ReduceNeedNum(int curLv)
    {
        // Uses the same target-star lookups as SetCurUpNeedNum. Gold is reduced by adding a
        // negative amount, and shards are subtracted only if the prop record exists.
        int newStarLv = curLv + 1;
        int needStone = GetNeedStone(newStarLv);
        int needGolds = GetNeedGold(newStarLv);
        int needItemId = GetNeedID(newStarLv);

        PlayerInfo.instance.playerData.addPlayerGolds(-needGolds);

        PropCkData data = PropCkDataList.GetInstance().GetPropCkdata(needItemId);
        if (data != null)
        {
            data.BuyNumber -= needStone;
        }
    }


    public void SetStarUpAnim()
    {

        // The prefab comes from CharacterListPanel, so without that panel nothing is shown.
        // Without MainMap_Change the new object stays at the scene root. It is initialised with
        // showData, whose star level has already been raised.
        GameObject starUpObj = null;
        if (CharacterListPanel.instance!=null)
        {
        starUpObj = Instantiate(CharacterListPanel.instance.CharacterStarUpShow) as GameObject;
        }
        if (starUpObj == null)
        {
            return;
        }
        if (MainMap_Change.changeInstance!=null)
        {
        starUpObj.transform.SetParent(MainMap_Change.changeInstance.gameObject.transform);
        }
        starUpObj.transform.localScale = Vector3.one;
        starUpObj.transform.localPosition = Vector3.zero;
        starUpObj.transform.localEulerAngles = Vector3.zero;

        starUpObj.GetComponent<CharacterStarUpShow>().Init(showData);
    }



    //是否满足经济道具需求
    public bool isEnoughNeedGoods(PlayerCharacterData data)
    {
        return true;
    }

    
}
