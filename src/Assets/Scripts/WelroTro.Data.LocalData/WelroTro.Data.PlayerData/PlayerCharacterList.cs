/*
 * Keeps the player's owned characters in memory, loads them from local save storage and writes
 * them back as one text record per line, and answers lookups by id, color and fighting state. When
 * a character is acquired, newOne adds and flags the entry, and isNewChange and isHaveNew
 * recompute the badge state from GetShowNewCharacter and push it to a RoleIcon. ShowNewCharacter
 * spawns the reveal popup, and the cache list lets several acquisitions collapse into a single
 * popup. init must run before lookups can see saved characters, and saveData only writes when
 * isChange is set or the save is forced. The level-up and star-up checks compare configured costs
 * against the player's balances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using WelroTro.Data.CharacterData;

namespace WelroTro.Data.PlayerData
{
    public class PlayerCharacterList
    {
        /// <summary>
        /// Owned characters in insertion order; every lookup returns the first entry with a
        /// matching id, and newOne refuses an id that is already present.
        /// </summary>
        private List<PlayerCharacterData> characterList = new List<PlayerCharacterData>();

        /// <summary>
        /// Characters waiting for a reveal popup; SetCacheCharacterData fills it and
        /// ShowCacheCharacterData empties it.
        /// </summary>
        private List<PlayerCharacterData> characterCachList = new List<PlayerCharacterData>();

        /// <summary>
        /// Dirty flag for saveData, which clears it; this class only reads and clears it, so code
        /// that edits characters must raise it for a normal save to write.
        /// </summary>
        public bool isChange = false;
        private bool _isHaveNew = false;
        public bool isHaveNew
        {
            get
            {
                // The getter ignores the stored field and recomputes it on every read;
                // GetShowNewCharacter may also call the setter, which refreshes the badge.
                var listData = GetShowNewCharacter();
                if(listData.Count > 0)
                {
                    _isHaveNew = true;
                }
                else
                {
                    _isHaveNew = false;
                }

                return _isHaveNew;
            }
            set
            {
                _isHaveNew = value;

                // If the "AttachmentButton" object or its RoleIcon is missing, only the field
                // changes and no badge is updated.
                GameObject attObj = GameObject.Find("AttachmentButton");
                if (attObj != null)
                {
                    RoleIcon roleIcon = attObj.GetComponent<RoleIcon>();
                    if (roleIcon != null)
                    {
                        roleIcon.SetRoleState(_isHaveNew);
                    }
                }
            }
        }
        private bool _isNewChange = false;
        public bool isNewChange
        {
            get{return _isNewChange;}
            set
            {
                _isNewChange = value;
                // The assigned value is only stored; badge state comes from the current list.
                // Setting false while any entry still has isCanLevelUp leaves the badge on.
                var listData = GetShowNewCharacter();
                if (listData.Count > 0)
                {
                    isHaveNew = true;
                }
                else
                {
                    isHaveNew = false;
                }
            }
        }

        public void init()
        {
            string data = WelrotroSave.GetString("PLAYER_CHARATER_DATA_SAVED");
            // An empty saved string means nothing was saved, and the list is left unchanged.
            if (data.Equals(string.Empty))
            {
                return;
            }

            // Both line-ending styles are turned into '\r' before splitting, so "a\r\nb\nc"
            // becomes "a\rb\rc" and then the lines a, b and c.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            string[] lines = data.Split('\r');

            for (int i = 0; i < lines.Length; i++)
            {
                // Lines for which create returns null are skipped, so unreadable records drop out
                // without stopping the load.
                PlayerCharacterData playerCharacterData = PlayerCharacterData.create(lines[i], this);
                if (playerCharacterData == null)
                {
                    continue;
                }
                characterList.Add(playerCharacterData);
            }
        }

        //缓存一下角色数据
        public void SetCacheCharacterData(PlayerCharacterData charaterData)
        {
            // Null entries are rejected so the cache methods can read .id without checks.
            if(charaterData == null)
            {
                Debuger.LogError("SetCacheCharacterData charaterData == null !");
                return;
            }

            characterCachList.Add(charaterData);
        }

        //显示缓存中的角色，先进先出，最后出来的展示，其他的全部抛弃掉
        public void ShowCacheCharacterData()
        {
            if(characterCachList == null || characterCachList.Count == 0)
            {
                return;
            }

            // A null last entry returns without clearing, so the cache is kept.
            if(characterCachList[characterCachList.Count - 1] == null)
            {
                return;
            }

            // Only the most recently cached character is shown and Clear discards the rest: with
            // cached ids 3, 7, 9 the popup is for 9 and the cache ends empty.
            ShowNewCharacter(characterCachList[characterCachList.Count - 1].id);

            characterCachList.Clear();
        }

        //移除缓存中某个角色
        public void RemoveCacheCharacter(int id)
        {
            if(characterCachList == null || characterCachList.Count == 0)
            {
                return;
            }

            // Only the first entry with this id is removed, and the order of the others is kept.
            for(int i = 0; i < characterCachList.Count; i++)
            {
                if(characterCachList[i].id == id)
                {
                    characterCachList.RemoveAt(i);
                    return;
                }
            }
        }

        public void ShowNewCharacter(int roleId, Transform parent = null, CGetRole.GetRoleDelegate getRoleDelegate = null)
        {
            // Only owned characters get a popup; an unknown id does nothing.
            PlayerCharacterData data = getOneByID(roleId);
            if (data == null)
            {
                return;
            }
            GameObject prefab = Resources.Load("GameDialog/NewRole") as GameObject;
            GameObject roleObj = GameObject.Instantiate(prefab) as GameObject;

            if(parent == null)
            {
                // With no parent given, the canvas object is found by name.
                parent = GameObject.Find("PlayerInfoUICanvas").transform;
            }

            if (parent != null)
            {
                // SetParent keeps the world position, so the next lines reset the local transform
                // to place the popup at the parent's origin with unit scale and no rotation.
                roleObj.transform.SetParent(parent);
            }

            Canvas canvas = parent.GetComponent<Canvas>();
            roleObj.transform.localScale = Vector3.one;
            roleObj.transform.localPosition = Vector3.zero;
            roleObj.transform.localEulerAngles = Vector3.zero;

            CGetRole cGetRole = roleObj.GetComponent<CGetRole>();
            // The popup sorts one above the parent canvas so it draws on top, for example order 5
            // gives 6; a parent without a Canvas gives 0.
            if (canvas != null)
            {
                cGetRole.Init(data, getRoleDelegate, canvas.sortingOrder + 1);
            }
            else
            {
                cGetRole.Init(data, getRoleDelegate, 0);
            }
        }

        public void ClearCharacterList()
        {
            // Only owned entries are cleared; the cache and flags are untouched, and a later
            // forced or dirty save writes an empty string.
            characterList.Clear();
        }

        public void saveData(bool isforce = false)
        {
            // This is a no-op unless the data is dirty or the save is forced; the flag is cleared
            // before writing.
            if (!isChange && !isforce)
            {
                return;
            }

            isChange = false;

            string data = string.Empty;

            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData playerCharacterData = characterList[i];
                // The separator goes only between entries, giving "A\rB\rC", which init splits
                // back; an empty list saves an empty string, which init reads as nothing saved.
                if (i != 0)
                {
                    data += '\r';
                }
                data += playerCharacterData.toSaveDataString();
            }

            WelrotroSave.SetString("PLAYER_CHARATER_DATA_SAVED", data, true);
        }

        public void newOne(int id)
        {
            CharacterBasicData basicData = CharacterBasicList.instance.getOneById(id);
            // Ids missing from the character configuration are ignored, and the loop below ignores
            // ids already owned.
            if (basicData == null)
            {
                return;
            }

            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData playerCharacterData = characterList[i];
                if (playerCharacterData.id == id)
                {
                    return;
                }
            }

            // The lookup matches on id alone; when no entry exists, a fresh one is created with
            // the configured avatar.
            var tempCharaData = GetCharacterDataById(id,basicData.avatarId);
            if (tempCharaData == null)
            {
                tempCharaData = PlayerCharacterData.create(id, basicData.avatarId, this);
            }

            characterList.Add(tempCharaData);

            //判断战斗中的角色
            PlayerCharacterData fightingChar = getIsFightingCharacterByColor(basicData.color);
            // The first owned character of a color becomes the fighting one; later characters of
            // that color stay out.
            if(fightingChar == null)
            {
                setIsFighting(id);
            }

            // 是否可升级
            if(isEnoughNeedGoods(tempCharaData))
            {
                tempCharaData.isCanLevelUp = true;
            }

            // 获得角色，显示面板变化
            if(PlayerInfo.instance.IsLogin)
            {
                // isNew is only raised while logged in, so characters granted before login do not
                // count as new.
                tempCharaData.isNew = true;
            }

            // Assigning isNewChange recomputes the badge from the whole list.
            isNewChange = true;        
        }

        /// <summary>
        ///  Add A New Character to The Player Account
        /// </summary>
        /// <param name="id"></param>
        public void newOneAndShow(int id)
        {
            newOne(id);
            // The popup also appears for an id that was already owned, because ShowNewCharacter
            // only needs the entry to exist.
            if(PlayerInfo.instance.IsLogin)
            {
                ShowNewCharacter(id);
            }
        }

        public List<PlayerCharacterData> GetShowNewCharacter()
        {
            List<PlayerCharacterData> list = new List<PlayerCharacterData>();

            for (int i = 0; i < characterList.Count; i++)
            {
                var data = characterList[i];
                // An entry counts for the badge when it is newly acquired or can level up.
                if(data.isNew || data.isCanLevelUp)
                {
                    list.Add(data);
                }
            }

            if(list.Count > 0)
            {
                // This only ever raises the badge, on the list held by PlayerInfo; clearing
                // happens through isHaveNew's getter or setter.
                PlayerInfo.instance.characterList.isHaveNew = true;
            }

            return list;
        }

        private PlayerCharacterData GetCharacterDataById(int _id,int _avatarID)
        {
            // _avatarID plays no part in the match; the first entry with _id is returned, or null.
            PlayerCharacterData playerCharacterData = null;
            for(int i=0; i< characterList.Count;i++)
            {
                var data = characterList[i];
                if(data.id == _id)
                {
                    playerCharacterData = data;
                    return playerCharacterData;
                }
            }

            return null;
        }


        public List<PlayerCharacterData> getAllList()
        {
            // Returns a new list holding the same entries: adding or removing on the result leaves
            // the owned list alone, but edits to an entry are shared.
            List<PlayerCharacterData> list = new List<PlayerCharacterData>();
            list.AddRange(characterList);

            return list;
        }

        //获取上场的角色列表
        public List<PlayerCharacterData> getAllIsFightingList()
        {
            List<PlayerCharacterData> list = new List<PlayerCharacterData>();

            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData playerCharacterData = characterList[i];
                // Entries set through setIsFighting give at most one fighting character per color.
                if (playerCharacterData.isFighting)
                {
                    list.Add(playerCharacterData);
                }
            }

            return list;
        }

        public List<PlayerCharacterData> getAllByColor(BlockColorType.BLOCK_COLOR color)
        {
            List<PlayerCharacterData> list = new List<PlayerCharacterData>();

            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData playerCharacterData = characterList[i];
                CharacterBasicData basicData = CharacterBasicList.instance.getOneById(playerCharacterData.id);
                // Owned characters with no configuration entry are left out rather than matched.
                if (basicData == null)
                {
                    continue;
                }

                if (basicData.color != color)
                {
                    continue;
                }

                list.Add(playerCharacterData);
            }

            return list;
        }

        public PlayerCharacterData getOneByID(int id)
        {
            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData playerCharacterData = characterList[i];
                if (playerCharacterData.id == id)
                {
                    return playerCharacterData;
                }
            }

            return null;
        }

        public int getLevelByID(int id)
        {
            // 0 is returned for an unowned id, so callers can't tell that apart from a real level
            // 0.
            PlayerCharacterData playerCharacterData = getOneByID(id);
            if (playerCharacterData == null)
            {
                WelrotroLog.Debug("Player Character Data Has Not Found! ID Is " + id);
                return 0;
            }

            return playerCharacterData.level;
        }

        public List<PlayerCharacterData> getIsFightingCharacterList()
        {
            List<PlayerCharacterData> result = new List<PlayerCharacterData>();

            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData tempCharaData = characterList[i];
                if (tempCharaData.isFighting)
                {
                    result.Add(tempCharaData);
                }
            }

            return result;
        }

        /// <summary>
        /// 重置new属性为false
        /// </summary>
        public void ResetNew()
        {
            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData tempData = characterList[i];
                // Only isNew is cleared; isCanLevelUp stays, so a later isHaveNew read can still
                // return true.
                if (tempData.isNew == true)
                {
                    tempData.isNew = false;
                }
            }

            // Pushes false to the badge now, regardless of level-up flags.
            isHaveNew = false;
        }

        public PlayerCharacterData getIsFightingCharacterByColor(BlockColorType.BLOCK_COLOR color)
        {
            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData playerCharacterData = characterList[i];
                // The first fighting entry of the color in list order wins; null entries and
                // benched ones are skipped.
                if (playerCharacterData == null || playerCharacterData.isFighting == false)
                {
                    continue;
                }

                CharacterBasicData basicData = CharacterBasicList.instance.getOneById(playerCharacterData.id);
                if (basicData == null)
                {
                    continue;
                }

                if (basicData.color != color)
                {
                    continue;
                }

                return playerCharacterData;
            }

            return null;
        }

        public void SetIsCanLevelUp()
        {
            for (int i = 0; i < characterList.Count; i++)
            {
                PlayerCharacterData tempCharacterData = characterList[i];
                // Every entry is recomputed, including turning flags off, and then the badge is
                // refreshed once.
                tempCharacterData.isCanLevelUp = isEnoughNeedGoods(tempCharacterData);
            }

            isNewChange = true;
        }

        public bool IsStarNeedEnough(PlayerCharacterData characterData)
        {
            CharacterBasicData basicData = CharacterBasicList.instance.getOneById(characterData.id);
            // A character already at its maximum star can't star up.
            if (characterData.starLevel >= basicData.maxStar)
            {
                return false;
            }

            bool lowMettle = true;
            bool lowCurrency = true;
            bool dataFragment = true;
            // The next star picks the row: starLevel 1 gives nextStar 2, so starNeedLv[1],
            // needCurrency twoStarUpNum[0] of item twoStarUpNeed[0], and needMetal
            // twoStarUpNum[1].
            int nextStar = characterData.starLevel + 1;
            int needLevel = 1;
            int needCurrency = 0;
            int needMetal = 0;
            int requiredId = 0;
            switch (nextStar)
            {
                case 1:
                    needLevel = basicData.starNeedLv[0];
                    needCurrency = basicData.oneStarUpNum[0];
                    requiredId = basicData.oneStarUpNeed[0];
                    needMetal = basicData.oneStarUpNum[1];
                    break;
                case 2:
                    needLevel = basicData.starNeedLv[1];
                    needCurrency = basicData.twoStarUpNum[0];
                    requiredId = basicData.twoStarUpNeed[0];
                    needMetal = basicData.twoStarUpNum[1];
                    break;
                case 3:
                    needLevel = basicData.starNeedLv[2];
                    needCurrency = basicData.threeStarUpNum[0];
                    requiredId = basicData.threeStarUpNeed[0];
                    needMetal = basicData.threeStarUpNum[1];
                    break;
                case 4:
                    needLevel = basicData.starNeedLv[3];
                    needCurrency = basicData.fourStarUpNum[0];
                    requiredId = basicData.fourStarUpNeed[0];
                    needMetal = basicData.fourStarUpNum[1];
                    break;
                default:
                    // A nextStar above 4 keeps the defaults: level 1, no costs and item id 0.
                    break;
            }
            // lowMettle stays true only when the character's level reaches needLevel.
            if (characterData.level < needLevel)
            {
                lowMettle = false;
            }

            // lowCurrency compares the player's golds with needMetal, taken from index 1 of the
            // cost row.
            if (PlayerInfo.instance.playerData.playerGolds < needMetal)
            {
                lowCurrency = false;
            }


            // The owned count (BuyNumber) of item requiredId must cover needCurrency, and a
            // missing item record fails the check.
            PropCkData propCkData = PropCkDataList.GetInstance().GetPropCkdata(requiredId);
            if (propCkData != null)
            {
                if (propCkData.BuyNumber < needCurrency)
                {
                    dataFragment = false;
                }
            }
            else
            {
                dataFragment = false;
            }

            // All three conditions must hold.
            return lowMettle && lowCurrency && dataFragment;

        }

        public bool isEnoughNeedGoods(PlayerCharacterData characterData)
        {
            CharacterBasicData basic = CharacterBasicList.instance.getOneById(characterData.id);
            if (characterData == null || basic == null)
            {
                return false;
            }

            // A character at its maximum level can't level up.
            if (characterData.level >= basic.maxLevel)
            {
                return false;
            }

            PlayerData playerData = PlayerInfo.instance.playerData;

            // The costs come from the level table row for the character's current level.
            IList<CharacterLevelOrGrowDataGoods> goodsList = this.GetGoodList(characterData);
            if (goodsList == null || goodsList.Count == 0)
            {
                return false;
            }

            for (int j = 0; j < goodsList.Count; j++)
            {
                CharacterLevelOrGrowDataGoods characterLevelOrGrowDataGoods = goodsList[j];
                // Only goods whose costType equals the character's level table id are checked;
                // others are skipped.
                if(basic.levelDataListId != characterLevelOrGrowDataGoods.costType)
                {
                    continue;
                }
                // Any single shortfall fails the check, and types other than these three are
                // ignored: a 500-gold cost against 300 golds returns false.
                switch (characterLevelOrGrowDataGoods.type)
                {
                    case LinesDefine.CURRENCY_TYPE.GOLDS:
                        if (characterLevelOrGrowDataGoods.count > playerData.playerGolds)
                        {
                            return false;
                        }
                        break;

                    case LinesDefine.CURRENCY_TYPE.VIRUS:
                        if (characterLevelOrGrowDataGoods.count > playerData.playerVirus)
                        {
                            return false;
                        }
                        break;
                    case LinesDefine.CURRENCY_TYPE.GERMS:
                        if (characterLevelOrGrowDataGoods.count > playerData.playerGerms)
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }
            }

            return true;
        }

        private IList<CharacterLevelOrGrowDataGoods> GetGoodList(PlayerCharacterData characterData)
        {
            if(characterData == null)
            {
                return null;
            }

            CharacterBasicData basicData = CharacterBasicList.instance.getOneById(characterData.id);

            // levelDataListId 1 reads CharacterLevelList and 2 reads CharacterLevelList1; any
            // other value returns null, so isEnoughNeedGoods returns false.
            if (basicData.levelDataListId == 1)
            {
                CharacterLevelData levelData = CharacterLevelList.instance.getOneByLevel(characterData.level,true);
                if (levelData != null)
                {
                    return levelData.goodsList;
                }
            }
            else if (basicData.levelDataListId == 2)
            {
                CharacterLevelData data = CharacterLevelList1.instance.getOneByLevel(characterData.level, true);
                if (data != null)
                {
                    return data.goodsList;
                }
            }

            return null;
        }


        public bool isStarUpNeedEnough(PlayerCharacterData characterData)
        {
            return true;
        }

        public void changeIsNew(int id,bool isNew = false)
        {
            PlayerCharacterData playerCharacterData = getOneByID(id);
            if (playerCharacterData == null)
            {
                WelrotroLog.Debug("Player Character Data Has Not Found! ID Is " + id);
                return;
            }

            // The default of false clears the flag; isNewChange then refreshes the badge.
            playerCharacterData.isNew = isNew;

            isNewChange = true;
        }

        public void setAvatarID(int id, int avatarID)
        {
            PlayerCharacterData playerCharacterData = getOneByID(id);
            if (playerCharacterData == null)
            {
                WelrotroLog.Debug("Player Character Data Has Not Found! ID Is " + id);
                return;
            }

            // Only memory changes here; isChange is not raised, so saveData skips this unless it
            // is forced or the flag is set elsewhere.
            playerCharacterData.avatarID = avatarID;
        }

        public void setIsFighting(int id)
        {
            PlayerCharacterData playerCharacterData = getOneByID(id);
            if (playerCharacterData == null)
            {
                return;
            }

            CharacterBasicData basicData = CharacterBasicList.instance.getOneById(id);
            // Ids without configuration have no color, so they can't be made fighting.
            if (basicData == null)
            {
                return;
            }

            //减掉原先颜色的状态
            PlayerCharacterData lastData = getIsFightingCharacterByColor(basicData.color);
            // The previous fighter of the same color is benched, keeping one per color; if it is
            // this character, the next line sets it again.
            if (lastData != null)
            {
                lastData.isFighting = false;
            }

            playerCharacterData.isFighting = true;
        }
    }
}
