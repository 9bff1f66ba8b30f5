/*
 * Holds one garden plant's saved state in two encodings that share one field order. One is a
 * comma-separated string built by GetSaveString and read by DataFormString; the other is a binary
 * form written by GetByteData and read by InitWithByte.
 */
using UnityEngine;
using System;

namespace WelroTro.Data.PlayerData {
	public class PlayerPlantData 
	{
		public int PlantID;						//植物ID

		public int PlantAlreadyHave;			//玩家花园是否已经拥有当前植物,植物解锁条件: 取前一株植物 PlantAlreadyProducted 与 当前植物出现等级进行对比
												//例如 植物ID=2   则判断植物ID=1的生长指定值 玩家等级
		public string PlantNextProductTime;		//下次产生能量的时间
		public int PlantAlreadyProducted;		//已经指产生多少能量了,目前只针对cell_15
		public int PlantAlreadyPlanted;			//该植物是否已经被种下, 0表示未种下 1表示种下

		//盆栽架属性
		public int PotAlreadyHave;				//玩家花园是否已经拥有当前植物的盆栽架,植物解锁条件: 取前一株植物 PlantAlreadyProducted 与 当前植物出现等级进行对比
												//例如 植物ID=2   则判断植物ID=1的生长指定值 玩家等级
		public int PotEnsureLevel;				//保底等级,根据需求,Pot的保底等级由 PlantEnsureLevel_MIN 和 PlantEnsureLevel_MAX 确定


		//字符串类型为: PlantID + "," + PlantAlreadyHave + "," + PlantNextProductTime + "," + PlantAlreadyProducted + "," + PlantAlreadyPlanted + "," + PotAlreadyHave + "," + PotEnsureLevel
		public string GetSaveString()
		{

			// PlantNextProductTime is inserted unchanged, so the string round-trips only if that
			// time holds no ',' and no ';', which PlayerPlantDataManager puts between records.
			return string.Empty + PlantID + "," + PlantAlreadyHave + "," + PlantNextProductTime + "," + PlantAlreadyProducted + "," + PlantAlreadyPlanted + "," + PotAlreadyHave + "," + PotEnsureLevel;

		}

		public void GetByteData(WelrotroByte byteData)
		{
			// The write order here must match the read order in InitWithByte, because the byte
			// stream carries no field names.
			byteData.WriteInt (PlantID);
			byteData.WriteInt (PlantAlreadyHave);
			byteData.WriteString (PlantNextProductTime);
			byteData.WriteInt (PlantAlreadyProducted);
			byteData.WriteInt (PlantAlreadyPlanted);
			byteData.WriteInt (PotAlreadyHave);
			byteData.WriteInt (PotEnsureLevel);

		}
		public void InitWithByte(WelrotroByte byteData)
		{
			    PlantID = byteData.ReadInt();
				PlantAlreadyHave = byteData.ReadInt();
				PlantNextProductTime = byteData.ReadString();
				PlantAlreadyProducted = byteData.ReadInt();
				PlantAlreadyPlanted = byteData.ReadInt();
				PotAlreadyHave = byteData.ReadInt();
				PotEnsureLevel = byteData.ReadInt();

		}

		public static PlayerPlantData DataFormString(string dataString)
		{
			// Null or empty input gives null.
			if (dataString == null || dataString.Equals (string.Empty)) {
				
				return null;
			}
			// Seven fields are expected: fewer makes the indexing throw, and extras are ignored.
			// "2,1,t,0,1,0,3" gives PlantID 2, owned, time "t", 0 produced, planted, no pot,
			// ensure level 3.
			string[] data_col = dataString.Split(',');
			
			int offSet = 0;			

			PlayerPlantData data = new PlayerPlantData ();

			data.PlantID = int.Parse(data_col[offSet ++]);

			data.PlantAlreadyHave = int.Parse(data_col[offSet ++]);

			data.PlantNextProductTime = data_col[offSet ++];

			data.PlantAlreadyProducted = int.Parse(data_col[offSet ++]);

			data.PlantAlreadyPlanted = int.Parse(data_col[offSet ++]);

			data.PotAlreadyHave = int.Parse(data_col[offSet ++]);

			data.PotEnsureLevel = int.Parse(data_col[offSet ++]);
			return data;
		}

	}
}
