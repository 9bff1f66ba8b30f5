/*
 * Sign-in panel; ClickSure logs and then runs the base confirm callback.
 */
using UnityEngine;

/// <summary>
/// 新功能开放，签到面板
/// </summary>
public class NewFunctionSign : NewFunctionPanel {
    public new void ClickSure() {
        Debuger.Log("NewFunctionSign ClickSure!");
        base.ClickSure();
    }

}
