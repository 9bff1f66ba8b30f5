/*
 * Keeps the player's level progress as several ArrayLists, each mirrored to one saved string
 * through WelrotroSave. The lists are best score and stars per level, plus per-run records for
 * normal, copy and timed levels. The constructor loads all four saved strings, where ';' separates
 * entries and ',' separates fields. Each Add method appends, rewrites the whole saved string and,
 * for run records, forwards to SynchronousDataManager. The matching SynchronousSuccess method
 * later empties that list and saves the empty result. The two pass lists are filled only through
 * their Add methods and are never saved here.
 */
using System;
using System.Collections;
using UnityEngine;
using WelroTro;

/// <summary>
///  关卡记录表
/// </summary>
public class LevelRecordDataList  {

    /// <summary>
    /// Holds LevelRecordData entries in the order levels were first recorded. Both setter methods
    /// update an existing entry for a level rather than adding a second one.
    /// </summary>
    public ArrayList LevelBestRecordList = new ArrayList();          //本置数据  -  关卡最好分数记录
    /// <summary>
    /// Holds HttpPassLevelData entries. Each played run appends one, and SynchronousSuccess clears
    /// them all.
    /// </summary>
    public ArrayList LevelRecordList = new ArrayList();              //本地数据  -  通关记录表

    public ArrayList CopyLevelRecordList = new ArrayList();          //本地数据  -  副本通关记录表
    public ArrayList CopyLevelPassList = new ArrayList();            //服务器返回数据  -  副本过关列表

    public ArrayList TimeLevelRecordList = new ArrayList();          //本地数据  -  限时赛通关记录表
    public ArrayList TimeLevelPassList = new ArrayList();            //服务器返回数据  -  限时赛过关列表

    public LevelRecordDataList() {
        InitLevelRecordData();
        InitLevelBestRecordData();
        InitCopyLevelRecordData();
        InitTimeLevelRecordData();
    }

    /// <summary>
    /// Created on first call, and construction loads every saved list.
    /// </summary>
    private static LevelRecordDataList _instance = null;
    public static LevelRecordDataList GetInstance() {
        if (_instance == null) {
            _instance = new LevelRecordDataList();
        }
        return _instance;
    }

    /// <summary>
    /// 本地数据  -  正常关卡通关记录
    /// </summary>
    void InitLevelRecordData() {
        string data = WelrotroSave.GetString("LEVELRECORD_DATA_SAVED");
        if (data == null || data.Equals(string.Empty))
            return;

        // Each ';' piece is one run. A piece that fails to parse is logged and skipped, so the
        // remaining runs still load.
        string[] strArr = data.Split(';');
        for (int i = 0; i < strArr.Length; i++) {
            HttpPassLevelData LevelRecordData = null;
            try {
                string[] arrdata = strArr[i].Split(',');
                LevelRecordData = new HttpPassLevelData();
                LevelRecordData.levelID = int.Parse(arrdata[0]);
                LevelRecordData.levelStar = int.Parse(arrdata[1]);
                LevelRecordData.levelScore = int.Parse(arrdata[2]);
                LevelRecordData.winStatus = int.Parse(arrdata[3]);
                // The later fields come in optional groups keyed on field count. More than 4
                // fields adds the three rewards, more than 7 adds energy and refill time, and more
                // than 9 adds steps, props and difficulty. SaveLevelRecordData always writes 13
                // fields, so its own output fills every group.
                if (arrdata.Length > 4) {
                    LevelRecordData.rewardGold = int.Parse(arrdata[4]);
                    LevelRecordData.rewardGerms = int.Parse(arrdata[5]);
                    LevelRecordData.rewardVirus = int.Parse(arrdata[6]);
                }

                if (arrdata.Length > 7) {
                    LevelRecordData.energyNum = int.Parse(arrdata[7]);
                    LevelRecordData.refillTime = arrdata[8];
                }

                if (arrdata.Length > 9) {
                    LevelRecordData.useStep = int.Parse(arrdata[9]);
                    LevelRecordData.buyStep = int.Parse(arrdata[10]);
                    LevelRecordData.useProps = arrdata[11];
                    LevelRecordData.levelDifficulty = int.Parse(arrdata[12]);
                }
            }
            catch (Exception e) {
                Debuger.Log("=======error==========" + e.ToString());
                continue;
            }
            LevelRecordList.Add(LevelRecordData);
        }
    }

    void InitCopyLevelRecordData() {
        string data = WelrotroSave.GetString("COPY_LEVELRECORD_DATA_SAVED");
        Debuger.Log("===========xxxxxxxxxxxxxxxxx=============" + data);
        if (data == null || data.Equals(string.Empty))
            return;

        // Entries hold levelID, winStatus and reward as written by SaveCopyLevelRecordData. The
        // reward is kept as the raw string.
        string[] strArr = data.Split(';');
        for (int i = 0; i < strArr.Length; i++) {
            HttpCopyLevelData LevelRecordData = null;
            try {
                string[] arrdata = strArr[i].Split(',');
                LevelRecordData = new HttpCopyLevelData();
                LevelRecordData.levelID = int.Parse(arrdata[0]);
                LevelRecordData.winStatus = int.Parse(arrdata[1]);
                LevelRecordData.reward = arrdata[2];
            }
            catch (Exception e) {
                Debuger.Log("=======error==========" + e.ToString());
                continue;
            }
            CopyLevelRecordList.Add(LevelRecordData);
        }
    }

    void InitTimeLevelRecordData() {
        string data = WelrotroSave.GetString("TIME_LEVELRECORD_DATA_SAVED");
        Debuger.Log("===========xxxxxxxxxxxxxxxxx=============" + data);
        if (data == null || data.Equals(string.Empty))
            return;

        string[] strArr = data.Split(';');
        for (int i = 0; i < strArr.Length; i++) {
            HttpTimeLevelData LevelRecordData = null;
            try {
                string[] arrdata = strArr[i].Split(',');
                LevelRecordData = new HttpTimeLevelData();
                LevelRecordData.levelID = int.Parse(arrdata[0]);
                // This continue sits inside the try, so an entry whose level id is zero or less is
                // dropped without being logged.
                if (LevelRecordData.levelID <= 0) {
                    continue;
                }
                LevelRecordData.winStatus = int.Parse(arrdata[1]);
                LevelRecordData.reward = arrdata[2];
            } catch (Exception e) {
                Debuger.Log("=======error==========" + e.ToString());
                continue;
            }
            TimeLevelRecordList.Add(LevelRecordData);
        }
    }

    /// <summary>
    /// 本地数据  -  玩家过关分数
    /// </summary>
    void InitLevelBestRecordData() {
        string data = WelrotroSave.GetString("LEVELBASTRECORD_DATA_SAVED");
        if (data == null || data.Equals(string.Empty))
            return;

        // Fields are LevelID, LevelStar, Score, matching SaveLevelBestRecordData. This loop has no
        // try/catch, so a malformed entry's parse exception propagates out of the constructor and
        // GetInstance.
        string[] strArr = data.Split(';');
        for (int i = 0; i < strArr.Length; i++) {
            LevelRecordData levelRecordData = new LevelRecordData();
            string[] arrdata = strArr[i].Split(',');
            levelRecordData.LevelID = int.Parse(arrdata[0]);
            levelRecordData.LevelStar = int.Parse(arrdata[1]);
            levelRecordData.Score = int.Parse(arrdata[2]);
            LevelBestRecordList.Add(levelRecordData);
        }
    }
    /// <summary>
    /// 由服务器 同步过来 的数据
    /// </summary>
    /// <param name="_levelID"></param>
    /// <param name="_score"></param>
    /// <param name="_star"></param>
    public void SetLevelBestRecordDataFromSynchronous(int _levelID, int _score, int _star) {
        // Server values replace local ones outright, even when lower, and nothing is saved here. A
        // later SaveLevelBestRecordData call persists them.
        LevelRecordData levelRecordData = GetBestRecordDataByLevelID(_levelID);
        if (levelRecordData == null) {
            LevelRecordData levelData = new LevelRecordData(_levelID, _score, _star);
            LevelBestRecordList.Add(levelData);
        } else {
            levelRecordData.Score = _score;
            levelRecordData.LevelStar = _star;
        }
    }
    /// <summary>
    /// 由游戏 产生的数据
    /// </summary>
    /// <param name="_levelID"></param>
    /// <param name="_score"></param>
    /// <param name="_star"></param>
    public void AddLevelBestRecordData(int _levelID, int _score, int _star) {
        // The check runs before the record is added, because adding it changes what
        // GetMaxOpenLevel returns. For example, if the last entry is level 12, then level 13
        // counts as the max level, and afterwards GetMaxOpenLevel gives 14.
        bool isMaxLevel = false;
        if (_levelID == GetMaxOpenLevel())
            isMaxLevel = true;

        LevelRecordData levelData = GetBestRecordDataByLevelID(_levelID);
        if (levelData == null) {
            LevelRecordData levelRecordData = new LevelRecordData(_levelID, _score, _star);
            LevelBestRecordList.Add(levelRecordData);
        } else {
            // Score and stars are raised independently, so the stored pair can combine the best
            // score of one run with the best stars of another. For example, a stored 9000 with 2
            // stars plus a run of 7000 with 3 stars yields 9000 with 3 stars.
            if (levelData.Score < _score)
                levelData.Score = _score;
            if (levelData.LevelStar < _star)
                levelData.LevelStar = _star;
        }
        // The whole list is rewritten on every call, before the scene data and guide are notified.
        SaveLevelBestRecordData();
        ChangeScene.ChangeLevelData(_levelID);

        if (isMaxLevel) {
            GuideDataManager.instance.CheckGuideWithCompleteMaxLevel(_levelID);
        }
    }
    public void SaveLevelBestRecordData() {
        string strData = string.Empty;
        LevelRecordData levelRecordData;
        for (int i = 0; i < LevelBestRecordList.Count; i++) {
            levelRecordData = (LevelRecordData)LevelBestRecordList[i];
            // The last entry gets no trailing ';', so the string splits back into exactly Count
            // entries. For example, two levels give "1,3,9000;2,1,4000".
            if (i == LevelBestRecordList.Count - 1)
                strData += "" + levelRecordData.LevelID + "," + levelRecordData.LevelStar + "," + levelRecordData.Score;
            else
                strData += "" + levelRecordData.LevelID + "," + levelRecordData.LevelStar + "," + levelRecordData.Score + ";";
        }
        WelrotroSave.SetString("LEVELBASTRECORD_DATA_SAVED", strData, true);
    }

    /// <summary>
    /// Clears memory only. The saved string keeps its content until SaveLevelBestRecordData runs.
    /// </summary>
    public void ClearLevelBestRecordData() {
        LevelBestRecordList.Clear();
    }

    /// <summary>
    /// 由已经通关的记录中 获得最大关ID
    /// </summary>
    /// <returns></returns>
    public int GetMaxOpenLevel() {
        // With no best records yet, level 1 is the open level.
        if (LevelBestRecordList == null || LevelBestRecordList.Count == 0)
            return 1;

        // Uses the last entry's LevelID rather than scanning for the largest, relying on entries
        // being appended in level order. For example, a last entry of level 12 gives 13.
        return ((LevelRecordData)LevelBestRecordList[LevelBestRecordList.Count - 1]).LevelID + 1;
    }
    /// <summary>
    /// Sums LevelStar over every best record, giving 0 for an empty list.
    /// </summary>
    public int GetPlayerStarNumber() {
        if (LevelBestRecordList == null || LevelBestRecordList.Count == 0)
            return 0;

        LevelRecordData levelRecordData = null;
        int starNumber = 0;
        for (int i = 0; i < LevelBestRecordList.Count; i++) {
            levelRecordData = (LevelRecordData)LevelBestRecordList[i];
            starNumber += levelRecordData.LevelStar;
        }
        return starNumber;
    }

    /// <summary>
    /// 由已经通关的记录中 获得数据 By LevelID
    /// </summary>
    /// <param name="levelID"></param>
    /// <returns></returns>
    public LevelRecordData GetBestRecordDataByLevelID(int levelID) {
        LevelRecordData levelRecordData = null;
        for (int i = 0; i < LevelBestRecordList.Count; i++) {
            levelRecordData = (LevelRecordData)LevelBestRecordList[i];
            if (levelRecordData.LevelID == levelID) {
                return levelRecordData;
            }
        }
        return null;
    }


    public void AddLevelRecordData(int levelID, int score, int star, int winStatus, int reduce, int rewardGold, int rewardGerms, int rewardVirus,
        DateTime time,int useStep,int buyStep,string useProps,int levelDifficulty) {

        // The record is saved locally before being forwarded, and it stays in the saved string
        // until SynchronousSuccess clears the list. Only levelID through time go to
        // SynchronousDataManager; steps, props and difficulty stay in the local record.
        HttpPassLevelData LevelRecordData = new HttpPassLevelData(levelID, score, star, winStatus, reduce, rewardGold,
            rewardGerms, rewardVirus, time, useStep, buyStep, useProps, levelDifficulty);
        LevelRecordList.Add(LevelRecordData);
        SaveLevelRecordData();

        SynchronousDataManager.GetInstance().AddLevelRecordData(levelID, score, star, winStatus, reduce, rewardGold,
            rewardGerms, rewardVirus, time);
    }

    public void SaveLevelRecordData() {
        string strData = string.Empty;
        HttpPassLevelData LevelRecordData;
        // Writes all 13 fields for every entry, with ';' between entries and none after the last.
        // InitLevelRecordData reads this layout back.
        for (int i = 0; i < LevelRecordList.Count; i++) {
            LevelRecordData = (HttpPassLevelData)LevelRecordList[i];
            if (i == LevelRecordList.Count - 1) {
                strData += "" + LevelRecordData.levelID + "," + LevelRecordData.levelStar + "," + LevelRecordData.levelScore + "," + LevelRecordData.winStatus
                    + "," + LevelRecordData.rewardGold + "," + LevelRecordData.rewardGerms + "," + LevelRecordData.rewardVirus + "," + LevelRecordData.energyNum + "," + LevelRecordData.refillTime + ","
                    + LevelRecordData.useStep + "," + LevelRecordData.buyStep + "," + LevelRecordData.useProps +","+ LevelRecordData.levelDifficulty;
            } else {
                strData += "" + LevelRecordData.levelID + "," + LevelRecordData.levelStar + "," + LevelRecordData.levelScore + "," + LevelRecordData.winStatus
                    + "," + LevelRecordData.rewardGold + "," + LevelRecordData.rewardGerms + "," + LevelRecordData.rewardVirus + "," + LevelRecordData.energyNum + "," + LevelRecordData.refillTime + ","
                    + LevelRecordData.useStep + "," + LevelRecordData.buyStep + "," + LevelRecordData.useProps + "," + LevelRecordData.levelDifficulty + ";";
            }
        }
        WelrotroSave.SetString("LEVELRECORD_DATA_SAVED", strData, true);

        // Saving run records also makes the guide data save locally, so every call path through
        // here, including SynchronousSuccess, saves both.
        GuideDataManager.instance.SaveGuideDataToLocal();
    }

    /// <summary>
    /// Duplicate level ids are kept as separate entries. The defaults give winStatus 1 and reward
    /// "-1".
    /// </summary>
    public void AddCopyLevelRecordData(int levelID, int winStatus = 1, string reward = "-1") {
        HttpCopyLevelData LevelRecordData = new HttpCopyLevelData(levelID, winStatus, reward);
        CopyLevelRecordList.Add(LevelRecordData);
        SaveCopyLevelRecordData();

        SynchronousDataManager.GetInstance().AddCopyLevelRecordData(levelID, winStatus, reward);
    }

    public void SaveCopyLevelRecordData() {
        string strData = string.Empty;
        HttpCopyLevelData LevelRecordData;
        for (int i = 0; i < CopyLevelRecordList.Count; i++) {
            LevelRecordData = (HttpCopyLevelData)CopyLevelRecordList[i];
            if (i == CopyLevelRecordList.Count - 1) {
                strData += "" + LevelRecordData.levelID + "," + LevelRecordData.winStatus + "," + LevelRecordData.reward;
            } else {
                strData += "" + LevelRecordData.levelID + "," + LevelRecordData.winStatus + "," + LevelRecordData.reward + ";";
            }
        }
        WelrotroSave.SetString("COPY_LEVELRECORD_DATA_SAVED", strData, true);
    }

    /// <summary>
    /// Pass entries live only in memory until ClearCopyLevelPassData empties them.
    /// </summary>
    public void AddCopyLevelPassData(int levelID, int winStatus = 1, string reward = "-1") {
        HttpCopyLevelData LevelRecordData = new HttpCopyLevelData(levelID, winStatus, reward);
        CopyLevelPassList.Add(LevelRecordData);
    }

    /// <summary>
    /// Takes the highest level id across the pass list and the local run list, adds one, and
    /// converts the result with CopyBattleManager.CopyIdToLevelID. For example, pass ids 1 and 2
    /// plus a local 3 convert copy id 4. With both lists empty it converts 1.
    /// </summary>
    public int GetCopyPassMaxLevel() {
        HttpCopyLevelData LevelRecordData;
        int level = 0;
        if (CopyLevelPassList != null) {
            for (int i = 0; i < CopyLevelPassList.Count; i++) {
                LevelRecordData = (HttpCopyLevelData)CopyLevelPassList[i];
                if (LevelRecordData.levelID > level) {
                    level = LevelRecordData.levelID;
                }
            }
        }
        if (CopyLevelRecordList != null) {
            for (int i = 0; i < CopyLevelRecordList.Count; i++) {
                LevelRecordData = (HttpCopyLevelData)CopyLevelRecordList[i];
                if (LevelRecordData.levelID > level) {
                    level = LevelRecordData.levelID;
                }
            }
        }

        return CopyBattleManager.GetInstance().CopyIdToLevelID(level + 1);
    }

    public void ClearCopyLevelPassData() {
        CopyLevelPassList.Clear();
    }

    public void AddTimeLevelRecordData(int levelID, int winStatus = 1, string reward = "-1") {
        HttpTimeLevelData LevelRecordData = new HttpTimeLevelData(levelID, winStatus, reward);
        TimeLevelRecordList.Add(LevelRecordData);
        SaveTimeLevelRecordData();

        SynchronousDataManager.GetInstance().AddTimeLevelRecordData(levelID, winStatus, reward);
    }

    public void SaveTimeLevelRecordData() {
        string strData = string.Empty;
        HttpTimeLevelData LevelRecordData;
        for (int i = 0; i < TimeLevelRecordList.Count; i++) {
            LevelRecordData = (HttpTimeLevelData)TimeLevelRecordList[i];
            if (i == TimeLevelRecordList.Count - 1) {
                strData += "" + LevelRecordData.levelID + "," + LevelRecordData.winStatus + "," + LevelRecordData.reward;
            } else {
                strData += "" + LevelRecordData.levelID + "," + LevelRecordData.winStatus + "," + LevelRecordData.reward + ";";
            }
        }
        WelrotroSave.SetString("TIME_LEVELRECORD_DATA_SAVED", strData, true);
    }

    public void AddTimeLevelPassData(int levelID, int winStatus = 1, string reward = "-1") {
        HttpTimeLevelData LevelRecordData = new HttpTimeLevelData(levelID, winStatus, reward);
        TimeLevelPassList.Add(LevelRecordData);
    }

    /// <summary>
    /// Same scan as GetCopyPassMaxLevel, but returns the next id without conversion. A highest id
    /// of 5 gives 6, and no entries give 1.
    /// </summary>
    public int GetTimePassMaxLevel() {
        HttpTimeLevelData LevelRecordData;
        int level = 0;
        if (TimeLevelPassList != null) {
            for (int i = 0; i < TimeLevelPassList.Count; i++) {
                LevelRecordData = (HttpTimeLevelData)TimeLevelPassList[i];
                if (LevelRecordData.levelID > level) {
                    level = LevelRecordData.levelID;
                }
            }
        }
        if (TimeLevelRecordList != null) {
            for (int i = 0; i < TimeLevelRecordList.Count; i++) {
                LevelRecordData = (HttpTimeLevelData)TimeLevelRecordList[i];
                if (LevelRecordData.levelID > level) {
                    level = LevelRecordData.levelID;
                }
            }
        }

        return level + 1;
    }

    public void ClearTimeLevelPassData() {
        TimeLevelPassList.Clear();
    }

    /// <summary>
    /// Empties the local timed-run list and saves the empty string, so the cleared entries are not
    /// reloaded on the next start.
    /// </summary>
    public void TimeLevelSynchronousSuccess() {
        TimeLevelRecordList.Clear();
        SaveTimeLevelRecordData();
    }

    /// <summary>
    /// Same pattern for normal runs. Going through SaveLevelRecordData also saves the guide data.
    /// </summary>
    public void SynchronousSuccess() {
        LevelRecordList.Clear();
        SaveLevelRecordData();
    }

    public void CopyLevelSynchronousSuccess() {
        CopyLevelRecordList.Clear();
        SaveCopyLevelRecordData();
    }
}
