/*
 * Lazily loads floor tile templates from a semicolon-separated CSV and hands out copies by ID, so
 * every placed tile tracks its own health.
 */
using System.Collections;
using System;


namespace WelroTro.Data.Customs{
	public class BlockGroundDataList
	{
		public	ArrayList groundList;
		
		private	string CSVName = "Special_block_List.csv";
		
		private static BlockGroundDataList _instance = null;
		public static BlockGroundDataList GetInstance()
		{
			if (_instance == null) {
				_instance = new BlockGroundDataList ();

			}
			return _instance;
		}
		
		public BlockGroundDataList() 
		{
			InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
		}

		private	void InitData(string data)
		{
			if (data.Equals (String.Empty)) {
				WelrotroLog.Debug ("BlockGroundDataList  InitData : Data initialization failed!");
				return;
			} 
			groundList = new ArrayList();
			data = data.Replace ("\r\n", "\r");
			data = data.Replace ("\n", "\r");

			// Empty lines are not removed by this split, unlike in the attachment list.
			string[] indexs = data.Split ('\r');
			// Row 0 is the header. Column 0 holds the ID, 4 the image name and 5 the base score,
			// and health keeps its class default.
			for (int index = 1; index < indexs.Length; index++) {
				BlockGroundData	groundData = new BlockGroundData();
				string[] cowIndex = indexs[index].Split (';');
				groundData.ID = int.Parse (cowIndex [0]);
				groundData.imageName = cowIndex [4];
				groundData.baseScore = int.Parse (cowIndex [5]);
				groundList.Add(groundData);
			}
			WelrotroLog.Debug ("BlockGroundDataList InitData Sucess!");
		}

		/// <summary>
		/// Searches linearly and returns a fresh copy, or null when no template has the ID.
		/// </summary>
		public	BlockGroundData	CopyGroundWithID(int groundID)
		{
			for (int i = 0; i < groundList.Count; i++) {
				BlockGroundData	orignData = (BlockGroundData)groundList[i];
				if(orignData.ID ==groundID)
				{
					BlockGroundData	copyData = BlockGroundData.CopyData(orignData);
					return copyData;
				}
			}
			return null;
		}
	}
}
