/*
 * Parses a config value of comma-separated need:open pairs into PropApearData objects kept in the
 * static arrlist. For example, 3:10,5:20 yields two entries. Each call replaces arrlist, so
 * readers see whichever parse ran last.
 */
using System.Collections;
using WelroTro;

namespace WelroTro.Data.PlayerData
{
    /// <summary>
    /// Prop apear data.
    /// </summary>
    public class PropAppearData
    {
        /// <summary>
        /// The arrlist.
        /// </summary>
        public static ArrayList arrlist;

        public PropAppearData()
        {
        }

        public void pupData(string dt)
        {
           
	        arrlist= new ArrayList();
		    PropApearData proapp;
		    string datax = WelrotroConfig.instance().getConfigValue(dt);
		    string[] asd = datax.Split(',');
		    for (int i = 0; i < asd.Length; i++)
		    {
		        proapp = new PropApearData();
			    string[] dts = asd[i].Split(':');
                // Each pair needs a ':' and two integers; otherwise the indexing or int.Parse
                // throws.
                proapp.NeedConditions = int.Parse(dts[0]);
                proapp.OpenNumber = int.Parse(dts[1]);
                arrlist.Add(proapp);
		    }
        }

    }
}
