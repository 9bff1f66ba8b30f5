/*
 * Unlock panel whose confirm runs the base callback first. Unless the map is still opening a
 * level, it then completes its configured main-guide step and asks the guide view to show the
 * returned step.
 */
using UnityEngine;

/// <summary>
/// 新功能开放，签到面板
/// </summary>
public class NewFunctionUnLock : NewFunctionPanel {
    /// <summary>
    /// Max means there is no guide step to complete.
    /// </summary>
    public GuideDataManager.MainGuideStep completeGuideStep = GuideDataManager.MainGuideStep.Max;

    public new void ClickSure() {
        Debuger.Log("NewFunctionSign ClickSure!");
        base.ClickSure();

        //点击的时候如果正在地图上开启下一个等级则不给玩家
        if (mapLevelWin != null && !mapLevelWin.GetIsButtonCanClick()) {
            return;
        }

        if (completeGuideStep != GuideDataManager.MainGuideStep.Max) {
            // The last completion's return wins. For UnlockFunctionTask, steps 40 and 41 follow,
            // and the view checks the step returned for 41.
            int returnStep=GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, (int)completeGuideStep);
            //如果是点击开启任务，则需要跳过所有的点击任务，然后直接显示需求新手
            if (completeGuideStep == GuideDataManager.MainGuideStep.UnlockFunctionTask) {
                 returnStep = GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, 40);
                 returnStep = GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, 41); 
            }

            //如果是点击开启招财猫，则需要跳到53,54
            if (completeGuideStep == GuideDataManager.MainGuideStep.UnlockFunctionManekiNeko) {
                returnStep = GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, 53);
                returnStep = GuideDataManager.instance.CompleteGuideStep(GuideDataManager.GuideType.MainGuide, 54);
            }
            GuideViewManager.instance.CheckGuideStep(GuideDataManager.GuideType.MainGuide, returnStep);
        } 

    }

}
