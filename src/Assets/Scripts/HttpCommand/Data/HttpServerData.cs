/*
 * Describes one game server and its per-command request counts, parsed from a byte reader. After
 * reading, GetDataWithByte reorders the command arrays so the most requested commands come first,
 * keeping each ID paired with its count.
 */
using UnityEngine;
using WelroTro;

namespace WelroTro.HttpCommand.Data
{
    public class HttpServerData
    {
        public enum SERVER_STATE
        {
            CLOSE = 0,	//关闭
            SLEEP,		//休眠
            RUNNING,	//运行中的好
            NONE		//没有服务器
        }
	
	    public static Color[] ServerStateColor = new Color[]{ Color.black , Color.gray , Color.green } ;
	
	
	    public static string[] ServerStateString = new string[]
	    {
		    "关服" , "休眠" , "运行中" , "爆满" , "新服" , "推荐"} ;
	
	    public int serverID;				//区服ID
	
	    public string serverName;			//区服名字
	
	    public SERVER_STATE serverState = SERVER_STATE.NONE;//区服状态
	
	    public string serverIP;				//区服IP
	
	    public int serverPort;				//服务器端口
	
	    public int totalRequestTimes;		//总共请求次数
	
	    public int[] commandIDs;			//请求命令ID数组
	
	    public int[] commandRequestTimes;	//命令请求次数数组
	
	    public void GetDataWithByte( WelrotroByte welrotroByte )
	    {
		    serverID = welrotroByte.ReadInt();
		    serverName = welrotroByte.ReadString();
		    // The int is cast without a range check, so a value outside 0 to 3 is kept as an
		    // unnamed SERVER_STATE.
		    serverState = (SERVER_STATE)welrotroByte.ReadInt();
		    serverIP = welrotroByte.ReadString();
		    serverPort = welrotroByte.ReadInt();
		    totalRequestTimes = welrotroByte.ReadInt();
		
		    // The command list is a count followed by that many (ID, request count) int pairs.
		    int commandCount = welrotroByte.ReadInt();
		    commandIDs = new int[ commandCount ];
		    commandRequestTimes = new int [ commandCount ];
		
		    for( int i = 0 ; i < commandCount ; i ++ )
		    {
			    commandIDs[ i ] = welrotroByte.ReadInt();
			    commandRequestTimes[ i ] = welrotroByte.ReadInt();
		    }
		
	
		    // Bubble sort, descending by request count: equal counts are never swapped, so their
		    // order is kept. Example: counts 3, 7, 5 with IDs a, b, c end as 7, 5, 3 with IDs b,
		    // c, a.
		    for( int i = 0 ; i < commandCount ; i ++ )
		    {
			    for( int j = 0 ; j < commandCount - 1 ; j ++ )
			    {
				    int currentValue = commandRequestTimes[ j ] ;
				    int nextValue =  commandRequestTimes[ j + 1 ] ;
				
				    if( currentValue < nextValue )
				    {
					    int temp = commandIDs[ j ] ;
					    commandRequestTimes[ j ] = commandRequestTimes[ j + 1 ] ;
					    commandIDs[ j ] = commandIDs[ j + 1 ] ;
					    commandRequestTimes[ j + 1 ] = currentValue ;
					    commandIDs[ j + 1 ] = temp ;
				    }
			    }
		    }
	    }
    }
}
