/*
 * Requests fortune-cat initial parameters; it carries only its action path.
 */
using UnityEngine;

public class RPQrderFortuneCatInit : RQOrderBase {
    public RPQrderFortuneCatInit()
        : base()
    {
        this.m_strAction = "playerMoneyCatAction/getInitParam/";
    }
}
