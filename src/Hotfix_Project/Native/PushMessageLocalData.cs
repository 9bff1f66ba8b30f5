/*
 * Holds one local push notification and turns it into JSON with LitJson for
 * JalvabexGameManager.AddLocalNotify. LitJson reads the public properties, so the JSON keys are
 * the property names.
 */
using UnityEngine;
using LitJson;

public class PushMessageLocalData
{

    //消息样式
    private long _builderId;
    //消息标题
    private string _title;
    //消息内容
    private string _content;
    /// <summary>
    /// The constructor never sets this, so it serializes as null unless set afterwards.
    /// </summary>
    private string _extras;
    //消息通知id，用于通知管理器中的取消指定通知
    private long _id;
    //推送的时间
    private long _time;

    public PushMessageLocalData(string title, string content, long time)
    {
        builderId = 0;
        this.title = title;
        this.content = content;
        this.time = time;
        // Every instance built here gets the same id, 1000000, and builderId 0.
        id = 1000000;
    }


    public long builderId
    {
        get
        {
            return _builderId;
        }
        set
        {
            _builderId = value;
        }
    }

    public string title
    {
        get
        {
            return _title;
        }
        set
        {
            _title = value;
        }
    }


    public string content
    {
        get
        {
            return _content;
        }
        set
        {
            _content = value;
        }
    }


    public string extras
    {
        get
        {
            return _extras;
        }
        set
        {
            _extras = value;
        }
    }


    public long id
    {
        get
        {
            return _id;
        }
        set
        {
            _id = value;
        }
    }


    public long time
    {
        get
        {
            return _time;
        }
        set
        {
            _time = value;
        }
    }

    /// <summary>
    /// Declared without override, so it runs only when called on a PushMessageLocalData-typed
    /// reference, as SetNotifyTime does.
    /// </summary>
    public string ToString()
    {
        string value = JsonMapper.ToJson(this);
        Debuger.Log("==============" + value);
        return value;
    }
}
