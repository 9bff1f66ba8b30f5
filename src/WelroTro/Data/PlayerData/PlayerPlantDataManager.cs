/*
 * Keeps the player's garden plant records in a single instance created when the class is first
 * used. Construction loads the records from the save key PLAYER_PLANT_INFO, where records are
 * joined by ';' and parsed one by one. If nothing is saved, defaults are built from the plant
 * table plus the config's base pots. SaveData writes the list back in the same format, and the
 * GetMax methods scan the list in order for the last record of the leading run that has a flag
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.PlayerData;
using WelroTro.Data.Plant;

namespace WelroTro.Data.PlayerData
{
	public class PlayerPlantDataManager
	{
		public PlayerGardenData gardenData; 


		public PlayerPlantDataManager() {

			gardenData = new PlayerGardenData();
			
			InitPlayerPlantData();

		}

		/// <summary>
		/// The static initializer runs the constructor, and with it the save load, before
		/// GetInstance first returns.
		/// </summary>
		static PlayerPlantDataManager _instance = new PlayerPlantDataManager();

		public static PlayerPlantDataManager GetInstance()
		{

			return _instance;

		}

		public void InitPlayerPlantData()
		{

			// Replaces the list, so calling this again reloads from the save instead of appending.
			gardenData.list = new List<PlayerPlantData>();

			string playerPlantData = WelrotroSave.GetString("PLAYER_PLANT_INFO");

			//非空判断,如果数据为空则创建并初始化一份数据
			if (playerPlantData.Equals(string.Empty)) {

				InitPlayerDefaultData();

				return;
			}


			//数据源拆分
			string[] data_row = playerPlantData.Split(';');

			for (int i = 0; i < data_row.Length; i++) {
				PlayerPlantData data = PlayerPlantData.DataFormString(data_row[i]);
				gardenData.list.Add(data);

			}

		}

		private void InitPlayerDefaultData()
		{
			IList<PlantData> plantList = PlantDataList.GetInstance ().list;

			for (int i = 0; i < plantList.Count; i++) {
				
				PlantData data = plantList[i];

				PlayerPlantData playerPlantData = new PlayerPlantData();

				playerPlantData.PlantID = data.PlantID;

				playerPlantData.PlantAlreadyHave = 0; // 初始化时所有植物均为false,对于初始玩家必定拥有的植物本地忽略,

				playerPlantData.PlantNextProductTime = LinesDefine.LINE_DEFINE_DATE_STRING;

				playerPlantData.PlantAlreadyProducted = 0;
				playerPlantData.PlantAlreadyPlanted = 0;
				playerPlantData.PotAlreadyHave = 0;

				// Unity's integer Random.Range excludes the max, so MIN 3 and MAX 6 give 3, 4 or
				// 5.
				playerPlantData.PotEnsureLevel = UnityEngine.Random.Range(data.PotEnsureLevel_MIN, data.PotEnsureLevel_MAX);


				gardenData.list.Add(playerPlantData);


			}

			// The config value is a comma-separated list of plant IDs whose pots start owned;
			// GetPot skips any ID that has no record. These defaults are not saved here; SaveData
			// has to be called for that.
			string basePots = WelrotroConfig.instance ().getConfigValue ("PlantBasePots");

			string[] basePotOne = basePots.Split(',');

			for ( int i = 0; i < basePotOne.Length; i++) {

				int thispot = int.Parse(basePotOne[i]);

                 GetPot(thispot);
			}


		}

		public void SaveData()
		{	
			string saveResult = string.Empty;

		  	for (int i = 0; i < gardenData.list.Count; i++) {
				
				PlayerPlantData data = gardenData.list[i];

				saveResult += data.GetSaveString();

				// No separator follows the last record, which matches the ';' split in
				// InitPlayerPlantData.
				if (i != gardenData.list.Count - 1) {
					saveResult += ";";	
				}	
		  	}
			
			WelrotroSave.SetString("PLAYER_PLANT_INFO", saveResult, true);

		}

		/**
		 *  PlayerPlantData GetPlantData(int plantID) 根据 植物ID来从 PlayerGraden 中检索该条记录
		 *   
		 *   
		 * */

		public PlayerPlantData GetPlantData(int plantID)
		{
			 return gardenData.GetPlantData(plantID);

		}

		public PlayerPlantData GetMaxPlantData()
		{

			for (int i = 0; i < gardenData.list.Count; i++)
			{
				PlayerPlantData data = gardenData.list[i];
				
				// Stops at the first record that is not owned, so flags 1,1,0,1 return index 1 and
				// ignore the later owned record. Returns null if the first record is not owned and
				// the last record if all are; an empty list reaches index -1 and throws.
				if(data.PlantAlreadyHave != LinesDefine.LINE_INT_BOOL_TRUE) {
					
					if (i > 0) {
						return gardenData.list[i - 1];
					}
					return null;
				}
				
			}

           return gardenData.list[gardenData.list.Count - 1];

		}

		public PlayerPlantData GetMaxPlantHasPlantedData()
		{
			for (int i = 0; i < gardenData.list.Count; i++)
			{
				PlayerPlantData data = gardenData.list[i];
				
				// Same scan as GetMaxPlantData, using the planted flag.
				if(data.PlantAlreadyPlanted != LinesDefine.LINE_INT_BOOL_TRUE) {
					
					if (i > 0) {
						return gardenData.list[i - 1];
					}
					return null;
				}
				
			}

			return gardenData.list[gardenData.list.Count - 1];

		}


		public PlayerPlantData GetMaxPotData()
		{
            for (int i = 0; i < gardenData.list.Count; i++) {

				PlayerPlantData data = gardenData.list[i];
					
			    // Same scan, using the pot flag.
			    if (data.PotAlreadyHave != LinesDefine.LINE_INT_BOOL_TRUE) {

					if (i > 0) {
						return gardenData.list[i - 1];
					}
					return null;
				}
			}

			return gardenData.list[gardenData.list.Count - 1];

		}

		public void GetPlant(int plantID)
		{

			gardenData.GetPlant (plantID);

		}

		public void GetPot(int plantID)
		{

			gardenData.GetPot (plantID);

		}

	}
}
