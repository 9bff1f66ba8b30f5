/*
 * Requests a free fortune-cat play; num is 0 unless set through the int constructor.
 */
using UnityEngine;

public class RPQrderFortuneCatFree : RQOrderBase {

    public int num;

    public RPQrderFortuneCatFree() : base()
    {
        this.m_strAction = "playerMoneyCatAction/freePlay/";
    }

    public RPQrderFortuneCatFree(int code) : this()
    {
        this.num = code;
    }
}
