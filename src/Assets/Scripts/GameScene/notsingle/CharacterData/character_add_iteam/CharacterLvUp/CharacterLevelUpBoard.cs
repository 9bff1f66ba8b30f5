/*
 * Drives a pet level-up panel. init copies a CharacterAllData into the name, stars, attack,
 * level-digit sprites, cost frames, arrows, avatar model and skill bubble, and runs again after
 * every avatar switch or level-up. clickLevelUpButton runs only after init has set showData. It
 * either opens a shop prefab when isEnoughNeedGoods finds a shortfall, or posts RQOrderLevelUp;
 * the level-up callback deducts costs locally, raises the level, re-inits and plays animations.
 * arrayList is the shared purchase queue: isEnoughNeedGoods fills it, Initdata turns it into a buy
 * request whose success chains the same level-up request, and Initdata or GoToGoldCallBack clears
 * it. OnDestroy undoes what init placed outside this board.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using System.Collections.Generic;
using WelroTro.Character.GrowUp;
using UnityEngine.UI;
using System;
using WelroTro.Data.Shop;
using LitJson;

namespace WelroTro.Character.LevelUp
{
    // 进化板子
    public class CharacterLevelUpBoard : MonoBehaviour
    {

        public Text titleText;                 // 宠物名称
        [HideInInspector]
        public GameObject parents;           //主播面板
        public Text BattledemandText;         // 战斗力
        /// <summary>
        /// setStarsPosition shows the first starLevel entries, centred around x = 0, and hides the
        /// rest.
        /// </summary>
        public Image[] starImageList;         // x.5星级的图片
        public Text attackText;               // 攻击力
        public Text growText;                 // 成长值

        public SkeletonAnimation skeleanimation;
        public OneTimeSpineAni levelOrGrowUpAnimation; // 播放升级或突破动画
        public GameObject goldNeedFrame;
        public GameObject diamondNeedFrame;
        public GameObject ZuanNeedFrame;
        public Text goldText;
        public Text diamondText;
        public Text ZuanText;
        /// <summary>
        /// Index 0 holds the tens digit, or the only digit below level 10; index 1 holds the ones
        /// digit. init moves index 0 under the CharacterInfo object, so OnDestroy destroys it
        /// explicitly.
        /// </summary>
        public GameObject[] levelAnimation;   // 等级动画
        public Image[] zhandouli;             // 战斗力图片数组
        /// <summary>
        /// Index 0 is repositioned for every layout; index 1 is shown only when three cost frames
        /// are visible.
        /// </summary>
        public Image[] fengexian;             // 金币和钻石之间的分割线
        public Button leftArrow;
        public Button rightArrow;

        public GameObject CharacterPrefabs;


        public GameObject skillGameObject;    // 技能对象
        public PetSkillNumber skillScript;    // 技能属性
        public Text skillNameText;            // 技能名称
        public BSUGUIButton skillButton;      // 长按图标展开文字说明
        public Image skillBubbleFrame;        // 气泡
        public Text skillBubbleFrameText;     // 气泡上的文字
        public Button levelUpButton;          // 升级按钮
        public Button growUpButton;           // 突破按钮
        public RectTransform avatarPosObj;    // avatar

        public SkeletonAnimation _xuanzeAnimation;

        /// <summary>
        /// The shop path in clickLevelUpButton hides this parent, and AnimationActive shows it
        /// again.
        /// </summary>
        public Transform levelOrGrowUpAniParent; // 播放升级或突破动画，父面板
        public Image wutaiSprite;                // 五台
        public GameObject growUpPanel;           // 进化面板prefab

        /// <summary>
        /// FixedUpdate resets this on every step while the skill button is held, and hides the
        /// bubble once Time.time passes this value plus 2.
        /// </summary>
        private float bubbleStartShowTime;     // 气泡开始显示的时间，显示3秒


        /// <summary>
        /// Compared by reference in resetCharacterPrefabs so the model is rebuilt only when the
        /// avatar changes. It is updated only after a model is built.
        /// </summary>
        private CharacterAvatarData lastAvatarData;           // 上一个avatarData，为了检查是否换了avatarData
        [HideInInspector]
        private GameObject avatarGameObject;                  // 宠物avatar

        [HideInInspector]
        public CharacterAllData showData;                     // 宠物所有的数据
        [HideInInspector]
        public CharacterListPanel slidingPanel;               // 宠物列表滑动面板
        [HideInInspector]
        public CharacterListCharacterPanel characterInListPanel;        // 宠物图标

        public GameObject playerinfo;     // 基本属性
        public GameObject detailInfo;     // 宠物详细属性
        public Button book;         // 图鉴
        public GameObject LevelUp;  // 宠物升级界面

        /// <summary>
        /// Holds BuyItemData entries queued by isEnoughNeedGoods. Nothing in that method clears it,
        /// so entries from earlier checks remain until Initdata or GoToGoldCallBack clears the
        /// list.
        /// </summary>
        private ArrayList arrayList = new ArrayList();
        /// <summary>
        /// Awake assigns this, so it refers to the most recently awakened board.
        /// </summary>
        public static CharacterLevelUpBoard Instance;
        /// <summary>
        /// Both shop entries are reloaded on every isEnoughNeedGoods call. Their Item_PropCount is
        /// the pack size used to round purchase quantities.
        /// </summary>
        public ShopData ShopDataVirus;
        public ShopData ShopDataGerms;
        /// <summary>
        /// Hides the bubble before the first FixedUpdate can read its state.
        /// </summary>
        void Awake()
        {
            skillBubbleFrame.active = false;
            Instance = this;
        }
        // Use this for initialization
        void Start()
        {

            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Eject");

        }

        /// <summary>
        /// Fills the given canvas: resets scale and local position, then sizes both axes to the
        /// canvas rect with the current anchors.
        /// </summary>
        public void setSize(RectTransform canvas)
        {

            this.transform.localScale = new Vector3(1, 1, 1);
            this.transform.localPosition = new Vector3(0, 0, 0);
            ((RectTransform)this.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.rect.width);
            ((RectTransform)this.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.rect.height);

        }

        void FixedUpdate()
        {
            // Holding the button keeps the bubble open and restarts its timer on each physics
            // step.
            if (skillButton.IsPressedOnButton())
            {
                if (skillBubbleFrame.active == false)
                {
                    skillBubbleFrame.active = true;
                }
                bubbleStartShowTime = Time.time;
            }
            else
            {
                // With the bubble already hidden, the click and timeout checks below have nothing
                // to close.
                if (skillBubbleFrame.active == false)
                {
                    return;
                }
                // 点击屏幕隐藏气泡
                if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
                {
                    skillBubbleFrame.active = false;
                    return;
                }
                // Example: released with the timer at 10.0, the bubble hides on the first step
                // where Time.time exceeds 12.0.
                if ((bubbleStartShowTime + 2) < Time.time)
                {
                    skillBubbleFrame.active = false;
                    return;
                }
            }


        }

        // 动态创建参数
        public void init(CharacterAllData data)
        {
            // Needs an active object named CharacterInfo in the scene. The bubble and the tens
            // digit leave this board's hierarchy here, which is why OnDestroy destroys them
            // separately.
            skillBubbleFrame.transform.SetParent(GameObject.Find("CharacterInfo").transform);
            levelAnimation[0].transform.parent = skillBubbleFrame.transform.parent;
            levelAnimation[0].transform.localPosition = new Vector3(123.8f, 540.2f, 0f);
            skillBubbleFrame.transform.localPosition = new Vector3(-26, -36, 0);

            _xuanzeAnimation.AnimationName = "shengjiguang";

            // Pets with id 0 or 1 and with id 2, 3 or 7 get their own glow offsets; any other id
            // keeps whatever position the glow already had.
            if (data.id == 0 || data.id == 1)
            {
                _xuanzeAnimation.transform.localPosition = new Vector3(0, -22, -3);
            }
            if (data.id == 2 || data.id == 3 || data.id == 7)
            {
                _xuanzeAnimation.transform.localPosition = new Vector3(0, 42f, -3);
            }

            this.showData = data;

            // 宠物名称
            titleText.text = data.basicData.name;
            // This must run on every init because star count can change after growth.
            setStarsPosition(data.playerCharacterData.starLevel);
            attackText.text = "" + data.attack;



            // Each digit sprite is loaded by its numeric name. Level 7 loads "Texture/PetIcon/7"
            // into index 0. Level 23 loads "2" into index 0, shifts it left, and loads "3" into
            // index 1.
            if (data.playerCharacterData.level < 10)
            {
                Image tenLevelImage = levelAnimation[0].gameObject.GetComponent<Image>();
                tenLevelImage.sprite = (Sprite)Resources.Load("Texture/PetIcon/" + data.playerCharacterData.level, typeof(Sprite));
                tenLevelImage.SetNativeSize();
                tenLevelImage.transform.localScale = Vector3.one;
            }
            else
            {
                Image tenLevelImage = levelAnimation[0].gameObject.GetComponent<Image>();
                levelAnimation[0].transform.localPosition = new Vector3(108.7f, 540.7f, 0f);
                tenLevelImage.sprite = (Sprite)Resources.Load("Texture/PetIcon/" + data.playerCharacterData.level / 10, typeof(Sprite));
                tenLevelImage.SetNativeSize();
                levelAnimation[1].SetActive(true);
                Image oneLevelImage = levelAnimation[1].gameObject.GetComponent<Image>();
                oneLevelImage.sprite = (Sprite)Resources.Load("Texture/PetIcon/" + data.playerCharacterData.level % 10, typeof(Sprite));
                oneLevelImage.SetNativeSize();
                oneLevelImage.transform.localScale = Vector3.one;
                tenLevelImage.transform.localScale = Vector3.one;
                // This position is local to index 1's own parent, not to the CharacterInfo object.
                levelAnimation[1].transform.localPosition = new Vector3(49.8f, -3.8f, 0f);
            }

            // 进化界面五台图
            wutaiSprite.sprite = (Sprite)Resources.Load("Texture/PetIcon/" + showData.basicData.color + "_taizi", typeof(Sprite));
            // The returned diamond flag is not used here; only the frame display matters.
            setNeedGameObjects(data.levelData.goodsList, showData.basicData.levelDataListId);

            // Clears the pet's new flag before ResetNew so that the list panel redraws without the
            // marker.
            PlayerInfo.instance.characterList.changeIsNew(showData.playerCharacterData.id, false);

            ResetNew();

            setArrowsActive();
            // Runs after setArrowsActive, and both read the avatarDataNow that the arrow handlers
            // set through initData.
            resetCharacterPrefabs(data.avatarDataNow);
            resetSkill();

            // Guide step 12 is bound to the level-up button only for pet id 0; OnDestroy removes
            // the same step.
            if (data.id == 0)
            {
                GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, levelUpButton.gameObject, GuideDataManager.GuideType.MainGuide, 12);
            }
            TalkDataManager.getInstance().TalkData("CharactarID_" + data.id, TalkDataManager.CharactarDetail, 1);
        }

        public void ResetNew()
        {
            // The list panel may not exist in the scene, so the refresh is skipped when it is
            // missing.
            if (CharacterListPanel.instance != null)
            {
                CharacterListPanel.instance.SetNew();
            }
        }

        // 设置星星和升级动画的显示（根据情况确定数量和位置）
        private void setStarsPosition(int startNum)
        {
            // Positions are centred on zero. Example: startNum 3 gives subfactor 1, so x = -200, 0
            // and 200. startNum 0 hides every star.
            float offsetX = 200f;
            float subfactor = (startNum - 1) * 0.5f;

            for (int i = 0; i < starImageList.Length; i++)
            {
                Image tempImage = starImageList[i];
                if (i < startNum)
                {
                    tempImage.gameObject.SetActive(true);
                    tempImage.transform.localPosition = new Vector3((i - subfactor) * offsetX, tempImage.transform.localPosition.y, tempImage.transform.localPosition.z);
                }
                else
                {
                    tempImage.gameObject.SetActive(false);
                }
            }
        }

        // 设置自己拥有的升级所需材料。返回：钻石是否足够
        private bool setNeedGameObjects(IList<CharacterLevelOrGrowDataGoods> goodsList, int id)
        {
            // Only list ids 1 and 2 are handled; any other id leaves the frames untouched and
            // returns true. Only goods whose costType equals id are shown. A DIAMONDS-type good
            // has no frame, so it is skipped by the null check below.
            bool isEnoughDiamond = true;

            if (id == 1)
            {
                PlayerData playerData = PlayerInfo.instance.playerData;

                goldNeedFrame.SetActive(false);
                diamondNeedFrame.SetActive(false);
                ZuanNeedFrame.SetActive(false);
                IList<GameObject> lastGameObjects = new List<GameObject>();

                for (int i = 0; i < goodsList.Count; i++)
                {
                    CharacterLevelOrGrowDataGoods tempGoods = goodsList[i];
                    if (id != tempGoods.costType)
                    {
                        continue;
                    }
                    GameObject tempObject = null;
                    switch (tempGoods.type)
                    {

                        case LinesDefine.CURRENCY_TYPE.GOLDS:
                            // 金币
                            tempObject = goldNeedFrame;
                            goldText.text = "" + tempGoods.count;
                            goldText.color = Color.white;
                            // Red marks a cost above the balance; a cost equal to the balance
                            // stays white.
                            if (tempGoods.count > playerData.playerGolds)
                            {
                                goldText.color = Color.red;
                            }
                            break;
                        case LinesDefine.CURRENCY_TYPE.GERMS:
                            // 钻石
                            tempObject = diamondNeedFrame;
                            diamondText.text = "" + tempGoods.count;
                            diamondText.color = Color.white;
                            // Only this currency clears the returned flag.
                            if (tempGoods.count > playerData.playerGerms)
                            {
                                diamondText.color = Color.red;
                                isEnoughDiamond = false;
                            }
                            break;

                        case LinesDefine.CURRENCY_TYPE.VIRUS:
                            tempObject = ZuanNeedFrame;
                            ZuanText.text = "" + tempGoods.count;
                            ZuanText.color = Color.white;
                            if (tempGoods.count > playerData.playerVirus)
                            {
                                ZuanText.color = Color.red;
                            }
                            break;
                    }
                    if (tempObject == null)
                    {
                        continue;
                    }
                    lastGameObjects.Add(tempObject);
                    tempObject.SetActive(true);
                }

                //设置GameObject的位置
                if (lastGameObjects.Count == 1)
                {
                    GameObject first = lastGameObjects[0];
                    first.transform.localPosition = new Vector3(-216, 0, 0);
                    fengexian[0].transform.localPosition = Vector3.zero;
                    fengexian[1].gameObject.SetActive(false);

                }
                if (lastGameObjects.Count == 2)
                {
                    GameObject first = lastGameObjects[0];
                    GameObject second = lastGameObjects[1];
                    first.transform.localPosition = new Vector3(-216, 0, 0);
                    second.transform.localPosition = new Vector3(216, 0, 0);
                    BattledemandText.transform.localPosition = new Vector3(BattledemandText.transform.localPosition.x, 76f, 0);
                    fengexian[0].transform.localPosition = Vector3.zero;
                    fengexian[1].gameObject.SetActive(false);
                }
                if (lastGameObjects.Count == 3)
                {
                    GameObject first = lastGameObjects[0];
                    GameObject second = lastGameObjects[1];
                    GameObject third = lastGameObjects[2];
                    first.transform.localPosition = new Vector3(-216, 45, 0);
                    second.transform.localPosition = new Vector3(216, 45, 0);
                    third.transform.localPosition = new Vector3(-216, -84, 0);
                    BattledemandText.transform.localPosition = new Vector3(BattledemandText.transform.localPosition.x, 76f, 0);
                    fengexian[0].transform.localPosition = new Vector3(0, 35, 0);
                    fengexian[1].gameObject.SetActive(true);
                    fengexian[1].transform.localPosition = new Vector3(0, -103, 0);
                }

            }
            else if (id == 2)
            {

                // Same handling as the id 1 branch, so a change to one must be matched in the
                // other.
                goldNeedFrame.SetActive(false);
                diamondNeedFrame.SetActive(false);
                ZuanNeedFrame.SetActive(false);
                PlayerData playerData = PlayerInfo.instance.playerData;
                IList<GameObject> lastGameObjects = new List<GameObject>();

                for (int i = 0; i < goodsList.Count; i++)
                {
                    CharacterLevelOrGrowDataGoods tempGoods = goodsList[i];
                    if (id != tempGoods.costType)
                    {
                        continue;
                    }
                    GameObject tempObject = null;
                    switch (tempGoods.type)
                    {
                        case LinesDefine.CURRENCY_TYPE.GOLDS:
                            // 金币
                            tempObject = goldNeedFrame;
                            goldText.text = "" + tempGoods.count;
                            goldText.color = Color.white;
                            if (tempGoods.count > playerData.playerGolds)
                            {
                                goldText.color = Color.red;
                            }
                            break;
                        case LinesDefine.CURRENCY_TYPE.GERMS:
                            // 钻石
                            tempObject = diamondNeedFrame;
                            diamondText.text = "" + tempGoods.count;
                            diamondText.color = Color.white;
                            if (tempGoods.count > playerData.playerGerms)
                            {
                                diamondText.color = Color.red;
                                isEnoughDiamond = false;
                            }
                            break;

                        case LinesDefine.CURRENCY_TYPE.VIRUS:
                            tempObject = ZuanNeedFrame;
                            ZuanText.text = "" + tempGoods.count;
                            ZuanText.color = Color.white;
                            if (tempGoods.count > playerData.playerVirus)
                            {
                                ZuanText.color = Color.red;
                            }
                            break;
                    }
                    if (tempObject == null)
                    {
                        continue;
                    }
                    lastGameObjects.Add(tempObject);
                    tempObject.SetActive(true);
                }

                //设置GameObject的位置
                if (lastGameObjects.Count == 1)
                {
                    GameObject first = lastGameObjects[0];
                    first.transform.localPosition = new Vector3(-216, 0, 0);
                    fengexian[0].transform.localPosition = Vector3.zero;
                    fengexian[1].gameObject.SetActive(false);

                }
                if (lastGameObjects.Count == 2)
                {
                    GameObject first = lastGameObjects[0];
                    GameObject second = lastGameObjects[1];
                    first.transform.localPosition = new Vector3(-216, 0, 0);
                    second.transform.localPosition = new Vector3(216, 0, 0);
                    BattledemandText.transform.localPosition = new Vector3(BattledemandText.transform.localPosition.x, 76f, 0);
                    fengexian[0].transform.localPosition = Vector3.zero;
                    fengexian[1].gameObject.SetActive(false);
                }
                if (lastGameObjects.Count == 3)
                {
                    GameObject first = lastGameObjects[0];
                    GameObject second = lastGameObjects[1];
                    GameObject third = lastGameObjects[2];
                    first.transform.localPosition = new Vector3(-216, 45, 0);
                    second.transform.localPosition = new Vector3(216, 45, 0);
                    third.transform.localPosition = new Vector3(-216, -84, 0);
                    BattledemandText.transform.localPosition = new Vector3(BattledemandText.transform.localPosition.x, 76f, 0);
                    fengexian[0].transform.localPosition = new Vector3(0, 35, 0);
                    fengexian[1].gameObject.SetActive(true);
                    fengexian[1].transform.localPosition = new Vector3(0, -103, 0);
                }
            }
            return isEnoughDiamond;
        }

        // 设置左切换箭头和右切换按钮的显示
        private void setArrowsActive()
        {
            // Compares by reference against the ends of the list: the left arrow hides on the
            // first avatar and the right arrow on the last. The list must not be empty, or
            // indexing throws.
            leftArrow.gameObject.SetActive(showData.avatarDataNow != showData.enableShowAvatarDataList[0]);
            rightArrow.gameObject.SetActive(showData.avatarDataNow != showData.enableShowAvatarDataList[showData.enableShowAvatarDataList.Count - 1]);
        }

        //- 摆放父物体（宠物），生成子物体，调用角色对应avatar的数据创建宠物，子物体父物体。
        private void resetCharacterPrefabs(CharacterAvatarData avatarDataNow)
        {
            // Same reference means the same model, so repeated inits keep the existing instance
            // and its animation state.
            if (lastAvatarData == avatarDataNow)
            {
                return;
            }
            if (avatarGameObject != null)
            {
                // Destroy takes effect at the end of the frame, so the old model is still present
                // while the new one is built.
                Destroy(avatarGameObject);
            }
            if (avatarDataNow == null)
            {

            }
            else
            {
                GameObject model = PackAgeKeyDataList.GetInstance().GetPetPrefabsObjet(avatarDataNow.PetPrefab);
                avatarGameObject = Instantiate(model) as GameObject;
                // playLevelUpAnimation and playGrowUpAnimation call PetAnmitionNew on this model,
                // so the component is added whenever the prefab lacks it.
                if (avatarGameObject.transform.GetComponent<PetAnmitionNew>() == null)
                {
                    avatarGameObject.gameObject.AddComponent<PetAnmitionNew>();
                }
                avatarGameObject.transform.parent = avatarPosObj;
                avatarGameObject.transform.localScale = new Vector3(1, 1, 1);
                avatarGameObject.transform.localPosition = new Vector3(0, 0, -10);
                // The uniform scale of 1 set above is overwritten here; 110 is the scale that
                // remains.
                avatarGameObject.transform.localScale = new Vector3(110, 110, 110);
                // Each new model gets this handler, which re-enables the level-up button when the
                // "Win" animation completes.
                avatarGameObject.GetComponent<SkeletonAnimation>().state.Complete += animationCompleteDelegate;
                lastAvatarData = avatarDataNow;

            }
        }

        // 设置技能
        private void resetSkill()
        {
            // The skill is looked up by the pet's skillType; the description fills the bubble
            // text, and the icon drives skillScript.
            CharacterSkillData skillData = CharacterSkillList.GetInstance().GetPetSkill(showData.basicData.skillType);
            skillBubbleFrameText.text = skillData.skillDesc;
            skillScript.InitSkillNumber(skillData.skillIcon);
        }

        //- 播放动画！
        public void animationCompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            // Matches by the state's string form; only "Win" returns the model to "Stand" and
            // unlocks the level-up button.
            if (state.ToString().Equals("Win"))
            {
                avatarGameObject.GetComponent<SkeletonAnimation>().AnimationName = "Stand";
                levelUpButton.enabled = true;
            }
        }

        // 向左的箭头
        public void ClickLeftArrow()
        {
            // Scanning forward and keeping the last entry seen before the current one yields the
            // previous avatar. Example: list [A, B, C] with C current gives B.
            if (showData.avatarDataNow == showData.enableShowAvatarDataList[0])
            {
                return;
            }
            CharacterAvatarData tempAvatarData = null;

            for (int i = 0; i < showData.enableShowAvatarDataList.Count; i++)
            {
                CharacterAvatarData tempData2 = showData.enableShowAvatarDataList[i];
                if (tempData2 == showData.avatarDataNow)
                {
                    break;
                }
                else
                {
                    tempAvatarData = tempData2;
                }
            }

            // Rebuilds showData from the changed avatar ID, then redraws the whole board through
            // init.
            showData.playerCharacterData.avatarID = tempAvatarData.Id;
            showData.initData(showData.playerCharacterData);
            init(showData);
        }

        //  向右的按钮
        public void ClickRightArrow()
        {
            // Scanning backward from the end and keeping the last entry seen before the current
            // one yields the next avatar. Example: list [A, B, C] with A current gives B.
            if (showData.avatarDataNow == showData.enableShowAvatarDataList[showData.enableShowAvatarDataList.Count - 1])
            {
                return;
            }
            CharacterAvatarData tempAvatarData = null;
            for (int i = showData.enableShowAvatarDataList.Count - 1; i >= 0; i--)
            {
                CharacterAvatarData tempData2 = showData.enableShowAvatarDataList[i];
                if (tempData2 == showData.avatarDataNow)
                {
                    break;
                }
                else
                {
                    tempAvatarData = tempData2;
                }
            }
            showData.playerCharacterData.avatarID = tempAvatarData.Id;
            showData.initData(showData.playerCharacterData);
            init(showData);
        }

        // 点击升级按钮
        public void clickLevelUpButton()
        {
            // Without a connection the request is never sent, and a tip is shown instead.
            if (LinesDefine.IsConnnet == false)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000), "PlayerInfoUICanvas");
                return;
            }

            // A null levelData is treated the same as max level, because the level-up path reads
            // its goods list.
            if (showData.playerCharacterData.level >= showData.basicData.maxLevel || showData.levelData == null)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("已升到最高等级啦！", "PlayerInfoUICanvas");
                return;
            };

            // Stays disabled until animationCompleteDelegate, LevelUpCallBack failure,
            // CharBuyItemCallBack failure, or the diamond shortfall branch in Initdata re-enables
            // it.
            levelUpButton.enabled = false;
            if (isEnoughNeedGoods(showData.playerCharacterData) == false)
            {
                // On a shortfall the animation parent is hidden and a shop prefab opens under
                // CharacterInfo with the current level and list id. The shop uses the arrayList
                // this check just filled.
                levelOrGrowUpAniParent.gameObject.SetActive(false);
                GameObject shopboard = Instantiate(CharacterPrefabs) as GameObject;
                CharacterShop characterShop = shopboard.GetComponent<CharacterShop>();
                characterShop.StartShop(showData.playerCharacterData.level, showData.basicData.levelDataListId);
                GameObject character = GameObject.Find("CharacterInfo");
                shopboard.transform.SetParent(character.transform);
                shopboard.transform.localPosition = new Vector3(0, 0, 0);
                shopboard.transform.localScale = new Vector3(1, 1, 1);
                return;
            }



            PlayerData playerData = PlayerInfo.instance.playerData;

             
            RQOrderLevelUp tempRQ = new RQOrderLevelUp(showData.playerCharacterData.id);
            HttpManager.GetInstance().SendPost(tempRQ, new RPOrderLevelUp(LevelUpCallBack), true);
                


        }

        public void CharacterLevelupShop()
        {



        }

        // 进化的回调
        public void LevelUpCallBack(bool isSuc, object[] objs)
        {
            Debuger.Log("===========================" + isSuc);

            // Ends the loading indicator on both outcomes.
            NetLoading.GetInstance().EndLoading();
            if (isSuc)
            {

                PlayerData playerData = PlayerInfo.instance.playerData;
                // Captured before initData replaces levelData, so the deducted costs are those of
                // the level just completed.
                IList<CharacterLevelOrGrowDataGoods> goodsList = this.showData.levelData.goodsList;

                // The level is raised locally without waiting for server data. initData then
                // recomputes levelData and attack for the new level.
                showData.playerCharacterData.level += 1;



                // Deducts only goods whose costType matches the pet's list id, matching what
                // setNeedGameObjects showed.
                for (int i = 0; i < goodsList.Count; i++)
                {
                    CharacterLevelOrGrowDataGoods tempGoods = goodsList[i];
                    if (showData.basicData.levelDataListId != tempGoods.costType)
                    {
                        continue;
                    }
                    switch (tempGoods.type)
                    {
                        case LinesDefine.CURRENCY_TYPE.GOLDS:
                            playerData.playerGolds = playerData.playerGolds - tempGoods.count;
                            break;
                        case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                            playerData.playerDiamonds = playerData.playerDiamonds - tempGoods.count;
                            break;
                        case LinesDefine.CURRENCY_TYPE.GERMS:
                            playerData.playerGerms = playerData.playerGerms - tempGoods.count;
                            break;
                        case LinesDefine.CURRENCY_TYPE.VIRUS:
                            playerData.playerVirus = playerData.playerVirus - tempGoods.count;
                            break;
                    }
                }
                ResetNew();
                showData.initData(showData.playerCharacterData);
                init(showData);
                characterInListPanel.init(showData.basicData, characterInListPanel.parentTransform);
                WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Pet_LevelUp");
                playLevelUpAnimation();
                LevelUpAnimation();
                // Passes the new level and the per-level attack gain to the popup animation.
                SetLevelAnim(showData.playerCharacterData.level, showData.basicData.basicAttackAddPerLevel);
            }
            else
            {
                levelUpButton.enabled = true;
            }
            // Runs after both success and failure.
            PlayerInfo.instance.Synchronous();
        }

        private void SetLevelAnim(int lv, int attack)
        {
            // The popup is created under CharacterInfo, where init also placed the digits and
            // bubble.
            GameObject level = Resources.Load("GameDialog/LevelAnim") as GameObject;
            GameObject LevelAnim = Instantiate(level) as GameObject;

            Transform tt = GameObject.Find("CharacterInfo").transform;
            if (tt != null)
            {
                LevelAnim.transform.SetParent(tt);

            }
            LevelAnim.transform.localScale = Vector3.one;
            LevelAnim.transform.localPosition = Vector3.zero;
            LevelAnim.transform.localEulerAngles = Vector3.zero;
            LevelUpAnim lua = LevelAnim.GetComponent<LevelUpAnim>();
            lua.Init(lv, attack);
        }

        public bool isEnoughNeedGoods(PlayerCharacterData characterData)
        {
            // The two shop entries are read here because their pack sizes feed the quantity
            // formulas below.
            ShopDataVirus = ShopDataList.GetInstance().GetShopdata(38);
            ShopDataGerms = ShopDataList.GetInstance().GetShopdata(37);

            // List id 1 uses CharacterLevelList and id 2 uses CharacterLevelList1; the costs
            // looked up are those for the current level. Any other id skips both and depends only
            // on what arrayList already holds.
            if (showData.basicData.levelDataListId == 1)
            {
                CharacterLevelData levelData = CharacterLevelList.instance.getOneByLevel(characterData.level);
                if (levelData == null)
                {
                    return false;
                }
                PlayerData playerData = PlayerInfo.instance.playerData;
                IList<CharacterLevelOrGrowDataGoods> goodsList = levelData.goodsList;
                for (int i = 0; i < goodsList.Count; i++)
                {
                    CharacterLevelOrGrowDataGoods tempGoods = goodsList[i];
                    if (showData.basicData.levelDataListId != tempGoods.costType)
                    {
                        continue;
                    }
                    switch (tempGoods.type)
                    {
                        case LinesDefine.CURRENCY_TYPE.GOLDS:

                            // A gold shortfall queues shop item 1 and returns at once, so later
                            // goods are not checked. Example: needing 25000 with 3000 held gives
                            // 22000 / 10000 + 1 = 3.2, which truncates to 3.
                            if (tempGoods.count > playerData.playerGolds)
                            {

                                int totalNumInt = (int)(((float)((float)(tempGoods.count - playerData.playerGolds) / 10000) + 1));
                                BuyItemData tempBuyID = new BuyItemData(1, totalNumInt);
                                arrayList.Add(tempBuyID);
                                return false;

                            }
                            break;
                        case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                            // A diamond shortfall returns false without queueing anything.
                            if (tempGoods.count > playerData.playerDiamonds)
                            {
                                return false;
                            }
                            break;

                        case LinesDefine.CURRENCY_TYPE.VIRUS:
                            if (tempGoods.count > playerData.playerVirus)
                            {
                                // Ceiling division by pack size. Example: 7 short with packs of 5
                                // gives (7 + 4) / 5 = 2 packs.
                                int totalNum = (tempGoods.count - playerData.playerVirus + ShopDataVirus.Item_PropCount - 1) / ShopDataVirus.Item_PropCount;
                                BuyItemData tempBuyID = new BuyItemData(38, totalNum);
                                arrayList.Add(tempBuyID);
                            }
                            break;
                        case LinesDefine.CURRENCY_TYPE.GERMS:
                            if (tempGoods.count > playerData.playerGerms)
                            {
                                // Floor division plus one. Example: 10 short with packs of 5 gives
                                // 3 packs, one more than needed when the shortfall divides
                                // exactly.
                                int totalNum = (tempGoods.count - playerData.playerGerms) / ShopDataGerms.Item_PropCount + 1;
                                BuyItemData tempBuyID = new BuyItemData(37, totalNum);
                                arrayList.Add(tempBuyID);
                            }
                            break;
                    }
                }
            }

            else if (showData.basicData.levelDataListId == 2)
            {
                CharacterLevelData levelData = CharacterLevelList1.instance.getOneByLevel(characterData.level);
                if (levelData == null)
                {
                    return false;
                }
                PlayerData playerData = PlayerInfo.instance.playerData;
                IList<CharacterLevelOrGrowDataGoods> goodsList = levelData.goodsList;
                for (int i = 0; i < goodsList.Count; i++)
                {
                    CharacterLevelOrGrowDataGoods tempGoods = goodsList[i];
                    if (showData.basicData.levelDataListId != tempGoods.costType)
                    {
                        continue;
                    }
                    switch (tempGoods.type)
                    {
                        case LinesDefine.CURRENCY_TYPE.GOLDS:

                            if (tempGoods.count > playerData.playerGolds)
                            {

                                int totalNumInt = (int)(((float)((float)(tempGoods.count - playerData.playerGolds) / 10000) + 1));
                                BuyItemData tempBuyID = new BuyItemData(1, totalNumInt);
                                arrayList.Add(tempBuyID);
                                return false;

                            }
                            break;
                        case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                            if (tempGoods.count > playerData.playerDiamonds)
                            {
                                return false;
                            }
                            break;

                        case LinesDefine.CURRENCY_TYPE.VIRUS:
                            if (tempGoods.count > playerData.playerVirus)
                            {
                                int totalNum = (tempGoods.count - playerData.playerVirus + ShopDataVirus.Item_PropCount - 1) / ShopDataVirus.Item_PropCount;
                                BuyItemData tempBuyID = new BuyItemData(38, totalNum);
                                arrayList.Add(tempBuyID);
                            }
                            break;
                        case LinesDefine.CURRENCY_TYPE.GERMS:
                            if (tempGoods.count > playerData.playerGerms)
                            {
                                int totalNum = (tempGoods.count - playerData.playerGerms) / ShopDataGerms.Item_PropCount + 1;
                                BuyItemData tempBuyID = new BuyItemData(37, totalNum);
                                arrayList.Add(tempBuyID);
                            }
                            break;
                    }
                }
            }

            // True only when nothing is queued, including entries left from earlier calls.
            if (arrayList.Count == 0)
            {
                return true;
            }

            else
            {
                return false;
            }
        }

        public void Initdata(int _number)
        {
            Debuger.Log("===================" + JsonMapper.ToJson(arrayList));
            for (int i = 0; i < arrayList.Count; i++)
            {
                BuyItemData temp = arrayList[i] as BuyItemData;
                // Any queued gold item hands off to the gold flow and returns before the buy
                // request. The queue is kept and the animation parent stays hidden until
                // GoToGoldCallBack runs.
                if (temp.shopID == 1)
                {
                    MainMap_Change.changeInstance.bigmapminyesorno = false;
                    Transform tt = GameObject.Find("CharacterInfo").transform;
                    MainMap_Change.changeInstance.AddSweepstakePass1(tt, GoToGoldCallBack);

                    return;
                }
            }
            // _number is compared with the diamond balance. Too few diamonds re-enables the button
            // and shows a prompt without sending anything.
            if (_number > PlayerInfo.instance.playerData.playerDiamonds)
            {
                //增加判断，钻石不够
                levelUpButton.enabled = true;
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("钻石不足，请充值!", "PlayerInfoUICanvas");
            }
            else
            {
                // On success the buy request chains into the level-up request through
                // CharBuyItemCallBack.
                RQOrderBuyItem tempRQ = new RQOrderBuyItem(arrayList);

                HttpManager.GetInstance().SendPost(tempRQ, new RPOrderBuyItem(CharBuyItemCallBack), true);
            }

            // Runs whether the purchase was sent or refused, then empties the queue for the next
            // check.
            AnimationActive();

            arrayList.Clear();
        }


        public void GoToGoldCallBack()
        {
            // Redraws the cost frames from current balances, empties the queue and re-runs the
            // check to rebuild it. The returned result is not used.
            setNeedGameObjects(showData.levelData.goodsList, showData.basicData.levelDataListId);
            arrayList.Clear();
            isEnoughNeedGoods(showData.playerCharacterData);
        }

        public void AnimationActive()
        {
            levelOrGrowUpAniParent.gameObject.SetActive(true);

        }

        public void CharBuyItemCallBack(bool isSuc, object[] objs)
        {
            if (isSuc)
            {
                // A successful purchase sends the same level-up request as clickLevelUpButton, and
                // LevelUpCallBack ends the loading indicator.
                RQOrderLevelUp tempRQ = new RQOrderLevelUp(showData.playerCharacterData.id);
                HttpManager.GetInstance().SendPost(tempRQ, new RPOrderLevelUp(LevelUpCallBack), true);

            }
            else
            {
                levelUpButton.enabled = true;
                NetLoading.GetInstance().EndLoading();
            }


        }



        // 进化按钮
        public void clickGrowUpButton()
        {

            // A null growDataByLevel means no further step exists; a character level below
            // needPlayerLevel blocks the step with a prompt.
            if (showData.growDataByLevel == null)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("已突破到最高等级啦！", "PlayerInfoUICanvas");
                return;
            }
            if (showData.playerCharacterData.level < showData.growDataByLevel.needPlayerLevel)
            {
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("角色升至" + showData.growDataByLevel.needPlayerLevel + "级开启下一阶进化", "PlayerInfoUICanvas");
                return;
            }

            Debuger.Log("============clickGrowUpButton================");

            // The grow-up panel is sized to this board, placed beside it under the same parent at
            // z -20, and given a link back to this board.
            GameObject board = Instantiate(growUpPanel) as GameObject;
            CharacterGrowUpBoard script = board.GetComponent<CharacterGrowUpBoard>();
            script.resetShowWithData(showData);
            script.setSize((RectTransform)this.transform);
            script.transform.SetParent(this.transform.parent);
            script.transform.localPosition = new Vector3(0, 0, -20);
            script.transform.localScale = new Vector3(1, 1, 1);
            script.characterLevelUpBoard = this;

        }

        // 点击图鉴
        public void OnClickBook()
        {
            Debuger.Log("=============OnClickBook==============");
            // Swaps the level-up view for the detail view, which is initialized with the pet id
            // when it carries a CharacterInfo component.
            detailInfo.SetActive(true);
            book.gameObject.SetActive(false);
            LevelUp.gameObject.SetActive(false);
            CharacterInfo character = detailInfo.GetComponent<CharacterInfo>();
            if (character != null)
            {
                character.Init(showData.id);
            }

        }

        // 点击？
        public void OnClickBookUp()
        {
            // Reverses OnClickBook, restoring the level-up view and the book button.
            book.gameObject.SetActive(true);
            detailInfo.SetActive(false);
            LevelUp.gameObject.SetActive(true);
        }


        public void clickCloseButton()
        {
            // Destroying the board triggers OnDestroy, which restores the parent panel.
            Destroy(this.gameObject);
        }

        // 播放角色升级动画
        public void playLevelUpAnimation()
        {
            // The effect is created under levelOrGrowUpAniParent. The model needs the
            // PetAnmitionNew component that resetCharacterPrefabs adds.
            OneTimeSpineAni tempAni = Instantiate(levelOrGrowUpAnimation) as OneTimeSpineAni;
            tempAni.transform.parent = levelOrGrowUpAniParent;
            tempAni.transform.localPosition = new Vector3(0, 0, -42);
            tempAni.transform.localScale = new Vector3(86, 96, 82);
            tempAni.PlayerAnimation("levelup effect");
            tempAni.aniPlayerCallBack = levelUpAniOver;
            avatarGameObject.GetComponent<PetAnmitionNew>().PlayCharacterUpLevelAnimation();

        }

        void RefreshCompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            // Runs on every completion of the spine state once registered, switching to "levelup
            // stop".
            SkeletonAnimation character = skeleanimation.GetComponent<SkeletonAnimation>();
            character.AnimationName = "levelup stop";
        }
        // 升级特效播放动画结束
        public void levelUpAniOver()
        {

        }
        public void LevelUpAnimation()
        {
            // Each call adds RefreshCompleteDelegate again, so repeated level-ups register it more
            // than once on the same state.
            SkeletonAnimation character = skeleanimation.GetComponent<SkeletonAnimation>();
            character.AnimationName = "levelup";
            character.state.Complete += RefreshCompleteDelegate;
        }

        // 播放进化成功动画
        public void playGrowUpAnimation()
        {
            // Same setup as playLevelUpAnimation, with the "BreakThroughOK" animation, z -43 and a
            // smaller scale.
            OneTimeSpineAni tempAni = Instantiate(levelOrGrowUpAnimation) as OneTimeSpineAni;
            tempAni.transform.parent = levelOrGrowUpAniParent;
            tempAni.transform.localPosition = new Vector3(0, 0, -43);
            tempAni.transform.localScale = new Vector3(80, 95, 82);
            tempAni.PlayerAnimation("BreakThroughOK");
            tempAni.aniPlayerCallBack = levelUpAniOver;
            avatarGameObject.GetComponent<PetAnmitionNew>().PlayCharacterUpLevelAnimation();
        }

        public void OnDestroy()
        {
            // parents must have been assigned by whoever created the board. The bubble and tens
            // digit are destroyed here because init moved them out of this hierarchy.
            parents.gameObject.SetActive(true);
            ResetNew();
            Destroy(skillBubbleFrame.gameObject);
            Destroy(levelAnimation[0].gameObject);
            if (showData.id == 0)
            {
                GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 12);
            }
        }

    }

}
