/*
 * Requests a fortune-cat play using a prop; num defaults to 0 unless the int constructor sets it.
 */
using UnityEngine;

public class RPQrderFortuneCatTicket : RQOrderBase
{

    public int num;

    public RPQrderFortuneCatTicket()
        : base()
    {
        this.m_strAction = "playerMoneyCatAction/propPlay/";
    }

    public RPQrderFortuneCatTicket(int code) : this()
    {
        this.num = code;
    }
}
