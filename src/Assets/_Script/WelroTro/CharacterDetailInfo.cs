/*
 * Drives a character detail panel that shows one owned character's stats, stars, stone count,
 * skill and a spawned avatar, and switches between a detail view and level-up and star-up
 * subviews. The caller sets the character through init, which stores it and calls SetDetailActive.
 * SetDetailActive runs InitData, which reloads the character from PlayerInfo and redraws every
 * widget. Each subview pushes an escape delegate on entry and pops it on return, layered over the
 * close delegate pushed in Awake. OnDestroy reactivates the parent list and refreshes its panels.
 * BuyItemData1 is a separate holder for a shop id and a count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro.Data.CharacterData;
using Spine;
using WelroTro.Data.PlayerData;
using WelroTro;
public class CharacterDetailInfo : MonoBehaviour
{

    public GameObject Detail;
    public GameObject LevelUp;
    public GameObject LevelUp1;
    public GameObject StarUp;
    public GameObject StarUp1;
    /// <summary>
    /// If non-null when this panel is destroyed, this object is reactivated and every
    /// CharacterListCharacterPanel under it is told to UpdateData.
    /// </summary>
    [HideInInspector]
    public GameObject parents;

    public Text Name;
    public Text Attack;
    public Text AttackAdd;
    public Image StoneIcon;
    public Text StoneNum;
    public Image[] star;
    public Image[] star1;
    public Image dizuo;
    public Image yishangchang;
    public GameObject shangchang;
    public Text levelNum;
    public PetSkillNumber skillScript;
    public Image skillNum;
	public Text CharacterDes;

    /// <summary>
    /// InitData replaces this with a fresh CharacterAllData, so any earlier reference to it goes
    /// stale after each refresh.
    /// </summary>
    CharacterAllData showData;
    private GameObject avatarGameObject;
    /// <summary>
    /// resetCharacterPrefabs compares against this by reference and skips rebuilding the avatar
    /// when it matches.
    /// </summary>
    CharacterAvatarData lastAvatarData;

    public SkeletonAnimation _xuanzeAnimation;

    public RectTransform avatarPosObj;


    public SkeletonAnimation btnLevelUp;
    public SkeletonAnimation btnStarUp;

    public Image stoneInfo;
    public Text stoneInfoDes;


    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at the most recently awoken panel while
    /// that panel is alive.
    /// </summary>
    public static CharacterDetailInfo Instance;

    void Awake()
    {
        Instance = this;
        // Paired with the pop in OnDestroy, so the escape key closes the panel while this delegate
        // is registered.
        KeyManager.GetInstance().PushEscapeDelegate(OnClickClose);
    }

    void Start()
    {
        // For character id 0 the level-up and close buttons are registered as guide steps 11 and
        // 15, and OnDestroy removes those same steps. For any other character the
        // GuideTriggerCheck component is removed.
        if(showData != null && showData.id == 0)
        {
            GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, LevelUpButton.gameObject, GuideDataManager.GuideType.MainGuide, 11);

            GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, CloseButton.gameObject, GuideDataManager.GuideType.MainGuide, 15);
        }
        else
        {
            Destroy(this.GetComponent("GuideTriggerCheck"));
        }
    }

    /// <summary>
    /// showData must be assigned before SetDetailActive, because InitData reads
    /// showData.basicData.id to find the player record.
    /// </summary>
    public void init(CharacterAllData data)
    {
        showData = data;
        SetDetailActive();


        TalkDataManager.getInstance().TalkData("CharactarID_" + data.id, TalkDataManager.CharactarDetail, 1);
    }

    public Button LevelUpButton;
    public Button CloseButton;
    public void InitData()
    {
        // Reading the player record again means level or star changes made in the subviews appear
        // when the detail view is shown again.
        PlayerCharacterData pcd = PlayerInfo.instance.characterList.getOneByID(showData.basicData.id);
        showData = new CharacterAllData(pcd);
        Attack.text = "" + showData.attack;
        Name.text = showData.basicData.name;
        levelNum.text = showData.playerCharacterData.level.ToString();
        // The sprite number is one above the star level, so starLevel 2 loads "green3".
        skillNum.sprite = Resources.Load<Sprite>("Texture/PetIcon/PetImage/green" + (showData.playerCharacterData.starLevel + 1));
        skillNum.SetNativeSize();
        CharacterDes.text = showData.basicData.Resume;
        // The per-level attack bonus is shown only while the character can level up. Otherwise the
        // bonus text is cleared.
        if (showData.playerCharacterData.isCanLevelUp)
        {
            AttackAdd.text = "+" + showData.basicData.basicAttackAddPerLevel.ToString();
            btnLevelUp.gameObject.SetActive(true);
        }
        else
        {
            AttackAdd.text = "";
            btnLevelUp.gameObject.SetActive(false);
        }
        if (showData.playerCharacterData.isCanStarUp)
        {
            btnStarUp.gameObject.SetActive(true);
        }
        else
        {
            btnStarUp.gameObject.SetActive(false);
        }


        // The pedestal sprite is chosen by the character's color string with the "_taizi" suffix.
        dizuo.sprite = Resources.Load<Sprite>("Texture/PetIcon/" + showData.basicData.color + "_taizi");

        resetCharacterPrefabs(showData.avatarDataNow);

        SkeletonAnimation skeletonAnimation = avatarGameObject.GetComponent<SkeletonAnimation>();
        SkeletonData sd = skeletonAnimation.skeletonDataAsset.GetSkeletonData(false);
        // The effect is placed relative to half the skeleton height. For example, a height of 500
        // gives 250 - 185 = 65.
        float h = sd.Height / 2f - 185f;
        _xuanzeAnimation.AnimationName = "shengjiguang";
        _xuanzeAnimation.transform.localPosition = new Vector3(0f, h, -3f);

        // Exactly one of the two fighting-state objects is visible, depending on isFighting.
        if (showData.playerCharacterData.isFighting == true)
        {
            yishangchang.gameObject.SetActive(true);
            shangchang.gameObject.SetActive(false);
        }
        else
        {
            yishangchang.gameObject.SetActive(false);
            shangchang.gameObject.SetActive(true);
        }

        SetStar(showData.playerCharacterData.starLevel);

        PropData stoneData = PropDataList.GetInstance().GetPropdata(showData.basicData.StoneID);
        PropCkData stoneCount = PropCkDataList.GetInstance().GetPropCkdata(showData.basicData.StoneID);
        // If no prop data is found, the previous icon stays. A missing count record shows "0".
        if (stoneData != null)
        {
            StoneIcon.sprite = Resources.Load<Sprite>("Texture/PropIcon/" + stoneData.Item_IconFileName);
        }
        if (stoneCount == null)
        {
            StoneNum.text = "0";
        }
        else
        {
            StoneNum.text = stoneCount.BuyNumber.ToString();
        }

        SetSkill();

        //去new
        PlayerInfo.instance.characterList.changeIsNew(showData.playerCharacterData.id, false);
        // The new flag is cleared first, so the list panel's SetNew sees the updated state.
        ResetNew();
    }

    /// <summary>
    /// The first pass undoes the previous call by removing any StarAnim and restoring full opacity.
    /// The second pass fills stars below lv. The star at index lv is filled and animated only when
    /// a star-up is possible; otherwise it and all later stars are empty. With five stars, lv 2 and
    /// star-up possible, stars 0 and 1 are filled, star 2 is filled and animated, and stars 3 and 4
    /// are empty. star1 gets the same fill without the animation or scaling. showData must already
    /// be set.
    /// </summary>
    public void SetStar(int lv)
    {

        for (int i = 0; i < star.Length; i++)
        {
            StarAnim sa = star[i].gameObject.GetComponent<StarAnim>();
            if (sa != null)
            {
                Destroy(sa);
            }
            star[i].color = new Color(1, 1, 1, 1);
        }

        for (int i = 0; i < star.Length; i++)
        {
            if (i < lv)
            {
                star[i].sprite = Resources.Load<Sprite>("Texture/PetIcon/xingji");
                star[i].transform.localScale = new Vector3(0.58f, 0.58f, 1);
            }
            else if (i == lv)
            {
                if (showData.playerCharacterData.isCanStarUp)
                {
                    star[i].sprite = Resources.Load<Sprite>("Texture/PetIcon/xingji");
                    star[i].transform.localScale = new Vector3(0.58f, 0.58f, 1);
                    star[i].gameObject.AddComponent<StarAnim>();
                }
                else
                {
                    star[i].sprite = Resources.Load<Sprite>("Texture/PetIcon/starbg");
                    star[i].transform.localScale = new Vector3(0.58f, 0.58f, 1);
                }
            }
            else
            {

                star[i].sprite = Resources.Load<Sprite>("Texture/PetIcon/starbg");
                star[i].transform.localScale = new Vector3(0.58f, 0.58f, 1);
            }
        }

        for (int i = 0; i < star1.Length; i++)
        {
            if (i < lv)
            {
                star1[i].sprite = Resources.Load<Sprite>("Texture/PetIcon/xingji");
            }
            else
            {

                star1[i].sprite = Resources.Load<Sprite>("Texture/PetIcon/starbg");
            }
        }
    }

    public void ResetNew()
    {
        if (CharacterListPanel.instance != null)
        {
            CharacterListPanel.instance.SetNew();
        }
    }

    /// <summary>
    /// Clicks do nothing while the tooltip is visible, so only one hide coroutine runs per showing.
    /// The width is the text's preferred width plus 30 of padding, so 200 becomes 230. The tooltip
    /// hides itself after two seconds.
    /// </summary>
    public void OnClickIcon()
    {
        if (!stoneInfo.gameObject.activeSelf)
        {
            stoneInfo.gameObject.SetActive(true);
            PropData stoneData = PropDataList.GetInstance().GetPropdata(showData.basicData.StoneID);
            if (stoneData != null)
            {
                Rect rect = stoneInfo.rectTransform.rect;
                stoneInfoDes.text = "掉落: " + stoneData.Item_Description;
                float w = stoneInfoDes.preferredWidth + 30;
                stoneInfo.rectTransform.sizeDelta = new Vector2(w, rect.height);
            }

            StartCoroutine(SetStoneState());
        }
    }

    IEnumerator SetStoneState()
    {

        yield return new WaitForSeconds(2f);
        stoneInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// The old avatar is destroyed before a new one is spawned. When avatarDataNow is null, nothing
    /// is spawned and lastAvatarData is left unchanged. A PetAnmitionNew component is added if the
    /// prefab lacks one.
    /// </summary>
    private void resetCharacterPrefabs(CharacterAvatarData avatarDataNow)
    {
        if (this.lastAvatarData == avatarDataNow)
        {
            return;
        }

        if (avatarGameObject != null)
        {
            Destroy(avatarGameObject);
        }
        if (avatarDataNow != null)
        {
            GameObject oj = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(avatarDataNow.PetPrefab);
            avatarGameObject = Instantiate(oj) as GameObject;
            if (avatarGameObject.transform.GetComponent<PetAnmitionNew>() == null)
            {
                avatarGameObject.gameObject.AddComponent<PetAnmitionNew>();
            }
            // Assigning transform.parent keeps the world transform, so the local scale and
            // position are set afterwards. The final scale is 110, and the earlier 1 is
            // overwritten.
            avatarGameObject.transform.parent = avatarPosObj;
            avatarGameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            avatarGameObject.transform.localPosition = new Vector3(0f, 22f, -10f);
            avatarGameObject.transform.localScale = new Vector3(110f, 110f, 110f);
            this.lastAvatarData = avatarDataNow;
        }
    }

    private void SetSkill()
    {
        // The skill is looked up by the character's skillType, and only its icon is handed to the
        // number widget.
        CharacterSkillData csd = CharacterSkillList.GetInstance().GetPetSkill(showData.basicData.skillType);
        skillScript.InitSkillNumber(csd.skillIcon);

    }

    public void OnClickClose()
    {
        // Destroy takes effect at the end of the frame, so showData can still be read for the
        // event that follows.
        Destroy(this.gameObject);
        TalkDataManager.getInstance().EventWithLevelAndRole("OnClickDetailClose_" + showData.id, showData.playerCharacterData.level);
    }

    /// <summary>
    /// Shows only the detail view and redraws it from fresh player data. Both back handlers reuse
    /// this.
    /// </summary>
    public void SetDetailActive()
    {
        Detail.gameObject.SetActive(true);
        LevelUp.gameObject.SetActive(false);
        LevelUp1.gameObject.SetActive(false);
        StarUp.gameObject.SetActive(false);
        StarUp1.gameObject.SetActive(false);
        InitData();
    }

    public void OnClickDetailLevelUp()
    {
        // Escape now returns to the detail view instead of closing the panel, until
        // OnClickLevelUpBack pops this delegate.
        KeyManager.GetInstance().PushEscapeDelegate(OnClickLevelUpBack);
        Detail.gameObject.SetActive(false);
        LevelUp.gameObject.SetActive(true);
        LevelUp1.gameObject.SetActive(true);
        StarUp.gameObject.SetActive(false);
        StarUp1.gameObject.SetActive(false);
        LevelUp.GetComponent<CharacterDetailLevelUp>().Init(showData);

        TalkDataManager.getInstance().EventWithLevelAndRole("OnClickDetailLevelUp_" + showData.id, showData.playerCharacterData.level);
    }
    public void OnClickDetailStarUp()
    {
        // Escape returns from the star-up view until OnClickStarUpBack pops this delegate.
        KeyManager.GetInstance().PushEscapeDelegate(OnClickStarUpBack);
        Detail.gameObject.SetActive(false);
        LevelUp.gameObject.SetActive(false);
        LevelUp1.gameObject.SetActive(false);
        StarUp.gameObject.SetActive(true);
        StarUp1.gameObject.SetActive(true);
        StarUp.GetComponent<CharacterDetailStarUp>().Init(showData);

        TalkDataManager.getInstance().EventWithLevelAndRole("OnClickDetailStarUp_" + showData.id, showData.playerCharacterData.level);
    }
    public void OnClickLevelUpBack()
    {
        // Pops the delegate pushed in OnClickDetailLevelUp, so escape closes the panel again.
        KeyManager.GetInstance().PopEscapeDelegate(OnClickLevelUpBack);
        SetDetailActive();

        TalkDataManager.getInstance().EventWithLevelAndRole("OnClickLevelUpBack_" + showData.id, showData.playerCharacterData.level);
    }
    public void OnClickStarUpBack()
    {
        // Pops the delegate pushed in OnClickDetailStarUp.
        KeyManager.GetInstance().PopEscapeDelegate(OnClickStarUpBack);
        SetDetailActive();

        TalkDataManager.getInstance().EventWithLevelAndRole("OnClickStarUpBack_" + showData.id, showData.playerCharacterData.level);
    }

    public void OnClickShangZhen()
    {
        // The request carries the basic character id, and ChooseRoleCallBack handles the response.
        RQOrderChooseRole rq = new RQOrderChooseRole(showData.basicData.id);
        HttpManager.GetInstance().SendPost(rq, new RPOrderChooseRole(ChooseRoleCallBack), true, null);
    }

    public void ChooseRoleCallBack(bool isSuc, object[] objs)
    {
        // On success the character is marked as fighting locally and the view is redrawn. The
        // loading indicator is ended whether or not the request succeeded.
        if (isSuc)
        {
            PlayerInfo.instance.characterList.setIsFighting(showData.basicData.id);
            InitData();
        }

        NetLoading.GetInstance().EndLoading();
    }

    public void OnDestroy()
    {
        // The parent list is reactivated and refreshed so it shows changes made while this panel
        // was open.
        KeyManager.GetInstance().PopEscapeDelegate(OnClickClose);
        if (parents != null)
        {
            parents.gameObject.SetActive(true);
            CharacterListCharacterPanel[] clcp = parents.GetComponentsInChildren<CharacterListCharacterPanel>();
            for (int i = 0; i < clcp.Length; i++)
            {
                clcp[i].UpdateData();
            }
        }
        // Removes the guide steps that Start registered for character id 0.
        if(showData != null && showData.id == 0)
        {
            GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 11);
            GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 15);
        }
        Instance = null;
    }
}

/// <summary>
/// Pairs a shop id with a count. The constructor stores both values unchanged.
/// </summary>
public class BuyItemData1
{

    public int shopID;
    public int shopNum;

    public BuyItemData1(int shopId, int shopNum)
    {
        shopID = shopId;
        this.shopNum = shopNum;
    }

}
