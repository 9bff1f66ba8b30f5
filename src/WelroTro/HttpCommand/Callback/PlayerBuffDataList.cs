using System.Collections.Generic;

namespace WelroTro.HttpCommand.Data
{
    /// <summary>
    /// The pet buffs the server says the player has (answer to the pet buff request).
    /// </summary>
    public class PlayerBuffDataList
    {
        public class PlayerBuffData
        {
            public int buffID;         // buff table id
            public int characterID;    // pet the buff is on
            public string overTime;    // when the buff ends

            public void InitWithByte(WelrotroByte byteData)
            {
                buffID = byteData.ReadInt();
                characterID = byteData.ReadInt();
                overTime = byteData.ReadString();
            }
        }

        public IList<PlayerBuffData> list = new List<PlayerBuffData>();

        private static PlayerBuffDataList _instance = new PlayerBuffDataList();
        public static PlayerBuffDataList GetInstance()
        {
            return _instance;
        }

        public void InitBuffData(WelrotroByte welrotroByte)
        {
            list = new List<PlayerBuffData>();
            int count = welrotroByte.ReadInt();
            for (int i = 0; i < count; i++)
            {
                PlayerBuffData data = new PlayerBuffData();
                data.InitWithByte(welrotroByte);
                list.Add(data);
            }
        }
    }
}
