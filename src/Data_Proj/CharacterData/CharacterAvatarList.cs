/// <summary>
/// WelrotroBlock avatar图数据获取接口
/// </summary>

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace WelroTro.Data.CharacterData
{
    /// <summary>
    /// Lazily created singleton that parses the avatar CSV once, on first GetInstance call, and
    /// keeps every row in memory for linear lookups by id.
    /// </summary>
    public class CharacterAvatarList
    {
        private string csvName = "Character_Avatar_Data.csv";
        public IList<CharacterAvatarData> list = new List<CharacterAvatarData>();
        private CharacterAvatarList()
        {
            // The file is loaded through WelrotroCSVFile at construction. A null or empty result
            // leaves the list empty, so every later lookup logs and returns null.
            InitData(WelrotroCSVFile.GetInstance().LoadFile(csvName));
        }

        private static CharacterAvatarList _instance = null;
        public static CharacterAvatarList GetInstance()
        {
            if (_instance == null)
                _instance = new CharacterAvatarList();

            return _instance;
        }
        private void InitData(string text)
        {
            if (text == null || text.Equals(string.Empty))
            {
                WelrotroLog.Debug("CharacterAvatarList 数据初始化失败");
                return;
            }

            // CRLF, bare LF and bare CR are all turned into a single "\r", so one Split works
            // whatever line endings the file uses.
            text = text.Replace("\r\n", "\r");
            text = text.Replace("\n", "\r");
            string[] arr = text.Split('\r');

            // Index 0 is the header row and is skipped.
            for (int i = 1; i < arr.Length; i++)
            {
                if (arr[i].Equals(string.Empty))
                {
                    continue;
                }
                CharacterAvatarData data = new CharacterAvatarData();
                // Each row needs at least 7 semicolon-separated fields. Fewer fields throw
                // IndexOutOfRangeException, and a non-numeric id or number column throws
                // FormatException out of the constructor. Extra fields are ignored.
                string[] temps = arr[i].Split(';');
                data.Id = int.Parse(temps[0]);
                data.PetPrefab = temps[1];
                data.PetBelong = int.Parse(temps[2]);
                data.PrefabAct = int.Parse(temps[3]);
                data.PrefabSkill = int.Parse(temps[4]);
                data.PrefabGrow = int.Parse(temps[5]);
                data.avatarName = temps[6];
                list.Add(data);
            }

            WelrotroLog.Debug("PetDataList init sucess");
        }
        /// <summary>
        /// Returns the first row whose Id matches. Duplicate ids in the file are kept, but only the
        /// earliest one is ever returned.
        /// </summary>
        public CharacterAvatarData GetCharacterAvatarDataById(int avatarID)
        {
            CharacterAvatarData data;
            for (int i = 0; i < list.Count; i++)
            {
                data = list[i];
                if (data.Id == avatarID)
                {
                    return data;
                }
            }
            WelrotroLog.Debug("GetPetDataForID : CharacterAvatar petID 错误! petID : " + avatarID);
            // Null after logging, so callers must handle a missing avatar.
            return null;
        }
    }
}
