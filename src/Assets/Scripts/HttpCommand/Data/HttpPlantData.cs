/*
 * Extends PlayerPlantData and fills seven of its inherited fields from a byte reader: five ints
 * with one string, the next product time, in third place. The read order has to match the order
 * the sender wrote them.
 */
using UnityEngine;
using WelroTro.Data; 
using WelroTro.Data.PlayerData;
using WelroTro.HttpCommand;

namespace WelroTro.HttpCommand.Data
{
    public class HttpPlantData : PlayerPlantData
    {
        public HttpPlantData()
        {

        }

        //根据字节初始化数据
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
    }
}
