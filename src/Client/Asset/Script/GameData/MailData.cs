/*
 * Holds mail in memory in a shared MailDataList with three separate lists: ordinary mail, stamina
 * gift and request mail carrying a FriendData, and friend-request mail carrying a friend id.
 * MailData maps its status to an icon name, and the two subclasses add sender data. MailDataList
 * offers lookups by Item_ID that return the first match or null, plus an attachment check. Nothing
 * here fills, loads or saves the lists.
 */
using System.Collections;

public class MailData {

    //邮件状态,增加新邮件
    public int Item_ID;
    public string Item_MailTitle;
    public string Item_SendName;
    public string Item_CreateTime;
    public string Item_MailContent;
    public int[] Item_PropID;  //附件道具ID
    public int[] Item_PropCount;//附件道具数量
    public MailState Item_MailStatus;
    public string Item_IconFileName;

    public enum MailState
    {
        State_None              = 0,   //未知
        State_Normal            = 1,   //已读，没有附件
        State_NormalOpen        = 2,   //未读，没有附件 
        State_Add               = 3,   //已读，有附件
        State_AddOpen           = 4,    //未读，有附件
        State_SendMe            = 5,    //已读 系统赠送
        State_RequestMe         = 6,    //请求   好友赠送
        State_AddFriendRequest  = 7,    //申请加好友
        State_AddFriendAgree    = 8,    //好友已同意
        State_AddFriendIgnore   = 9    //好友已忽略
    }

    public MailData() {     //构造函数
    }

    /// <summary>
    /// Only the four plain read/unread states set a name. Any other status returns whatever
    /// Item_IconFileName already held, which is null if it was never set.
    /// </summary>
    public string GetIconFileName() {
        switch (Item_MailStatus) {
            case MailState.State_Normal:
                Item_IconFileName = "MailIconNormal";
                break;
            case MailState.State_NormalOpen:
                Item_IconFileName = "MailIconNormalOpen";
                break;
            case MailState.State_Add:
                Item_IconFileName = "MailIconAdd";
                break;
            case MailState.State_AddOpen:
                Item_IconFileName = "MailIconAddOpen";
                break;
        }

        return Item_IconFileName;
    }
}


public class FriendMailData : MailData {

    public FriendData Friend;

    public FriendMailData() {     //构造函数

    }
}


public class AddFriendMailData : MailData {

    public long FriendID;//添加好友的ID号

    public AddFriendMailData() {     //构造函数

    }
}

public class MailDataList {
    public ArrayList Maillist;          //普通邮件
    public ArrayList FriendMaillist;    //赠送/索取 体力邮件
    public ArrayList AddFriendMaillist; //加好友邮件 请求/确认

    /// <summary>
    /// Private, so all access goes through GetInstance. The three lists start empty.
    /// </summary>
    private MailDataList() {
        Maillist = new ArrayList();
        FriendMaillist = new ArrayList();
        AddFriendMaillist = new ArrayList();
    }

    private static MailDataList _instace = null;

    public static MailDataList GetInstance() {
        if (_instace == null) {
            _instace = new MailDataList();
        }
        return _instace;
    }

    /// <summary>
    /// Searches only Maillist and returns null when no mail has the id.
    /// </summary>
    public MailData GetMaildata(int itemID) {
        for (int i = 0; i < Maillist.Count; i++) {
            MailData mailData = (MailData)Maillist[i];
            if (mailData.Item_ID == itemID) {
                return mailData;
            }
        }
        return null;
    }

    /// <summary>
    /// True as soon as one ordinary mail has a non-null, non-empty Item_PropID array. The friend
    /// and add-friend lists are not checked.
    /// </summary>
    public bool IsHaveAttachment()
    {
        bool ret = false;
        for (int i = 0; i < Maillist.Count; i++)
        {
            MailData mailData = (MailData)Maillist[i];
            if (mailData.Item_PropID != null && mailData.Item_PropID.Length > 0)
            {
                ret = true;
                break;
            }
        }

        return ret;
    }

    public FriendMailData GetFriendMaildata(int itemID) {
        for (int i = 0; i < FriendMaillist.Count; i++) {
            FriendMailData mailData = (FriendMailData)FriendMaillist[i];
            if (mailData.Item_ID == itemID) {
                return mailData;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches AddFriendMaillist by Item_ID and returns the first match, or null if there is none.
    /// </summary>
    public FriendMailData GetAddFriendMaildata(int itemID) {
        for (int i = 0; i < AddFriendMaillist.Count; i++) {
            FriendMailData mailData = (FriendMailData)AddFriendMaillist[i];
            if (mailData.Item_ID == itemID) {
                return mailData;
            }
        }
        return null;
    }

}
