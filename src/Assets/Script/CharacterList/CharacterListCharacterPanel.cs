/*
 * Drives one character card in the character list. init places the skill bubble and calls
 * InitData, which loads the player's record for this character and spawns a Spine model under the
 * treass pedestal. InitData then shows either an owned view (level, stars, skill, new and level-up
 * badges) or an unowned view (stone count and, when enough stones are held, the zhaohuan marker).
 * OnClickZhaoHuan sends an unlock order, and on success ZhaoHuanCallBack deducts the stones and
 * rebuilds the card through InitData. FixedUpdate shows the skill bubble while skillButton is
 * held. Start reads characterData and basicData, so init must run before the first frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
using WelroTro;
using System.Collections.Generic;

public class CharacterListCharacterPanel : MonoBehaviour
{
    [UnityEngine.HideInInspector]
    public UnityEngine.Transform parentTransform;
    public UnityEngine.UI.Text level;//等级
    public UnityEngine.UI.Image[] starImageList;//星星
    public UnityEngine.UI.Image icon;//头像
    /// <summary>
    /// Player's record for this character. Null means not owned, and every owned/unowned branch
    /// below tests it.
    /// </summary>
    private PlayerCharacterData characterData;
    /// <summary>
    /// Looked up by InitData from the avatar's PetPrefab and used only as the template for _treass.
    /// </summary>
    public UnityEngine.GameObject _SkeletionAnimation;
    public CharacterBasicData character;
    public UnityEngine.GameObject levelUpPanel;
    /// <summary>
    /// Instance of that prefab, created on the first InitData only and reused on later calls,
    /// parented under treass.
    /// </summary>
    public UnityEngine.Transform _treass;
    public PetSkillNumber skill;//技能描述
    public UnityEngine.UI.Image promptImage;//提示图片
    /// <summary>
    /// Pedestal image. Its parent's local position picks the bubble corner in init, and its
    /// children "event" and "zhaohuan" are handed to guide triggers.
    /// </summary>
    public UnityEngine.GameObject treass;
    //未获得
    public UnityEngine.GameObject NoPetfalse;
    public UnityEngine.GameObject Stone;//石头
    //已获得
    public UnityEngine.GameObject NoPetTrue;
    //技能描述
    public Image skillBubbleFrame;
    public Text skillBubbleFrameText;



    /// <summary>
    /// Time.time of the last fixed step in which the skill button was held. The bubble hides 2
    /// seconds after it.
    /// </summary>
    private float bubbleStartShowTime;
    public BSUGUIButton skillButton;
    public UnityEngine.UI.Image LevelUp;
    public UnityEngine.UI.Image NewRole;
    public GameObject zhaohuanAnim;
    public SkeletonAnimation xuanzeAnimation;

    /// <summary>
    /// Static data given to init. InitData, Start and the stone methods all key off its id,
    /// avatarId or StoneID.
    /// </summary>
    CharacterBasicData basicData;
    public Transform tranLv;
    void Awake()
    {
        // The bubble starts hidden and only appears from a press seen in FixedUpdate.
        skillBubbleFrame.active = false;
    }

    void Start()
    {
        // Only the card for character id 0 registers as main guide step 10 and adds two triggers,
        // level-up at step 3 and star-up at step 2, both aimed at the pedestal's "event" child.
        if (characterData != null && characterData.id == 0)
        {
            GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, this.gameObject, GuideDataManager.GuideType.MainGuide, 10);
            GuideTriggerCheck trigger = this.gameObject.AddComponent<GuideTriggerCheck>();
            trigger.type = GuideTriggerData.TriggerType.TriggerType_Map_RoleUpLevel;
            trigger.CheckDatas = new CheckData[1];
            trigger.CheckDatas[0] = new CheckData();
            trigger.CheckDatas[0].SelectedObj = treass.transform.FindChild("event").gameObject;
            trigger.CheckDatas[0].step = 3;
            trigger.GuideTrigger();

            trigger = this.gameObject.AddComponent<GuideTriggerCheck>();
            trigger.type = GuideTriggerData.TriggerType.TriggerType_Map_RoleUpStar;
            trigger.CheckDatas = new CheckData[1];
            trigger.CheckDatas[0] = new CheckData();
            trigger.CheckDatas[0].SelectedObj = treass.transform.FindChild("event").gameObject;
            trigger.CheckDatas[0].step = 2;
            trigger.GuideTrigger();
        }

        CharacterAvatarData characterAvatarData = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(basicData.id);
        if (characterAvatarData != null)
        {
            // For the avatar with Id 6, any RoleSynthesis trigger that has step 3 data gets its
            // second check entry aimed at the "zhaohuan" child, so that trigger's CheckDatas needs
            // at least two entries.
            if (characterAvatarData.Id == 6)
            {
                
                for (int i = 0; i < GuideTriggerManager.instance.GuideTriggerCheckList.Count; i++)
                {
                    GuideTriggerCheck trigger = GuideTriggerManager.instance.GuideTriggerCheckList[i];
                    if (trigger.type == GuideTriggerData.TriggerType.TriggerType_Map_RoleSynthesis)
                    {
                        if (trigger.GetStepData(3) != null)
                        {
                            trigger.CheckDatas[1].SelectedObj = treass.transform.FindChild("zhaohuan").gameObject;
                            trigger.CheckDatas[1].step = 3;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Called by the page right after it instantiates the card, before Start runs.
    /// </summary>
    public void init(CharacterBasicData basicData,UnityEngine.Transform parentTransform_)
    {
        this.basicData = basicData;
        // The bubble is moved out of the card onto PlayerInfoUICanvas, so it is not destroyed with
        // the card and OnDestroy must remove it explicitly. A y scale of -1 flips it vertically.
        skillBubbleFrame.transform.SetParent(GameObject.Find("PlayerInfoUICanvas").transform);
        skillBubbleFrame.transform.localScale = new Vector3(1, -1, 1);
        this.parentTransform = parentTransform_;
        // The corner of the pedestal's parent picks one of four bubble spots. For example, x=-100
        // and y=50 give (-230, 450). A position with x or y exactly 0 matches no branch, and the
        // bubble keeps its spot.
        Vector3 pos = treass.transform.parent.transform.localPosition;
        //设置气泡位置
        if (pos.x < 0 && pos.y > 0)
            skillBubbleFrame.transform.localPosition = new Vector3(-230, 450, 0);
        if (pos.x > 0 && pos.y > 0)
            skillBubbleFrame.transform.localPosition = new Vector3(290, 450, 0);
        if (pos.x < 0 && pos.y < 0)
            skillBubbleFrame.transform.localPosition = new Vector3(-230, -250, 0);
        if (pos.x > 0 && pos.y < 0)
            skillBubbleFrame.transform.localPosition = new Vector3(290, -250, 0);



        InitData();
    }

    /// <summary>
    /// Rebuilds the whole card from current player data. It runs again after an unlock or through
    /// UpdateData, and it reuses _treass rather than spawning another.
    /// </summary>
    public void InitData()
    {
        characterData = PlayerInfo.instance.characterList.getOneByID(basicData.id);
        level.text = string.Empty;
        icon.sprite = UnityEngine.Resources.Load("Texture/PetIcon/" + basicData.iconName, typeof(UnityEngine.Sprite)) as Sprite;


        CharacterAvatarData characterAvatarData = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(basicData.id);


        character = CharacterBasicList.instance.getOneById(basicData.id);

        // The model is chosen by basicData.avatarId, while the record and guide checks use
        // basicData.id.
        CharacterAvatarData characterAvatarData1 = CharacterAvatarList.GetInstance().GetCharacterAvatarDataById(basicData.avatarId);
        _SkeletionAnimation = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(characterAvatarData1.PetPrefab);
        if (_treass == null)
        {
            _treass = UnityEngine.Object.Instantiate(_SkeletionAnimation.transform) as UnityEngine.Transform;

            if (_treass.GetComponent<PetAnmitionNew>() == null)
            {

                _treass.gameObject.AddComponent<PetAnmitionNew>();

            }
        }
        PetAnmitionNew animitionController = _treass.GetComponent<PetAnmitionNew>();
        Spine.Unity.SkeletonAnimation anim = _treass.GetComponent<Spine.Unity.SkeletonAnimation>();
        Spine.SkeletonData skeletionData = anim.skeletonDataAsset.GetSkeletonData(false);


        zhaohuanAnim.SetActive(false);
        // This is the unowned default: Silhouette if the skeleton has it, otherwise Stand. Owned
        // cards switch to Stand below, and SetStone may switch to Shaded.
        if (skeletionData.FindAnimation("Silhouette") != null)
        {
            anim.AnimationName = "Silhouette";
        }
        else
        {
            anim.AnimationName = "Stand";
        }
        Image img = treass.GetComponent<Image>();
        img.sprite = UnityEngine.Resources.Load("Texture/PetIcon/" + basicData.color + "_taizi", typeof(UnityEngine.Sprite)) as Sprite;


        _treass.parent = treass.transform;

        _treass.localPosition = new UnityEngine.Vector3(0, 25, -10);
        _treass.localScale = new UnityEngine.Vector3(110, 110, 110);

        xuanzeAnimation.enabled = false;

        icon.SetNativeSize();
        // Black marks an unowned icon; the owned branch resets it to white.
        icon.color = Color.black;

        skill.gameObject.SetActive(false);


        promptImage.gameObject.SetActive(false);

        // The prompt and zhaohuan markers scale with the skeleton bounds. A width of 170 and a
        // height of 306 give (164, 316).
        float x = skeletionData.Width / 170 * 164;
        float y = skeletionData.Height / 306 * 316;
        promptImage.transform.localPosition = new Vector3(x, y, 0);
        zhaohuanAnim.transform.localPosition = new Vector3(x, y, 0);
        // Height 400 places the highlight at y = 200 - 180 = 20.
        float ph = skeletionData.Height / 2 - 180;
        xuanzeAnimation.transform.localPosition = new Vector3(0, ph, -3);

        // Unowned: the stone view replaces level, stars and skill, which keep the cleared or
        // hidden state set above.
        if (characterData == null)
        {
            NoPetfalse.SetActive(false);
            SetStone();
        }
        else
        {
            NoPetfalse.SetActive(true);
            Stone.SetActive(false);
            level.text = string.Empty + characterData.level;

            // Two-digit levels move the level label 8 units right, so level 9 stays at zero and
            // level 10 shifts.
            if (characterData.level < 10)
            {
                tranLv.localPosition = Vector3.zero;
            }
            else if(characterData.level>=10)
            {
                tranLv.localPosition = new Vector3(8,0, 0);
            }
            // A fighting character gets the looping xuanrenguang highlight, and setPrompt adds the
            // fighting icon.
            if (characterData.isFighting == true)
            {
                xuanzeAnimation.enabled = true;
                xuanzeAnimation.loop = true;
                xuanzeAnimation.AnimationName = "xuanrenguang";
            }
            anim.AnimationName = "Stand";

            icon.color = Color.white;

            setSkill(basicData.skillType);

            // SetNew re-reads characterData before the badges are set.
            SetNew();
            setPrompt(characterData);
            SetStar(characterData.starLevel);
        }
    }
    /// <summary>
    /// Fills the first star slots with xingji and the rest with starbg. Star 3 over 5 slots gives 3
    /// filled and 2 empty. Values at or above the slot count fill every slot, and zero or less
    /// fills none.
    /// </summary>
    void SetStar(int star)
    {
        for (int i = 0; i <starImageList.Length; i++)
        {
            if (i < star )
            {
                starImageList[i].sprite = UnityEngine.Resources.Load("Texture/PetIcon/xingji", typeof(UnityEngine.Sprite)) as Sprite;
            }
            else
            {
                starImageList[i].sprite = UnityEngine.Resources.Load("Texture/PetIcon/starbg", typeof(UnityEngine.Sprite)) as Sprite;
            }
        }
    }

    void SetStone()
    {
        // Shows the held and needed stone counts and, once held stones reach StoneNum, the
        // zhaohuan marker and the Shaded animation. When the prop has no count record, the marker
        // stays hidden.
        if (Stone != null)
        {
            Stone.SetActive(true);
            Stone.GetComponent<CharacterStone>().Init(basicData);
        }

        PropCkData prop = PropCkDataList.GetInstance().GetPropCkdata(basicData.StoneID);
        if (prop != null)
        {
            if (prop.BuyNumber >= basicData.StoneNum)
            {
                zhaohuanAnim.SetActive(true);
                SkeletonAnimation spine = _treass.GetComponent<SkeletonAnimation>();
                spine.AnimationName = "Shaded";
            }
        }
        else
        {
            zhaohuanAnim.SetActive(false);
        }
    }

    /// <summary>
    /// The result arrives in ZhaoHuanCallBack. The character id is also logged as an analytics
    /// event.
    /// </summary>
    public void OnClickZhaoHuan()
    {
        RQOrderNewRole rq = new RQOrderNewRole(basicData.StoneID);
        HttpManager.GetInstance().SendPost(rq, new RPOrderNewRole(ZhaoHuanCallBack), true, null);
        TalkingDataGA.OnEvent("解锁角色" + basicData.id, (Dictionary<string, object>)null);
    }

    public void ZhaoHuanCallBack(bool isSuc, object[] objs)
    {
        // The loading indicator is ended whatever the result.
        NetLoading.GetInstance().EndLoading();
        if (isSuc)
        {
            // On success the character is added locally and shown under CharacterInfo. The cached
            // stone count is then reduced, so 25 held and 20 needed leaves 5, and InitData redraws
            // the card as owned.
            PlayerInfo.instance.characterList.newOne(basicData.id);
            Transform ParentsTran = GameObject.Find("CharacterInfo").transform;
            PlayerInfo.instance.characterList.ShowNewCharacter(basicData.id, ParentsTran, null);

            PropCkData prop = PropCkDataList.GetInstance().GetPropCkdata(basicData.StoneID);
            if (prop != null)
            {
                prop.BuyNumber -= basicData.StoneNum;
            }
            InitData();
        }
    }

    public void UpdateData()
    {
        InitData();
    }

    /// <summary>
    /// Re-reads the record by its own id so the badges follow the current isNew and isCanLevelUp
    /// flags. Unowned cards are left unchanged. CharacterListPanel.SetNew calls this on every card.
    /// </summary>
    public void SetNew()
    {
        if (characterData == null)
            return;

        characterData = PlayerInfo.instance.characterList.getOneByID(characterData.id);

        if (characterData.isNew)
        {
            float height = skill.gameObject.transform.localPosition.y + 50;
            NewRole.transform.localPosition = new Vector3(-160, 320, 0);
            NewRole.gameObject.SetActive(true);
        }
        else
        {
            NewRole.gameObject.SetActive(false);
        }
        if (characterData.isCanLevelUp)
        {
            LevelUp.gameObject.SetActive(true);
        }
        else
        {
            LevelUp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Undoes the id 0 guide registration from Start and removes the bubble that init moved outside
    /// the card.
    /// </summary>
    void OnDestroy()
    {
        if (characterData != null && characterData.id == 0) 
        {
            GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 10);
        }

        if (skillBubbleFrame != null)
        {
            Destroy(skillBubbleFrame.gameObject);
        }
    }

    #region Skill

    /// <summary>
    /// 设置当前标签的技能
    /// </summary>
    /// <param name="skillType">技能类型，与蓝块类型相对应</param>
    void setSkill(int skillType)
    {
        // The skill found for skillType is read without a null test, so skillType must have an
        // entry.
        CharacterSkillData sdata = CharacterSkillList.GetInstance().GetPetSkill(skillType);
        string skillIconPath = sdata.skillIcon;

        skill.gameObject.SetActive(true);
        skill.InitSkillNumber(skillIconPath);
        skill.skill.transform.localPosition = new Vector3(-3f,3.8f,0);
        skill.skill.transform.localScale = new Vector3(0.87f,0.87f,0.65f);
        // Skills 1 and 66 move the icon down to y -0.4, and skill 12 moves it to 3.3. Every other
        // skill keeps 3.8.
        if (sdata.skillID == 1 || sdata.skillID == 66)
        {
            skill.skill.transform.localPosition = new Vector3(-3f,-0.4f, 0);
        }
        if (sdata.skillID == 12)
        {

            skill.skill.transform.localPosition = new Vector3(-3f, 3.3f, 0);
        }

        skillBubbleFrameText.text = sdata.skillDesc;
        // The bubble keeps its width and takes the text's preferred height plus 48, so 100 gives
        // 148.
        Rect ff = skillBubbleFrame.rectTransform.rect;
        float nh = skillBubbleFrameText.preferredHeight + 48;
        skillBubbleFrame.rectTransform.sizeDelta = new Vector2(ff.width, nh);
        skill.InitShow(0f, 0f);
    }

    /// <summary>
    /// 设置小精灵非标准提示
    /// </summary>
    /// <param name="playerCharacterData"></param>
    void setPrompt(PlayerCharacterData playerCharacterData)
    {
        if (playerCharacterData == null) return;
        // Only the fighting state has a prompt icon; in any other state it is hidden.
        if (playerCharacterData.isFighting == true)
        {
            promptImage.gameObject.SetActive(true);
            promptImage.sprite = UnityEngine.Resources.Load("Texture/PetIcon/FrightingIcon", typeof(UnityEngine.Sprite)) as Sprite;
            promptImage.SetNativeSize();
        }
        else
        {
            promptImage.gameObject.SetActive(false);
        }
    }

    #endregion

    #region skillShow

    void FixedUpdate()
    {

        //长按头像图片，显示或隐藏
        if (skillButton.IsPressedOnButton())
        {
            // Holding refreshes bubbleStartShowTime on every step, so the 2-second timer counts
            // from release.
            if (skillBubbleFrame.active == false)
            {
                skillBubbleFrame.active = true;
            }
            bubbleStartShowTime = Time.time;
        }
        //不显，跳出。点击，立即消失。自动消失
        else
        {
            // A hidden bubble needs no checks. Otherwise any mouse press or touch hides it at
            // once, and failing that, it hides 2 seconds after the last held step.
            if (skillBubbleFrame.active == false)
            {
                return;
            }
            if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
            {
                skillBubbleFrame.active = false;
            }
            else if (bubbleStartShowTime + 2.0f < Time.time)
            {
                skillBubbleFrame.active = false;
            }
        }

    }

    #endregion
    /// <summary>
    /// 石头按钮
    /// </summary>
    public GameObject StoneInfo;
    /// <summary>
    /// Any active CharacterStoneInfo under the card's parent receives OnClickBg. Only when none is
    /// active does this card open its own StoneInfo for its id.
    /// </summary>
    public void SetStoneInfo()
    {
        bool b = false;
        CharacterStoneInfo[] cs = this.gameObject.transform.parent.gameObject.GetComponentsInChildren<CharacterStoneInfo>();
        for (int i = 0; i < cs.Length; i++)
        {
            if (cs[i].gameObject.activeSelf)
            {
                b = true;
                cs[i].OnClickBg();
            }
        }
        if (!b)
        {
            StoneInfo.SetActive(true);
            CharacterStoneInfo tr = StoneInfo.GetComponent<CharacterStoneInfo>();
            tr.Init(basicData.id);
        }
    }


    /// <summary>
    /// 点击头像按钮。未拥有状态
    /// </summary>
    public void clickIconButton()
    {
        // Unowned cards open the stone info instead of the detail view.
        if (characterData == null)
        {
            SetStoneInfo();
            return;
        }
        // The card's grandparent is hidden. A CharacterDetailInfo copy built from
        // CharacterListPanel's prefab keeps a reference to it in parents, is placed under the map
        // object, and completes main guide step 10.
        this.gameObject.transform.parent.parent.gameObject.SetActive(false);
        GameObject tran = null;
        if (CharacterListPanel.instance != null)
        {
            tran = UnityEngine.Object.Instantiate(CharacterListPanel.instance.CharacterDetailInfo)as GameObject;
        }
        if (MainMap_Change.changeInstance.gameObject != null)
        {
            tran.transform.SetParent(MainMap_Change.changeInstance.gameObject.transform);
        }
        tran.transform.localPosition = new Vector3(0,0,0);
        tran.transform.localScale = new Vector3(1, 1, 1);
        CharacterDetailInfo tr = tran.GetComponent<CharacterDetailInfo>();
        tr.parents = this.gameObject.transform.parent.parent.gameObject;
        tr.init(new CharacterAllData(characterData));
        GuideViewManager.instance.CompleteGuideWithTypeAndStep(GuideDataManager.GuideType.MainGuide, 10);
        TalkingDataGA.OnEvent("打开角色详情" + basicData.id, (Dictionary<string, object>)null);
    }
}
