/*
 * Board for choosing between the copy level and the timed level. Start registers Over as the
 * escape handler, sets up the banner, routes every bar's click to OnClickEnter, then unlocks bars
 * from the level limits. A click picks the entry by the bar's CopyType, and then Over closes the
 * board.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;
using WelroTro.Data;

/*
免费精力-限时挑战-副本挑战
*/
public class CopyLevelUIBoard : MonoBehaviour {
    //界面背景图
    public Image[] bannbers;
    //界面的Banner
    public CopyLevelUIBanner uiBanner;
    //条目数组
    public CopyLevelUIBar[] barCells;
   
    // Use this for initialization
    void Start() {
        // Pushed here and popped in Over, so both the escape key and a click close through the
        // same teardown.
        KeyManager.GetInstance().PushEscapeDelegate(Over);
        uiBanner.InitBanner(bannbers);
        for (int i = 0; i < barCells.Length; i++) {
            barCells[i].onCilckCallback = OnClickEnter;
        }

        // Runs after the callbacks are wired.
        DataRefresh();

        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowCopyBattleUI, 0);
    }

    //退出
    public void Over() {
        MainMap_Change.changeInstance.bigmapminyesorno = false;
        KeyManager.GetInstance().PopEscapeDelegate(Over);
        Destroy(gameObject);
        // Removes the board's asset name from AssetResources' in-use names.
        AssetResources.instance.RemoveUseAsseteName("common/CopyLevelUIBoard");
    }

    void OnDestroy() {
    }

    // 读表生成
    public void DataRefresh() {
        int roleLevel = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
        // The result is a comma-separated list of levels, paired with barCells by index. It must
        // have no more entries than barCells, and each entry must be an integer.
        string levelSetStr = FunctionLevelLimit.GetInstance().GetFunctionLevelLimit(
                            FunctionLevelLimit.FunctionID.FunctionCopyLevel, FunctionLevelLimit.FunctionID.FunctionTimeLevel);
        string[] levelList = levelSetStr.Split(',');
        int[] levelLevels = new int[levelList.Length];
        for (int i = 0; i < levelList.Length; i++) {
            levelLevels[i] = int.Parse(levelList[i]);
            // Example: limits "10,20" with max open level 15 enable bar 0 and lock bar 1 with the
            // label 20.
            if (roleLevel >= levelLevels[i])
                barCells[i].InitWithData(true, levelLevels[i]);
            else
                barCells[i].InitWithData(false, levelLevels[i]);
        }

    }

    public void SetLayoutGroupSize() {
    }

    /// <summary>
    /// 点击前往按钮
    /// </summary>
    /// <param name="bar"></param>
    public void OnClickEnter(CopyLevelUIBar bar) {
        // A CopyType other than 2 or 3 enters nothing, but the board still closes.
        if (bar.CopyType == 2) {
            //任务副本选关
            EnterCopyLevel();
        } else if (bar.CopyType == 3) {
            //限时副本
            EnterTimeLevel();
        }

        //关闭
        Over();
    }

    //任务副本
    public void EnterCopyLevel() {
        TalkDataManager.getInstance().EventWithLevelAndRole(TalkDataManager.ShowCopyBattle, 0);
        // With no connection, this shows tip 10000 and returns before CopyBattleManager runs.
        // OnClickEnter still closes the board afterwards.
        if (!LinesDefine.IsConnnet) {
            //若此时网络不通则提示用户检查网络通畅
            SystemPopUpBox.GetInstance().ShowPromptInfoBg(PlayerInfo.instance.GetTipbyKey(10000),
                                                        UIController.PanelName.PlayerInfoUICanvas.ToString());
            return;
        }

        CopyBattleManager.GetInstance().IsOpenCopyBattle();

        CopyBattleManager.GetInstance().EnterCopyLevel();
    }

    /// <summary>
    /// 限时副本
    /// </summary>
    public void EnterTimeLevel() {
        TimedChallengeController.instance().Entry();
    }

}
