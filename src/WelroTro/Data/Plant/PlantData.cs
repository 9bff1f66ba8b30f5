/*
 * Loads plant and pot-shelf settings from a semicolon-separated text file into PlantData records
 * and looks them up by ID. PlantDataList is created lazily as a single instance. The first
 * GetInstance call loads the file through WelrotroCSVFile and parses each data row into list.
 * Later calls reuse that instance, and GetData scans the list. PlantData holds only public fields
 * that the parser fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.Plant;

namespace WelroTro.Data.Plant
{
	public class PlantData
	{
		public int PlantID;						//ID

		public string PlantName;				//植物名称

		public string PlantImage;				//植物图标

		public string PlantAnimation;			//植物动画

		public int  PlantAppearLevel;    			//出现等级

		public int  PlantTimeInterval;   			//性状间隔时间


		public int  PlanProductGerm_MIN; 			//产长生命MIN
		public int PlanProductGerm_MAX;			//产长生命MAX

		public int PlanProductVirm_MIN;			//产微生物MIN
		public int PlanProductVirm_MAX;			//产微生物MAX

		public int PlantProductDiamond_MIN;		//产钻石MIN
		public int PlantProductDiamond_MAX;		//产钻石Max

		public int PlantProductKey_MIN;			//产钥匙min
		public int PlantProductKey_MAX;			//产钥匙max

		public string PlantDescription;			//种子描述

		//配置盆栽架


		// 盆栽架图片
		public string PotImage;


		//盆栽架可能掉落等级
		public int PotDropLevel_MIN;
		public int PotDropLevel_MAX;

		//盆栽架保底等级
		public int PotEnsureLevel_MIN;		//MIN
		public int PotEnsureLevel_MAX;		//MAX

		//盆栽架解锁的砖石
		public int PotUnLockDiamond;
	}
}


namespace WelroTro.Data.Plant
{
	public class PlantDataList
	{
		public IList<PlantData> list;

		private string csvName = "Plant.csv";

		private PlantDataList()
		{

			InitData (WelrotroCSVFile.GetInstance ().LoadFile (csvName));
		}

		static PlantDataList _instance = null;

		public static PlantDataList GetInstance()
		{
			if (_instance == null) {
				// The file is read and parsed only on this first call; every later call returns
				// the same list without reloading.
				_instance = new PlantDataList ();
			}
			return _instance;
		}

		private void InitData(string text)
		{
			if (text == null || text.Equals (string.Empty)) {

				// Null or empty text still leaves an empty list rather than null, so GetData keeps
				// working and simply returns null.
				list = new List<PlantData> ();

				WelrotroLog.Debug ("PlantDataList 数据初始化失败");

				return;
			}
			list = new List<PlantData> ();

			// Both line-ending styles become '\r' so one Split handles either. Replacing "\r\n"
			// first matters: doing "\n" first would turn each "\r\n" into two breaks and create
			// extra blank rows.
			text = text.Replace ("\r\n", "\r");
			text = text.Replace ("\n", "\r");

			//数据源拆分
			string[] data_row = text.Split('\r');

			//数据源读取
			for (int i = 2; i < data_row.Length; i++) { //行读取

				//非空判断
				if (data_row [i].Equals (string.Empty)) {
					// Blank rows, such as the one left by a trailing line break, are skipped.
					continue;
				}

				// Rows from index 2 on are data, since the first two are skipped as headers.
				// Columns are read by position through offSet, so the file's column order must
				// match the sequence below. A missing or non-numeric column throws out of
				// InitData.
				string[] data_col = data_row [i].Split (';');

				int offSet = 0;

				PlantData bean = new PlantData ();

				bean.PlantID = int.Parse (data_col [offSet++]);

				bean.PlantName = data_col [offSet++];

				bean.PlantImage = data_col [offSet++];

				bean.PlantAnimation = data_col [offSet++];

				bean.PlantAppearLevel = int.Parse (data_col [offSet++]);

				bean.PlantTimeInterval = int.Parse(data_col[offSet++]);

				// Each product range is one column written as "min&max"; for example "3&8" gives
				// MIN 3 and MAX 8.
				string[] proDatas = data_col[offSet ++].Split('&');

				bean.PlanProductGerm_MIN = int.Parse(proDatas[0]);

				bean.PlanProductGerm_MAX = int.Parse(proDatas[1]);

				string[] prvirmDatas = data_col[offSet ++].Split('&');

				bean.PlanProductVirm_MIN = int.Parse(prvirmDatas[0]);

				bean.PlanProductVirm_MAX = int.Parse(prvirmDatas[1]);

				string[] diamondData = data_col[offSet ++].Split('&');

				bean.PlantProductDiamond_MIN = int.Parse(diamondData[0]);

				bean.PlantProductDiamond_MAX = int.Parse(diamondData[1]);

				string[] keysData = data_col[offSet ++].Split('&');

				bean.PlantProductKey_MIN = int.Parse(keysData[0]);

				bean.PlantProductKey_MAX = int.Parse(keysData[1]);

				bean.PotImage = data_col[offSet ++];

				bean.PotDropLevel_MIN = int.Parse(data_col[offSet ++]);

				bean.PotDropLevel_MAX = int.Parse(data_col[offSet ++]);

				bean.PotEnsureLevel_MIN = int.Parse(data_col[offSet ++]);

				bean.PotEnsureLevel_MAX = int.Parse(data_col[offSet ++]);

				bean.PotUnLockDiamond = int.Parse(data_col[offSet ++]);

				// The description is the last column, read after the pot fields even though it is
				// declared earlier.
				bean.PlantDescription = data_col[offSet ++];

				list.Add (bean);
			}

			WelrotroLog.Debug ("PlantDataList init sucess");

		}

		/// <summary>
		/// A linear search returns the first record with a matching ID, or null when none matches.
		/// A later duplicate ID is never returned.
		/// </summary>
		public PlantData GetData(int plantID)
		{

			for (int i = 0; i < list.Count; i++) {
				
				PlantData data = list[i];

				if (data.PlantID == plantID) {
					
					return data;

				}
			}

			return null;

		}
	}

}
