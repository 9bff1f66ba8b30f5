/*
 * Lazily loads attachment types from a semicolon-separated CSV on first access and answers lookups
 * by ID. It also turns a record into BlockAttachmentData, choosing the category and the drop and
 * link flags by the record's Chinese name.
 */
using System.Collections;
using System;


namespace WelroTro.Data.Customs{
	public class AttachmentDataList
	{
		public	ArrayList attachList;
		
		private	string CSVName = "Attachment_List.csv";
		
		private static AttachmentDataList _instance = null;
		public static AttachmentDataList GetInstance()
		{
			if (_instance == null) {
				_instance = new AttachmentDataList ();

			}
			return _instance;
		}
		
		public AttachmentDataList() 
		{
			InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
		}

		private	void InitData(string data)
		{
			// On an empty file this logs and returns, leaving attachList unassigned.
			if (data.Equals (String.Empty)) {
				WelrotroLog.Debug ("AttachmentDataList  InitData : Data initialization failed!");
				return;
			} 
			attachList = new ArrayList();
			// Turns CRLF and LF line endings into CR so one split handles both, and empty lines
			// are dropped.
			data = data.Replace ("\r\n", "\r");
			data = data.Replace ("\n", "\r");

			AttachmentData attData;
			string[] indexs = data.Split (new char[] { '\r' }, StringSplitOptions.RemoveEmptyEntries);
			// Starts at 1 to skip the header row. Columns read are 0 ID, 1 name, 2 HP and 5 base
			// score, and int.Parse throws on a non-numeric field.
			for (int index = 1; index < indexs.Length; index++) {
				attData = new AttachmentData();
				string[] cowIndex = indexs[index].Split (';');
				attData.ID = int.Parse (cowIndex [0]);
				attData.CNName = cowIndex [1]; 
				attData.HP = int.Parse (cowIndex [2]);
				attData.createSound =cowIndex [2];
				attData.ENName = string.Empty;
				attData.baseScore = int.Parse(cowIndex[5]);
				attachList.Add(attData);
			}
			WelrotroLog.Debug ("AttachmentDataList InitData Sucess!");
		}

		public	AttachmentData	GetAttachForID(int attachID)
		{
			// Linear scan returning the first match, or null when no ID matches.
			for (int i = 0; i < attachList.Count; i++) {
				AttachmentData	adata = (AttachmentData)attachList[i];
				if(adata.ID ==attachID)
				{
					return adata;
				}
			}
			return null;
		}

		public	BlockAttachmentData GetBlockAttachForAttach(AttachmentData attachmentData)
		{
			if (attachmentData == null) {
				return null;				
			}
			BlockAttachmentData blockAtt = new BlockAttachmentData ();
			// Mucus blocks both dropping and linking; the three lock and cage types allow links
			// but not drops. Any other name keeps the class defaults but still gets HP and score.
			if (attachmentData.CNName.Equals ("粘液")) {
				blockAtt.category = BlockAttachmentData.AttachmentCategory.AttachmentMucus;
				blockAtt.blockDropEnable = false;
				blockAtt.blockLinkEnable = false;
			} else if (attachmentData.CNName.Equals ("卡子")) {
				blockAtt.category = BlockAttachmentData.AttachmentCategory.AttachmentLock;
				blockAtt.blockDropEnable = false;
				blockAtt.blockLinkEnable = true;
			} else if (attachmentData.CNName.Equals ("牢笼")) {
				blockAtt.category = BlockAttachmentData.AttachmentCategory.AttachmentCage;
				blockAtt.blockDropEnable = false;
				blockAtt.blockLinkEnable = true;
			} else if (attachmentData.CNName.Equals ("带锁牢笼")) {
				blockAtt.category = BlockAttachmentData.AttachmentCategory.AttachmentKeyCage;
				blockAtt.blockDropEnable = false;
				blockAtt.blockLinkEnable = true;
			}
			blockAtt.healthValue = attachmentData.HP;
			blockAtt.baseScore = attachmentData.baseScore;
			return blockAtt;
		}
	}
}
