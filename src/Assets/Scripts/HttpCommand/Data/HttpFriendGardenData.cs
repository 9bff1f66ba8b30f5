/*
 * Record for one friend's garden summary. InitWithByte reads from the reader's current position in
 * this order: an int ID, three strings (name, social ID, head code), then an int plant count. It
 * leaves the reader after them.
 */
using UnityEngine;
using WelroTro;
using WelroTro.Data;
using WelroTro.Data.PlayerData;

namespace WelroTro.HttpCommand.Data
{
    public class HttpFriendGardenData
    {
	    public int  ID;				//玩家ID
	    public string name;				//本服玩家名字
	    public string socialID;			//社交昵称
	    public string headSprteCode;		//头像
	
	    public int plantsNumber;             //植物数量
        public HttpFriendGardenData() 
        {
		
	    }
	
	    //根据字节初始化属性
	    public void InitWithByte(WelrotroByte byteData)
	    {
		    ID = byteData.ReadInt();
		    name = byteData.ReadString();
		    socialID = byteData.ReadString();
		    headSprteCode = byteData.ReadString();
		    plantsNumber = byteData.ReadInt();
	    }
     
    }
}
