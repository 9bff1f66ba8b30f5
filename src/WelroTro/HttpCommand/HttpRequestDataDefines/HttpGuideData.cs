/*
 * Holds a guide type and step number, both set by the constructor.
 */
using UnityEngine;

public class HttpGuideData 
{

    public int type;
    public int stepNum;

    public HttpGuideData(int type_ , int stepNum_)
    {
        this.type = type_;
        this.stepNum = stepNum_;
    }
}
