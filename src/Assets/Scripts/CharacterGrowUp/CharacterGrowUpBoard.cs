/*
 * Drives the evolution panel for one character. resetShowWithData fills in the title, the current
 * and next star rows, the growth value, the avatar unlocked next and the cost frames.
 * ClickGrowUpButton re-checks the cost against the player's wallet and subtracts it, then raises
 * the stored star level and avatar. It then refreshes the parent levelling board and its list
 * entry, plays the parent's animation and destroys this panel. showData and characterLevelUpBoard
 * are set by whoever opens the panel and must be in place before the button is clicked; player
 * currencies come from the global PlayerInfo.instance.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using WelroTro.Character.LevelUp;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;


namespace WelroTro.Character.GrowUp
{
    /// <summary>
    /// 进化界面组件
    /// </summary>
    public class CharacterGrowUpBoard : MonoBehaviour
    {
        public Text titleText;
        public Image[] nowStarImageList;
        public Image[] nextStarImageList;

        public Text growValueText;
        public Text unlockAvatarText;
        
        public GameObject goldNeedFrame;
        public GameObject diamondNeedFrame;
        public GameObject germsNeedFrame;
        public GameObject virusNeedFrame;

        public Text goldNeedText;
        public Text diamondNeedText;
        public Text germsNeedText;
        public Text virusNeedText;

        public Button growUpButton;

        [HideInInspector]
		public CharacterAllData showData;
        public CharacterListPanel slidingPlan;
        private PetAnmitionNew petanimation;
        [HideInInspector]
        public CharacterLevelUpBoard characterLevelUpBoard; //父界面

        void Start()
        {
            
        }

        void Update()
        {
        
        }

        /// <summary>
        /// Stretches the panel to the given canvas rect and resets scale and local position, so it
        /// covers the whole canvas.
        /// </summary>
        public void setSize(RectTransform canvas)
        {
            this.transform.localScale = new Vector3(1, 1, 1);
            this.transform.localPosition = new Vector3(0, 0, 0);
            ((RectTransform)this.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, canvas.rect.width);
            ((RectTransform)this.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, canvas.rect.height);
        }


        public void resetShowWithData(WelroTro.Data.CharacterData.CharacterAllData data)
        {
            showData = data;
            titleText.text = data.basicData.name;

            setStarsPosition(data.playerCharacterData.starLevel, nowStarImageList, true);
            // The next row shows one star more than the current level.
            setStarsPosition(data.playerCharacterData.starLevel + 1, nextStarImageList, false);

            int growAttackPre = data.growbasicAttackAddPerLevel;
            // The second number is the increase, not the next total: 10 now and 15 next shows
            // 成长值：10 followed by a coloured +5.
            int growAttackNext = data.nextGrowbasicAttackAddPerLevel - growAttackPre;
            growValueText.text = "成长值：" + growAttackPre + "<color=#f9632d>+" + growAttackNext + "</color>";

            // Reads the avatar for the next grow level, so showData must carry one.
            unlockAvatarText.text = "解锁：" + data.avatarDataByNextGrowLevel.avatarName;

            bool isEnoughMaterials = setNeedGameObjects(data.growDataByLevel.goodsList);
        }

        /// <summary>
        /// Active stars are spaced 49 units apart starting at x = 0, going left for the current row
        /// and right for the next; 3 current stars sit at 0, -49 and -98. Stars at or beyond
        /// starNum are hidden.
        /// </summary>
        private void setStarsPosition(int starNum, Image[] stars, bool isNow = true)
        {
            int starStep = -49;
            if (!isNow)
            {
                starStep = 49;
            }
            for (int i = 0; i < stars.Length; i++)
            {
                if(i < starNum)
                {
                    stars[i].gameObject.SetActive(true);
                    stars[i].transform.localPosition = new Vector3(starStep * i, stars[i].transform.localPosition.y, stars[i].transform.localPosition.z);
                }
                else
                {
                    stars[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides all four cost frames, then shows one per listed currency, turning its amount red
        /// when the player holds less than required; exactly equal counts stay white.
        /// </summary>
        private bool setNeedGameObjects(IList<CharacterLevelOrGrowDataGoods> goodsList)
        {
            WelroTro.Data.PlayerData.PlayerData playerData = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData;
            this.goldNeedFrame.SetActive(false);
            this.diamondNeedFrame.SetActive(false);
            this.germsNeedFrame.SetActive(false);
            this.virusNeedFrame.SetActive(false);

            int showGoodsNum = 0;
            bool isEnough = true;
            for (int i = 0; i < goodsList.Count; i++)
            {
                WelroTro.Data.CharacterData.CharacterLevelOrGrowDataGoods goods = goodsList[i];
                GameObject tmpObj = null;
                // If a currency appears twice, its single frame is moved to the later slot and
                // shows the later count.
                switch (goods.type)
                {
                    case LinesDefine.CURRENCY_TYPE.GOLDS:
                        tmpObj = goldNeedFrame;
                        goldNeedText.color = Color.white;
                        goldNeedText.text = "" + goods.count;
                        if (goods.count > playerData.playerGolds)
                        {
                            goldNeedText.color = Color.red;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                        tmpObj = diamondNeedFrame;
                        diamondNeedText.color = Color.white;
                        diamondNeedText.text = "" + goods.count;
                        if (goods.count > playerData.playerDiamonds)
                        {
                            diamondNeedText.color = Color.red;
                            isEnough = false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.GERMS:
                        tmpObj = germsNeedFrame;
                        germsNeedText.color = Color.white;
                        germsNeedText.text = "" + goods.count;
                        if (goods.count > playerData.playerGerms)
                        {
                            germsNeedText.color = Color.red;
                            isEnough = false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.VIRUS:
                        tmpObj = virusNeedFrame;
                        virusNeedText.color = Color.white;
                        virusNeedText.text = "" + goods.count;
                        if (goods.count > playerData.playerVirus)
                        {
                            virusNeedText.color = Color.red;
                            isEnough = false;
                        }
                        break;
                }

                // Currency types outside the four cases do not take a layout slot.
                if (tmpObj == null)
                {
                    continue;
                }

                tmpObj.SetActive(true);
                // Frames fill a two-column grid in list order: slot 0 at (-110, -55), slot 1 at
                // (110, -55), slot 2 at (-110, -115), slot 3 at (110, -115).
                int posX = showGoodsNum % 2 * 220 - 110;
                int posY = showGoodsNum / 2 * (-60) - 55;
                tmpObj.transform.localPosition = new Vector3(posX, posY, 0);

                ++showGoodsNum;
            }

            return isEnough;
        }

        /// <summary>
        /// 点击进化按钮
        /// </summary>
        public void ClickGrowUpButton()
        {
            // The check reads the grow table for the character's current star level, not the list
            // shown on the board.
            bool isEnough = isEnoughNeedGoods(showData.playerCharacterData);
            if (!isEnough)
            {
                // Nothing is deducted when any material is short; the prompt is shown on
                // PlayerInfoUICanvas.
                SystemPopUpBox.GetInstance().ShowPromptInfoBg("请收集到足够的材料再进化!", "PlayerInfoUICanvas");
                return;
            }
            //进化  扣钱
            WelroTro.Data.PlayerData.PlayerData playerData = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData;
            // Each currency is reduced by its listed count; other types are ignored.
            IList<CharacterLevelOrGrowDataGoods> goodsList = showData.growDataByLevel.goodsList;
            for (int i = 0; i < goodsList.Count; i++)
            {
                CharacterLevelOrGrowDataGoods goods = goodsList[i];
                switch (goods.type)
                {
                    case LinesDefine.CURRENCY_TYPE.GOLDS:
                        playerData.playerGolds -= goods.count;
                        break;
                    case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                        playerData.playerDiamonds -= goods.count;
                        break;
                    case LinesDefine.CURRENCY_TYPE.GERMS:
                        playerData.playerGerms -= goods.count;
                        break;
                    case LinesDefine.CURRENCY_TYPE.VIRUS:
                        playerData.playerVirus -= goods.count;
                        break;
                }
            }

            //进化
            WelroTro.Data.PlayerData.PlayerCharacterData nextData = WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.getOneByID(showData.id);
            // The stored player record is changed in place, then showData.initData rebuilds the
            // derived values from it, so the parent board refreshed next sees the new star level
            // and avatar.
            nextData.starLevel++;
            nextData.avatarID = showData.avatarDataByNextGrowLevel.Id;

            showData.initData(nextData);

            // The parent board and its list entry are refreshed before the animation plays and
            // before this panel destroys itself.
            characterLevelUpBoard.init(showData);
            characterLevelUpBoard.characterInListPanel.init(showData.basicData, characterLevelUpBoard.characterInListPanel.parentTransform);

            characterLevelUpBoard.playGrowUpAnimation();

            ClickCloseButton();
        }

        /// <summary>
        /// Returns false when no grow entry exists for the character's id and current star level,
        /// or as soon as any listed currency exceeds the player's balance. An equal balance is
        /// enough, and an empty list returns true.
        /// </summary>
        public static bool isEnoughNeedGoods(PlayerCharacterData characterData)
        { 
            CharacterGrowDataByLevel growInfo = CharacterGrowList.instance.getOneByCharacterIdAndStarLevel(characterData.id, characterData.starLevel);
            if (growInfo == null)
            {
                return false;
            }
            IList<CharacterLevelOrGrowDataGoods> goodsList = growInfo.goodsList;
            WelroTro.Data.PlayerData.PlayerData playerData = WelroTro.Data.PlayerData.PlayerInfo.instance.playerData;
            for (int i = 0; i < goodsList.Count; i++)
            {
                CharacterLevelOrGrowDataGoods goods = goodsList[i];
                switch (goods.type)
                {
                    case LinesDefine.CURRENCY_TYPE.GOLDS:
                        if (goods.count > playerData.playerGolds)
                        {
                            return false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.DIAMONDS:
                        if (goods.count > playerData.playerDiamonds)
                        {
                            return false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.GERMS:
                        if (goods.count > playerData.playerGerms)
                        {
                            return false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.VIRUS:
                        if (goods.count > playerData.playerVirus)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Only destroys the panel; it is also the last step of a successful evolution.
        /// </summary>
        public void ClickCloseButton()
        {
            GameObject.Destroy(this.gameObject);
        }
    }
}
