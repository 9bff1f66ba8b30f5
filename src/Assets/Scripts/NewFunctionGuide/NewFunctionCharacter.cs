/*
 * Character-unlock panel; ClickSure logs and then runs the base confirm callback.
 */
using UnityEngine;

/// <summary>
/// 新功能开放，道具信息板
/// </summary>
public class NewFunctionCharacter : NewFunctionPanel {
    public new void ClickSure() {
        Debuger.Log("NewFunctionCharacter ClickSure!");
        base.ClickSure();
    }

}
