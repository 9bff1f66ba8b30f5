/*
 * Loads the store table from store.csv once, through a lazily created StoreDataList singleton, and
 * looks entries up by ID. Each row after the header becomes a StoreData holding ID, AppKey,
 * Discount, Rmb, SaleValue and Diamond.
 */
using System;
using System.Collections;

namespace WelroTro.Data.PlayerData
{
	public class StoreData
	{
		public int  ID;
		public string AppKey;
		public string Discount;
		public int Rmb;
		public int SaleValue;
		public int Diamond;

		public StoreData(){}
	}

	public 	class StoreDataList
	{
		public ArrayList StoreList;
		private string CSVName = "store.csv";

		public static StoreDataList GetInstance()
		{
			if (_instance == null) {
				_instance = new StoreDataList ();	
			}

			return _instance;
		}

		private static StoreDataList _instance = null;

		public StoreDataList()
		{
			//data init;
			string strInfo = WelrotroCSVFile.GetInstance().LoadFile (CSVName);
			InitData(strInfo);
		}



		/// <summary>
		/// Line endings are normalised to '\r', so CRLF, LF and CR files split the same way. Row 0
		/// is a header and blank rows are skipped. Fields are ';'-separated in the order assigned
		/// below, and a non-numeric numeric field makes Parse throw.
		/// </summary>
		public  void InitData(string data)
		{
			// With empty input it logs and returns, leaving StoreList unassigned.
			if(data.Equals(string.Empty))
			{
				WelrotroLog.Debug("PlayerLuckDrawDataList InitData : Data initialization failed!");
				return ;
			}
			
			StoreList=new ArrayList();
			data=data.Replace("\r\n", "\r");
			data=data.Replace("\n", "\r");
			string[] strs=data.Split('\r');
			
			for(int i=1; i<strs.Length; i++)
			{
				if(strs[i].Trim().Length == 0)
					continue;
				StoreData tmpData=new StoreData();
				string[] strsAsset=strs[i].Split(';');
				tmpData.ID = Int32.Parse( strsAsset[0]);
				tmpData.AppKey = strsAsset[1];
				tmpData.Discount = strsAsset[2];
				tmpData.Rmb = Int32.Parse(strsAsset[3]);
				tmpData.SaleValue = int.Parse(strsAsset[4]);
				tmpData.Diamond = int.Parse (strsAsset[5]);
				StoreList.Add(tmpData);
			}
			
			WelrotroLog.Debug("PlayerLuckDrawDataList InitData Sucess");
		}
		
		/// <summary>
		/// Linear search through the rows; returns null when no row has that ID.
		/// </summary>
		public StoreData GetStoreData(int itemsID)
		{

			for(int i=0; i<StoreList.Count; i++)
			{
				StoreData tmpData=(StoreData)StoreList[i];
				if(tmpData.ID==itemsID)
				{
					return tmpData;
				}
				
				
			}
			
			
			return null;
		}
	}
}
