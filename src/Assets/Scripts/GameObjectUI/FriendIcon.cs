/*
 * Shows or hides the ReadTag marker on the friend icon. The icon subscribes to FriendCheckCallBack
 * in Start and unsubscribes in OnDestroy. A status of 1 shows the marker, -1 recomputes it from
 * the friend list, and any other value hides it. Start runs the local check once right away.
 */
using UnityEngine;
using WelroTro.Data;
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

public class FriendIcon : MonoBehaviour {
    private ReadTag readTag;    //ReadTag组件

    private void Awake() {
        // Found in Awake so it exists before Start's first check. Every status path requires a
        // ReadTag child.
        readTag = GetComponentInChildren<ReadTag>();
    }

    // Use this for initialization
    void Start() {
        LinesGameHttpByPhp.GetInstance().FriendCheckCallBack += IsActivation;
        //实时红点测试代码
        IsActivation(-1);
    }

    void OnDestroy() {
        // Unsubscribing keeps the shared callback from reaching a destroyed icon.
        LinesGameHttpByPhp.GetInstance().FriendCheckCallBack -= IsActivation;
    }

    public void IsActivation(int status) {
        if (status == -1) {
            ReadTagTestShow();
        } else if (status == 1) {
            readTag.gameObject.SetActive(true);
        } else {
            readTag.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 友情点请求是否可领取，C#代码模拟PHP数据
    /// </summary>
    public void ReadTagTestShow() {
        int GetplayerLevelNum = 0;
        FriendData playerLevel = null;
        // Stops at the first friend with Item_IsSendPhysical set. An empty list hides the marker.
        for (int i = 0; i < FriendDataList.GetInstance().Friendlist.Count; i++) {
            playerLevel = (FriendData)FriendDataList.GetInstance().Friendlist[i];
            if (playerLevel.Item_IsSendPhysical) {//可发送
                GetplayerLevelNum = 1;
                break;
            }
        }

        if (GetplayerLevelNum == 1) {
            readTag.gameObject.SetActive(true);
        } else {
            readTag.gameObject.SetActive(false);
        }
    }
}
