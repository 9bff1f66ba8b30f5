/*
 * Keeps the selected language in a static cache backed by the SETING_LANGUGE save entry.
 */
using UnityEngine;
using WelroTro;
namespace WelroTro.Data.PlayerData
{
    public class LangugeData
    {
        public enum LangugeType{
            LangugeCN,
            LangugeEN,
            LangugeNone,
        }

        private static LangugeType langugeType_ = LangugeType.LangugeNone;
        public static LangugeType langugeType 
        {
            get
            {
                // LangugeNone marks the cache as unread, so the saved value is loaded on the first
                // get; the setter updates the cache and saves at once.
                if(langugeType_ == LangugeType.LangugeNone)
                {
                    langugeType_ = (LangugeType)WelrotroSave.GetInt("SETING_LANGUGE");
                }
                return langugeType_;
            }
            set
            {
                langugeType_ = value;
                WelrotroSave.SetInt("SETING_LANGUGE", (int)langugeType_, true);
            }
        }
    }
}
