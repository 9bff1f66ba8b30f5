/*
 * Parses a count-prefixed run of friend garden records into a new list on the shared instance.
 * Each record is read by HttpFriendGardenData.InitWithByte from the same reader, and the result is
 * reported through dataCome.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    public class HttpFriendGardenDataList
    {
	
	    static HttpFriendGardenDataList _instance = new HttpFriendGardenDataList();
	    public static HttpFriendGardenDataList GetInstance()
	    {
		    return _instance;
	    }
	
	    //已经解析好的好友花园数据列表
	    public IList<HttpFriendGardenData> list;
	
	    //解析数据型的回调
	    public DataComeDel dataCome;
	    public delegate void DataComeDel(bool success);
	    public HttpFriendGardenDataList() 
	    {
		
	    }
	    public void InitFriendGardenDataList(WelrotroByte welrotroByte)
	    {
		    list = new List<HttpFriendGardenData>();
		    int dataNum = welrotroByte.ReadInt();
            // With a count of zero or less the loop body never runs, so list stays empty.
            if (dataNum <= 0)
            {
			    InitOver(true);
			    SystemPopUpBox.GetInstance().ShowPromptInfo("好友花园数据列表","PlayerInfoUICanvas");
            }
		    for(int i=0;i<dataNum;i++)
		    {
			    HttpFriendGardenData f1 = new HttpFriendGardenData();
			    f1.InitWithByte(welrotroByte);
			    list.Add(f1);
		    }
		    InitOver(true);
	    }
	    /// <summary>
	    /// Unlike the other list classes, dataCome is not cleared after it runs, so it stays
	    /// registered for later calls.
	    /// </summary>
	    public void InitOver(bool success)
	    {
		    if(dataCome!=null)
		    {
	  		    dataCome(success);
		    }
	    }
    }
}
