/*
 * Its ClickSure invokes its own callback and then destroys the panel.
 */
using UnityEngine;

public class GuideBattleGamePlay : NewFunctionPanel {

    /// <summary>
    /// 点击界面后回调
    /// </summary>
    [HideInInspector]
    public new GuidePanelClickSure clickSureCallBack;

    public new delegate void GuidePanelClickSure();

    /// <summary>
    /// These members hide the base ones with new, so code holding a NewFunctionPanel reference uses
    /// the base field and method.
    /// </summary>
    public new virtual void ClickSure() {
        if (clickSureCallBack != null) {
            clickSureCallBack();
        }

        Destroy(this.gameObject);
    }
}
