/*
 * Holds the plant records of one garden in a list, filled from a byte reader as a name, a count
 * and then that many records. Lookups scan the list and act on the first record whose PlantID
 * matches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WelroTro.Data.PlayerData
{
	public class PlayerGardenData: MonoBehaviour
	{
		public IList<PlayerPlantData> list;

		//花园名称
		public string GardenName;

			public PlayerGardenData()
			{
				list = new List<PlayerPlantData>();
			}

			public bool InitGardenData(WelrotroByte welrotroByte)
			{
				// The name is read and stored before the count check, so it is set even when false
				// is returned; records are appended to whatever the list already holds.
				string name = welrotroByte.ReadString ();

				GardenName = name;

				int count = welrotroByte.ReadInt ();

				if (count <= 0) {

					return false;
				}

				for (int i = 0; i < count; i++) {

					PlayerPlantData data = new PlayerPlantData ();
					data.InitWithByte (welrotroByte);
					list.Add (data);
				}

				return true;
			}

		    public PlayerPlantData GetPlantData(int plantID)
			{

				for (int i = 0; i < list.Count; i++) {
					
					PlayerPlantData data = list[i];

					if (data.PlantID == plantID) {
						
						return data;
					}
				}

				return null;

			}

			public void GetPlant(int plantID)
			{
				for (int i = 0; i < list.Count; i++) {

					PlayerPlantData data = list[i];

					if (data.PlantID == plantID) 
					{
						// Marks the plant as owned with 1; an ID with no record is ignored. GetPot
						// does the same for PotAlreadyHave.
						data.PlantAlreadyHave = 1;
						return;
					}
				}
			}

			public void GetPot(int plantID)
			{
				for (int i = 0; i < list.Count; i++) {

					PlayerPlantData data = list[i];

					if (data.PlantID == plantID) 
					{
						data.PotAlreadyHave = 1;
						return;
					}
				}
			}

    }
}
