using System.Collections;
using System.IO;

namespace WelroTro
{
    /// <summary>
    /// Versions of the data files on this device: the list downloaded with updated files
    /// (persistentDataPath/welrotroVersion.csv), else the one shipped in Text_Data.
    /// </summary>
    public class WelrotroVersionDataList
    {
        public const string VersionFileName = "welrotroVersion.csv";

        /// <summary>
        /// WelrotroVersionData of each listed file
        /// </summary>
        public ArrayList oldVersionData = new ArrayList();

        private static WelrotroVersionDataList _instance = null;
        public static WelrotroVersionDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new WelrotroVersionDataList();
            }
            return _instance;
        }

        private WelrotroVersionDataList()
        {
            oldVersion();
        }

        /// <summary>
        /// (Re)reads the version list of the files now on this device
        /// </summary>
        public void oldVersion()
        {
            string text;
            if (File.Exists(WelrotroFile.PathURL() + VersionFileName))
            {
                text = WelrotroCSVFile.GetInstance().LoadFile(VersionFileName);
            }
            else
            {
                WelrotroCSVFile.GetInstance().ReadPlaceData(VersionFileName);
                text = WelrotroCSVFile.resultData;
            }
            InitData(text);
        }

        private void InitData(string data)
        {
            oldVersionData.Clear();
            if (data == null || data.Equals(string.Empty))
            {
                WelrotroLog.warn("WelrotroVersionDataList : version list is empty!");
                return;
            }
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            string[] lines = data.Split('\r');
            //first line is the head
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Equals(string.Empty))
                {
                    continue;
                }
                string[] values = lines[i].Split(';');
                if (values.Length < 2)
                {
                    WelrotroLog.error("WelrotroVersionDataList : bad line \"" + lines[i] + "\"");
                    continue;
                }
                WelrotroVersionData versionData = new WelrotroVersionData();
                versionData.fileName = values[0];
                versionData.version = values[1];
                versionData.localPath = values.Length > 2 ? values[2] : string.Empty;
                oldVersionData.Add(versionData);
            }
        }
    }
}
