/*
 * Loads loading-screen tips from LoadingTip.csv into a shared list and hands them out one at a
 * time in id order, starting from a random id. InitLocalData prefers an asset from AssetResources
 * and otherwise reads the file through WelrotroCSVFile. InitData parses the text only once.
 * GetTipDescription returns the tip whose id equals tipID, then advances tipID and wraps it back
 * to 1.
 */
using System;
using System.Collections;
using UnityEngine;
using WelroTro;

namespace WelroTro.Data.LoadingTip {
    public class TipData {
        public int Tip_Id;
        public string Tip_Description;
        public TipData() {
        }
    }
    public class TipDataList {
        public ArrayList Tiplist;
        private string CSVName = "LoadingTip.csv";
        private int tipID = 1;

        private TipDataList() {
            Tiplist = new ArrayList();
            InitLocalData();
        }

        private static TipDataList _instace = null;

        public static TipDataList GetInstance() {
            if (_instace == null) {
                _instace = new TipDataList();
            }
            return _instace;
        }

        public void InitLocalData() {
            string viruslist_str = null;
            // Cuts at the first '.', so the asset name looked up is "LoadingTip".
            string abName = CSVName.Substring(0, CSVName.IndexOf("."));
            if (AssetResources.instance.GetAssetByName(abName) != null) {
                viruslist_str = AssetResources.instance.GetContents<UnityEngine.Object>(abName, string.Empty).ToString();
            } else {
                viruslist_str = WelrotroCSVFile.GetInstance().LoadFile(CSVName);
            }

            InitData(viruslist_str);
        }
        public void InitData(string data) {
            if (data.Equals(string.Empty)) {
                Debuger.Log("PropDataList InitData : Data initialization failed!");
                return;
            }
            // A second call with the list already filled returns here, so tips are never added
            // twice.
            if (Tiplist.Count > 0)
                return;

		    data = data.Replace ("\r\n", "\r");
		    data = data.Replace ("\n", "\r");
            string[] infoArry = data.Split('\r');
            for (int i = 1; i < infoArry.Length; i++) {
                if (string.IsNullOrEmpty(infoArry[i]))
                    continue;
                TipData data_Re = new TipData();
                string[] _strArry = infoArry[i].Split(';');
                data_Re.Tip_Id = int.Parse(_strArry[0]);
                data_Re.Tip_Description = _strArry[1];
                Tiplist.Add(data_Re);
            }

            // Unity's integer Range excludes its upper bound, so the starting id falls between 1
            // and Count-1.
            tipID = UnityEngine.Random.Range(1, Tiplist.Count);
        }

        TipData GetTipdata() {
            for (int i = 0; i < Tiplist.Count; i++) {
                TipData tipData = (TipData)Tiplist[i];
                if (tipData.Tip_Id == tipID) {
                    return tipData;
                }
            }
            return null;
        }

        /// <summary>
        /// If no tip carries the current id, this returns an empty string and leaves tipID
        /// unchanged, so later calls return empty as well.
        /// </summary>
        public string GetTipDescription() {
            TipData tipData = GetTipdata();
            if (tipData != null) {
                SetTipID();
                return tipData.Tip_Description;
            }
            
            return string.Empty;
        }

        private void SetTipID()
        {
            // Cycles through ids 1 to Count, assuming tip ids run contiguously from 1. For
            // example, with 5 tips, id 5 advances to 6 and then wraps to 1.
            tipID++;
            if (tipID > Tiplist.Count)
                tipID = 1;
        }
    }
}
