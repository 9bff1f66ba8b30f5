/*
 * Holds online reward timing values and cumulative reward data in one lazily created instance, and
 * relays countdown ticks to subscribers through an event.
 */
using System.Collections.Generic;
using WelroTro.Data.Level;
using System.Xml.Serialization;

public class OnlineRewardDataList
{
    public delegate void TimeDownUpdate(int time);

    /// <summary>
    /// 当前经过时间 min
    /// </summary>
    public int curTimeValue_min = 0;
    /// <summary>
    /// 总共时间  s 
    /// </summary>
    public int AllTimeValue_s = 0;
    /// <summary>
    /// 剩余时间 s
    /// </summary>
    public int residualTimeValue_s = 0;
    public event TimeDownUpdate timeDownUpdate; 
    public List<CumulativeData> dataList = null;
    
    
    /// <summary>
    /// The private constructor limits creation to GetInstance.
    /// </summary>
    private OnlineRewardDataList()
    {
        dataList = new List<CumulativeData>();
    }
    private static OnlineRewardDataList _instace = null;

    public static OnlineRewardDataList GetInstance()
    {
        if (_instace == null)
        {
            _instace = new OnlineRewardDataList();
        }
        return _instace;
    }

    /// <summary>
    /// Raises timeDownUpdate with the given time; with no subscribers it does nothing.
    /// </summary>
    public void TimeDownUpdateEvent(int time)
    {
        if (timeDownUpdate != null)
        {
            timeDownUpdate(time);
        }
    }

}
