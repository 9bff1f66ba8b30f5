/*
 * Pairs a prop ID with a quantity, both set by the constructor.
 */
using UnityEngine;

public class HttpUsePropData
{
    public int PropID;
    public int PropNum;

    public HttpUsePropData(int propID,int propNum)
    {
        PropID = propID;
        PropNum = propNum;
    }
}
