/*
 * Provides a callback whose only action is logging "MaskCall".
 */
using UnityEngine;

public class MaskCallBack : MonoBehaviour {



#region 回调
    public void MaskCall()
    {
        Debuger.Log("MaskCall");
    }

#endregion

}
