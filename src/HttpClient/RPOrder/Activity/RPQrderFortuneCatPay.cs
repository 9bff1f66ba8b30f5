/*
 * Requests a paid fortune-cat play; num is 0 unless the int constructor sets it.
 */
using UnityEngine;

public class RPQrderFortuneCatPay : RQOrderBase {

    public int num;

    public RPQrderFortuneCatPay() : base()
    {
        this.m_strAction = "playerMoneyCatAction/payPlay/";
    }

    public RPQrderFortuneCatPay(int code) : this()
    {
        this.num = code;
    }
}
