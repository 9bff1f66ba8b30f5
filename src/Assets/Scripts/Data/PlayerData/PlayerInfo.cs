/*
 * Holds the process-wide player state in a lazily created singleton. On first access it forces the
 * static data tables to load, then builds the player's PlayerData and character list. Synchronous
 * gathers pending local changes into command-tagged batches and hands them all to the PHP sync
 * client in one call. Other members apply rewards by item ID, grant energy over elapsed time,
 * handle third-party login and logout, and clear saved guide and story progress. Because the
 * constructor touches many table singletons, the first read of instance can trigger all of their
 * file loads.
 */
using System;
using System.Collections;
using System.Text;
using WelroTro.HttpCommand;
using WelroTro.Data;
using UnityEngine;


namespace WelroTro.Data.PlayerData
{
    public class PlayerInfo
    { 

        /// <summary>
        /// Set once when the singleton is constructed; nothing in this class updates it afterwards.
        /// </summary>
        public System.DateTime dataTime = System.DateTime.Now;

        public PlayerData playerData;
        /// <summary>
        /// Replaced as a whole by InitCharacterList.
        /// </summary>
        public PlayerCharacterList characterList;

        public bool IsLogin;

        private static PlayerInfo _instance = null;
        
        /// <summary>
        /// Creates the singleton on first read, which runs the constructor and every table load it
        /// triggers.
        /// </summary>
        public static PlayerInfo instance
        {
            get {
                if(_instance==null)
                {
                    _instance = new PlayerInfo();
                }
                return _instance;
            }
        }

        public PlayerInfo()
        {
            // Each GetInstance call forces that table singleton to exist and load now, in this
            // order, before player data is built.
            LuckDrawDataList.GetInstance();
            PropDataList.GetInstance();
            PropCkDataList.GetInstance();
            StoreDataList.GetInstance();
            PackAgeKeyDataList.GetInstance();
            PackAgeDataList.GetInstance();
            PackPathDataList.GetInstance();
            LoadBattlMapDataList.Getinstance();
            LevelRecordDataList.GetInstance();
            VipDataList.GetInstance();
            TaskDataList.GetInstance();

            // PlayerData is constructed and then set up with init before the character list is
            // built.
            playerData = new PlayerData();
            playerData.init();

            InitCharacterList();
        }

        #region //物品初始化
        /// <summary>
        /// Discards the current list object and builds and initializes a new one.
        /// </summary>
        public void InitCharacterList()
        {
            characterList = new PlayerCharacterList();
            characterList.init();
        }
        #endregion

        public void SetCachCharacter()
        {
        }
        /// <summary>
        /// 重置人物列表
        /// </summary>
        public void ResetCharacterList()
        {
            int up;
        }



        /// <summary>
        /// Adds one character to the current list by its number.
        /// </summary>
        private void NewSingleCharacer(int _num)
        {
            characterList.newOne(_num);
        }

        #region ==== 同步数据 ====


        /// <summary>
        /// 同步，打包发送本地数据
        /// </summary>
        
        public void Synchronous(CommandDelegateGameCallBack gameEventCallBack = null, bool isBattlePauseState=false)
        {
            //记录需要同步的数据            
            ArrayList synchronousList = new ArrayList();

            //整理需要同步的数据
            ArrayList arr_item = new ArrayList();
            //整理增加物品的数据
            {
                PropCkData ckdata;
                // Only entries with a nonzero UseNumber become sync items; each carries the item
                // ID and the uses counted since the last successful sync.
                for (int item = 0; item < PropCkDataList.GetInstance().PropCkList.Count; item++)
                {
                    ckdata = (PropCkData)PropCkDataList.GetInstance().PropCkList[item];
                    if (ckdata.UseNumber == 0) continue;
                    HttpUsePropData httpData = new HttpUsePropData(ckdata.ItemID, ckdata.UseNumber);
                    arr_item.Add(httpData);
                }
            }
            //合成使用物品数据
            HttpSynchronousArrayData itemdata = new HttpSynchronousArrayData();
            // The used-items batch is added only when at least one item has uses, so no empty
            // batch is sent under this command.
            if (arr_item.Count > 0)
            {
                itemdata.CommandID = (int)sHttpCommandID.Command_OwnedAdd;
                itemdata.data = arr_item;
                synchronousList.Add(itemdata);
            }

            //合成购买物品数据
            HttpSynchronousArrayData buyPropData = new HttpSynchronousArrayData();

            

            //新手引导阶段数据
            HttpSynchronousArrayData guideData = new HttpSynchronousArrayData();          
            // Guide progress is sent only once it differs from the default guide state.
            if (!GuideDataManager.instance.ISDefaultGuideData())
            {
                guideData.CommandID = (int)sHttpCommandID.Command_GuideRecord;
                guideData.data = GuideTriggerManager.instance.GetHttpGuideData();
                synchronousList.Add(guideData);
            }

            //合成能量变化
            HttpSynchronousArrayData energyData = new HttpSynchronousArrayData();
            if (playerData.playerUsedEnergy > 0)
            {
            }
          
            //同步主线进度相关数据
            HttpSynchronousArrayData mainRecordData = new HttpSynchronousArrayData();
            // Main-line records are sent only when at least one exists; the copy-level and
            // time-mode lists below follow the same rule.
            if(LevelRecordDataList.GetInstance().LevelRecordList.Count > 0)
            {
                mainRecordData.CommandID = (int)sHttpCommandID.Command_UpdateLevel;
                mainRecordData.data = LevelRecordDataList.GetInstance().LevelRecordList;
                synchronousList.Add(mainRecordData);
            }

            //同步副本进度相关数据
            HttpSynchronousArrayData copyRecordData = new HttpSynchronousArrayData();
            if (LevelRecordDataList.GetInstance().CopyLevelRecordList .Count > 0)
            {
                copyRecordData.CommandID = (int)sHttpCommandID.Command_UpdateLevelCopy;
                copyRecordData.data = LevelRecordDataList.GetInstance().CopyLevelRecordList;
                synchronousList.Add(copyRecordData);
            }   
            
            //同步关卡任务数据
            HttpSynchronousArrayData levelTaskData = new HttpSynchronousArrayData();
            // Level tasks and the level record key are both left out when syncing during a battle
            // pause; otherwise they are sent even if there is nothing new.
            if (!isBattlePauseState)
            {
                levelTaskData.CommandID = (int)sHttpCommandID.Command_ActiveSave;
                levelTaskData.data = LevelTaskManager.getInstance().GetTaskArrayData();
                synchronousList.Add(levelTaskData);
            }


            //同步关卡进度记录
            HttpSynchronousArrayData levelRecordKey = new HttpSynchronousArrayData();
            if (!isBattlePauseState)
            {
                levelRecordKey.CommandID = (int)sHttpCommandID.Command_UpdateLevelRecordKey;
                ArrayList cache = new ArrayList();
                SynchronousDataCellLevelRecordKey cell = new SynchronousDataCellLevelRecordKey();
                // Unity's PlayerPrefs.GetInt returns 0 when the key is absent, so a device with no
                // saved record reports 0.
                cell.levelRage = PlayerPrefs.GetInt(LinesDefine.LevelRecordKey);
                cache.Add(cell);
                levelRecordKey.data = cache;
                synchronousList.Add(levelRecordKey);
            }

            //剧情信息和同步
            HttpSynchronousArrayData storyData = new HttpSynchronousArrayData();
            // Story data has no condition and is added on every call, so the list handed to the
            // sync client always holds at least this batch.
            storyData.CommandID = (int)sHttpCommandID.Command_StorySyn;
            storyData.data = StoryLocalData.GetInstance().GetStoryData();
            synchronousList.Add(storyData);


            //时间模式进度同步
            HttpSynchronousArrayData timeLevelData = new HttpSynchronousArrayData();
            if (LevelRecordDataList.GetInstance().TimeLevelRecordList.Count > 0)
            {
                timeLevelData.CommandID = (int)sHttpCommandID.Command_UploadTimeLevel;
                timeLevelData.data = LevelRecordDataList.GetInstance().TimeLevelRecordList;
                synchronousList.Add(timeLevelData);
            }

            // All batches go out in one request, and gameEventCallBack is passed straight through
            // to it.
            LinesGameHttpByPhp.GetInstance().SynchronousByPHP(gameEventCallBack, synchronousList);

            // Task data is reset as soon as SynchronousByPHP returns; this method does not inspect
            // any result of the request.
            LevelTaskManager.getInstance().InitTaskData();

            synchronousList.Clear();
            synchronousList = null;
        }

       /// <summary>
       /// 登陆游戏
       /// </summary>
        private void Login()
        {
            //获取渠道
            string channelcache = WelrotroSave.GetString("CHANNEL");
            // An empty saved channel takes the no-third-party login with the current player ID.
            if (channelcache.Equals(string.Empty))
            {
                WelroTro.HttpCommand.LinesGameHttp.GetInstance().LoginGameNoTP(null,playerData.playerID,1);
            }
            else
            {
                // The saved value has the form "channel,id", as written by LoginTP; "abc,7" gives
                // channel "abc" and channelID 7. int.Parse throws if the second part is missing or
                // not a number.
                string[] caches = channelcache.Split(',');

                playerData.channel = caches[0];
                playerData.channelID = int.Parse(caches[1]);

                // A playerID of -1 falls back to the no-third-party login even when a channel is
                // saved.
                if (playerData.playerID == -1)
                {
                    WelroTro.HttpCommand.LinesGameHttp.GetInstance().LoginGameNoTP(null, playerData.playerID, 1);
                }
                else
                {
                    WelroTro.HttpCommand.LinesGameHttp.GetInstance().LoginGameTP(null,playerData.playerID, playerData.channel, "" + playerData.channelID);
                }
            }
        }

        /// <summary>
        /// 登陆第三方游戏，凭 Player Id 以及第三方渠道名。
        /// </summary>
        public void LoginTP(string channel_,string channelID_)
        {
            // Starts the third-party login with the singleton's player ID, then saves channel and
            // ID joined by a comma for Login to split later.
            WelroTro.HttpCommand.LinesGameHttp.GetInstance().LoginGameTP(null, PlayerInfo.instance.playerData.playerID, channel_, channelID_);
            WelrotroSave.SetString("CHANNEL", channel_+","+channelID_, true);

        }


        #endregion

        //读取第二阶段签到信息
        public void SignPropAdd()
        {
            SignPropbattle signNew; string SavecashSignProp = string.Empty;//签到字符串
            // Joins each entry's eight fields with commas and separates entries with semicolons,
            // leaving no semicolon after the last one.
            for (int signprop = 0; signprop < SignPropBattleList.GetInstance().SignPropList.Count; signprop++)
            {
                signNew = (SignPropbattle)SignPropBattleList.GetInstance().SignPropList[signprop];
                if (signprop == SignPropBattleList.GetInstance().SignPropList.Count - 1)
                {
                    SavecashSignProp += signNew.PropId + "," + signNew.PropName + "," + signNew.PropSystem + "," + signNew.PropLimit + "," + signNew.PropStyle + "," + signNew.PropIcon + "," + signNew.PropExplain + "," + signNew.PropSum;
                }
                else
                {
                    SavecashSignProp += signNew.PropId + "," + signNew.PropName + "," + signNew.PropSystem + "," + signNew.PropLimit + "," + signNew.PropStyle + "," + signNew.PropIcon + "," + signNew.PropExplain + "," + signNew.PropSum + ";";
                }
            }
        }
        /// <summary>
        /// 返回能量恢复的时间(秒)
        /// </summary>
        /// <returns></returns>
        public int GetNextGiveEnergyTime()
        {
            // At or above maximum energy, 0 is returned and energyLastGiveTime is left as it is.
            if (playerData.playerRemainEnergy >= playerData.playerMaxEnergy)
            {
                return 0;
            }
            // Elapsed whole seconds since the last grant; the cast to int drops the fraction.
            TimeSpan time = System.DateTime.Now - playerData.energyLastGiveTime;
            int seconds = (int)time.TotalSeconds;
            if (seconds < 0)
            {
            }
            // Example: with flashRefillTimer 300 and 700 seconds elapsed, 2 grants are made (4
            // energy while doubleEneryLeftTime is positive). energyLastGiveTime moves forward 600
            // seconds, 100 seconds remain and 200 is returned.
            if (seconds >= playerData.flashRefillTimer)
            {
                // flashRefillTimer must be nonzero, or this integer division throws.
                int giveTime = seconds / playerData.flashRefillTimer;
                if (playerData.doubleEneryLeftTime > 0)
                {
                    playerData.addPlayerRemainEnergy(giveTime * 2, true, (int)HttpEnergy.EnergyAddWays.BattleReward);
                }
                else
                {
                    playerData.addPlayerRemainEnergy(giveTime, true, (int)HttpEnergy.EnergyAddWays.BattleReward);
                }
                // The last grant time moves forward by whole intervals rather than being set to
                // now, so the leftover seconds still count toward the next grant.
                playerData.energyLastGiveTime = playerData.energyLastGiveTime.AddSeconds((giveTime * playerData.flashRefillTimer));
                seconds = seconds % playerData.flashRefillTimer;
            }
            return playerData.flashRefillTimer - seconds;
        }

        /// <summary>
        /// 返回积分赛距离下次抽奖时间秒数
        /// </summary>
        /// <returns></returns>
        public int GetSweeptaskTime()
        {
            if(playerData.sweepstakeGiveTime == 0)
            {
                return 0;
            }
            return playerData.sweepstakeGiveTime;
        }

        /// <summary>
        /// Pairs the two arrays by index; Arraynum must be at least as long as propArrayID, or
        /// indexing throws.
        /// </summary>
        public void AddInfoDataByPropID(int[] propArrayID, int[] Arraynum)
        {
            for (int i = 0; i < propArrayID.Length; i++)
            {
                AddInfoDataByPropID(propArrayID[i], Arraynum[i]);
            }
        }


        /// <summary>
        /// 根据物品ID进行数据转移
        /// </summary>
        /// <param name="propID"></param>
        /// <param name="num"></param>
        public void AddInfoDataByPropID(int propID, int num)
        {
             // IDs 1 through 9 go to the stored buy counts. The later branches send the gold,
             // diamond, energy and hoodle IDs to PlayerData fields, and the ticket and stone IDs
             // to buy counts. Character IDs go to the character list. An ID matching no branch,
             // such as 0, 10, 34 to 99 or 113 and above, is ignored.
             if (propID > 0 && propID < 10)
             {
                 PropCkDataList.GetInstance().SetBuyNum(propID, num);
             }
             else if (propID == (int)PropData.PropID.ID_otherPropGold)
             {
                 instance.playerData.addPlayerGolds(num);
                 // Gold rewards also play a sound; diamond rewards do not.
                 WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Gold");
             }
             else if (propID == (int)PropData.PropID.ID_otherPropDiamond)
             {
                 instance.playerData.addPlayerDiamonds(num);
             }
             else if (propID == (int)PropData.PropID.ID_otherPropRemainEnergy)
             {
                 // A num of 0 means a full refill, so the maximum energy amount is added rather
                 // than nothing.
                 if (num == 0)
                 {
                     instance.playerData.addPlayerRemainEnergy(instance.playerData.playerMaxEnergy, false,(int)HttpEnergy.EnergyAddWays.MailGift);
                 }
                 else
                 {
                     instance.playerData.addPlayerRemainEnergy(num, false, (int)HttpEnergy.EnergyAddWays.MailGift);
                 }
             }
            else if (propID == (int)PropData.PropID.ID_otherPropHoodle)
            {
                // Both hoodle kinds are added straight to player fields and each plays its own
                // sound.
                instance.playerData.playerGerms+=num;
                WelrotroAudioSource.GetInstance().PlaySoundOnName("Mix_Gain&Box_Reward_Germ");
            }
            else if (propID == (int)PropData.PropID.ID_otherPropGoldHoodle)
            {
                instance.playerData.playerVirus+= num;
                WelrotroAudioSource.GetInstance().PlaySoundOnName("Mix_Gain&Box_Reward_Virus");
            }
            else if (propID == (int)PropData.PropID.ID_Hospitalityvolume)
            {
                 PropCkDataList.GetInstance().SetBuyNum(propID, num);
            }
            else if (propID == (int)PropData.PropID.ID_CopyBattleVolume)
            {
                 PropCkDataList.GetInstance().SetBuyNum(propID, num);
            }
            else if (propID >= (int)PropData.PropID.ID_RolePropYingtaoziStone && propID <= (int)PropData.PropID.ID_RolePropxiaoshantaiStone)
            {
                 PropCkDataList.GetInstance().SetBuyNum(propID, num);
            }
            else if (propID >= (int)PropData.PropID.ID_AddEnery1 && propID <= (int)PropData.PropID.ID_AddEnery3)
            {
                PropCkDataList.GetInstance().SetBuyNum(propID, num);
            }
            else if (propID >= (int)PropData.PropID.ID_RolePropYingtaozi && propID < (int)PropData.PropID.ID_RolePropMax)
            {
                instance.characterList.newOne(propID - 100);
            }
         }





        //退出游戏
        public void QuitGame()
        {
            UnityEngine.Application.Quit();
        }

        /// <summary>
        /// Clears only saved guide and story progress; props and player values are not touched by
        /// this method.
        /// </summary>
        public void ClearLocalData()
        {
            GuideDataManager.instance.ClearSaveGuideData();
            StoryLocalData.GetInstance().ClearSaveData();
        }

        //退出登陆
        public void LogOutGame()
        {
            NativeManager.Instance.Logout();
        }

        /// <summary>
        /// Scene switching and the persistent objects are cleared and IsLogin is reset before the
        /// Loading scene is requested; the map asset bundle is cleared after that request.
        /// </summary>
        public void LogOutCallBack()
        {
            ChangeScene.ClearChangeScnene();
            DontDestroyManager.ClearDontDestroys(true);
            instance.IsLogin = false;
            Application.LoadLevel("Loading");
            AssetResources.instance.ClearMapAssetBundle();
        }


        /// <summary>
        /// Returns a fixed message about needing a network connection for key 10000 and an empty
        /// string for every other key.
        /// </summary>
        public string GetTipbyKey(int key)
        {
            if(key == 10000)
            {
                return "该功能需联网，请检查您的网络状态！";
            }
            return string.Empty;
        }
    }
}
