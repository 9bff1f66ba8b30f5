/*
 * Parses PackageCSV.csv into package records holding a name, a number and a path, kept by a lazily
 * created singleton and looked up by name.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using  System.Collections;
using UnityEngine;



namespace WelroTro
{
    public class PackAgeData
    {
        public string PackAgeName;
        public int Number;
        public string Path;
        /// <summary>
        /// Starts empty in the constructor; InitData does not fill it.
        /// </summary>
        public ArrayList RelyList;
        public PackAgeData()
        {
            RelyList = new ArrayList();
        }
    }
    public class PackAgeDataList
    {
        /// <summary>
        /// Initialised at declaration, so when the file is empty the list stays empty rather than
        /// null.
        /// </summary>
        public  ArrayList packAgeDataList = new ArrayList();
        string CSVName = "PackageCSV.csv";

        public PackAgeDataList()
        {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }
        static PackAgeDataList _instance = null;
        public static PackAgeDataList GetInstance()
        {
            if (_instance == null)
            {
                _instance = new PackAgeDataList();
            }
            return _instance;
        }

        public void InitData(string data)
        {
            if (data.Equals(string.Empty))
            {
                WelrotroLog.Debug("PackAgeDataList InitData : Data initialization failed!");
                return;
            }
            packAgeDataList = new ArrayList();
            // "\r\n" is collapsed before a bare "\n" so a Windows line ending does not leave an
            // empty row.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");
            string[] strArray = data.Split('\r');

            // Row 0 is the header; empty rows, such as one after a trailing newline, are skipped.
            for (int i = 1; i < strArray.Length; i++)
            {
                if (string.IsNullOrEmpty(strArray[i]))
                {
                    continue;
                }
                PackAgeData packAgeData = new PackAgeData();
                // Columns: 0 name, 1 integer number, 2 path; further columns are ignored.
                string[] strlist = strArray[i].Split(';');
                packAgeData.PackAgeName = strlist[0];
                packAgeData.Number = int.Parse(strlist[1]);
                packAgeData.Path = strlist[2];


                packAgeDataList.Add(packAgeData);
            }
            WelrotroLog.Debug("packAgeDataList InitData Sucess");
           
        }

        /// <summary>
        /// Exact, case-sensitive name match; the first match wins and no match returns null.
        /// </summary>
        public PackAgeData GetPackAgeData(string name)
        {
            for (int i = 0; i < packAgeDataList.Count; i++)
            {
                PackAgeData packData = (PackAgeData)packAgeDataList[i];
                if (packData.PackAgeName == name)
                {
                    return packData;
                }
            }
            return null;
        }

    }
}
