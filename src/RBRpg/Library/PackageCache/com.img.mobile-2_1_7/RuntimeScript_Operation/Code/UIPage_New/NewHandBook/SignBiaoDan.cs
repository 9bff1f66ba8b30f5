/*
 * Loads the sign-in reward table from SignDay.csv once, on the first GetInstance call, and serves
 * rows by ID. Each row becomes a SignBiao holding an ID, a type, and name and amount lists.
 * dayNumber counts the rows parsed, and Sign uses it to decide how many cells to build.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class SignBiao
{
        /// <summary>
        /// ID
        /// </summary>
        public int ID;
        /// <summary>
        /// 签到类型
        /// </summary>
        public int SignType;
        /// <summary>
        /// 神名称
        /// </summary>
        public string[] Name;
        /// <summary>
        /// 数量
        /// </summary>
        public string[] Sum;
        /// <summary>
        /// 类型
        /// </summary>
        public int Type;
        /// <summary>
        /// 签到程序
        /// </summary>
        public ArrayList SilpDays;

        /// <summary>
        /// 单例
        /// </summary>
        static SignBiao _instance = null;
        public static SignBiao GetInstance()
        {
                if (_instance == null)
                {
                        _instance = new SignBiao();
                }
                return _instance;
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        /// <returns></returns>
        public string GetSilpSum()
        {
                // Looks up its own ID in the table and joins the amounts with '|'; for example Sum
                // ["10", "5"] gives "10|5", and an unknown ID gives an empty string.
                SignBiao data = SignBiaoDan.GetInstance().GetSilpDay(ID);
                return data == null ? string.Empty : string.Join("|", data.Sum);
        }
}


public class SignBiaoDan
{
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime day;
        /// <summary>
        /// 签到数据集
        /// </summary>
        public IList<SignBiao> PetDataList;
        /// <summary>
        /// 签到行数
        /// </summary>
        public int dayNumber;

        /// <summary>
        /// 文件名称
        /// </summary>
        private string csvName = "SignDay.csv";

        /// <summary>
        /// 构造函数
        /// </summary>
        private SignBiaoDan()
        {
                // The CSV is read and parsed here, so the first GetInstance call pays the load
                // cost and later calls reuse the same data.
                InitData(WelroTro.WelrotroCSVFile.GetInstance().LoadFile(csvName));
        }

        /// <summary>
        /// 单例
        /// </summary>
        static SignBiaoDan _instance = null;

        public static SignBiaoDan GetInstance()
        {
                if (_instance == null)
                {
                        _instance = new SignBiaoDan();
                }

                return _instance;
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="text"></param>
        private void InitData(string text)
        {
                // On null or empty text, PetDataList stays unassigned and dayNumber stays 0.
                if (text == null || text.Equals(string.Empty))
                {
                        WelrotroLog.Debug("PetDataList 数据初始化失败");
                        return;
                }

                PetDataList = new List<SignBiao>();
                // CRLF is replaced before LF so it becomes one '\r' rather than two, letting a
                // single split handle either line ending.
                text = text.Replace("\r\n", "\r");
                text = text.Replace("\n", "\r");
                SignBiao petData;
                string[] rows = text.Split('\r');
                dayNumber = 0;
                // Row 0 is the header and is skipped, as are blank rows such as the one left by a
                // trailing line break.
                for (int i = 1; i < rows.Length; ++i)
                {
                        if (rows[i] == string.Empty)
                        {
                                continue;
                        }

                        petData = new SignBiao();

                        // Columns are separated by ';': ID, type, names and amounts, and the last
                        // two are split on '|'. A row with fewer than four columns, or with a
                        // non-numeric ID or type, throws.
                        string[] columns = rows[i].Split(';');

                        petData.ID = int.Parse(columns[0]);
                        petData.Type = int.Parse(columns[1]);
                        String Names = columns[2];
                        petData.Name = Names.Split('|');
                        String Sums = columns[3];
                        petData.Sum = Sums.Split('|');
                        PetDataList.Add(petData);
                        dayNumber += 1;
                }
        }

        /// <summary>
        /// 根据ID取得签到数据
        /// </summary>
        /// <param name="PropId"></param>
        /// <returns></returns>
        public SignBiao GetSilpDay(int PropId)
        {
                // Linear search that returns the first row with a matching ID, or null when none
                // matches.
                foreach (SignBiao coppyMaData in PetDataList)
                {
                        if (coppyMaData.ID == PropId)
                        {
                                return coppyMaData;
                        }
                }

                return null;
        }
}
