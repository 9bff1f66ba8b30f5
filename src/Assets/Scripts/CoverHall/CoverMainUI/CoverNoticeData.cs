/*
 * Holds one notice's fields; any key missing from the response stays null.
 */
using UnityEngine;

/// <summary>
/// 公告数据
/// </summary>
public class CoverNoticeData {
    public string noticeId;
    public string noticeTitle;
    public string noticeContent;
    public string noticeInfo;
    public string appkey;
    public string noticeLink;
}
