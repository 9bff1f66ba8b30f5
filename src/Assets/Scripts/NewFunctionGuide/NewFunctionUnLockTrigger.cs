/*
 * Reports its trigger type as finished to GuideTriggerManager, passing the current maximum open
 * level.
 */
using UnityEngine;

/// <summary>
/// 新功能开放，签到面板，以触发时为点击，未使用
/// </summary>
public class NewFunctionUnLockTrigger : NewFunctionPanel {
    public GuideTriggerData.TriggerType TriggerType;

    ///以Level为触发条件，用于ClickSure
    public void TriggerClickSureByLevel() {
        GuideTriggerManager.instance.GuideTriggerOverEvent(TriggerType, LevelRecordDataList.GetInstance().GetMaxOpenLevel());
    }
}
