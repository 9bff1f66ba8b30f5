/*
 * Parses a semicolon-separated association table into a list of row objects and serves it through
 * one lazily created shared instance. The first GetInstance call runs the constructor, which loads
 * the file text and hands it to InitData. GetAssoForID then scans the parsed rows.
 */
using System.Collections;

namespace WelroTro.Data.Customs {
    public class ElementAssoData {
        public int ID;
        public int elementID;
        public int attachID;
        public int fence;
        public int land;
        public string CNName;
        public string ENName;
    }

    public class ElementAssoDataList {
        private readonly string CSVName = "Association_Table.csv";
        /// <summary>
        /// Holds ElementAssoData objects in file order; it stays null if the loaded text is empty.
        /// </summary>
        public ArrayList elementAssoList;

        public ElementAssoDataList() {
            InitData(WelrotroCSVFile.GetInstance().LoadFile(CSVName));
        }

        private static ElementAssoDataList _instance = null;

        public static ElementAssoDataList GetInstance() {
            if (_instance == null) {
                _instance = new ElementAssoDataList();
            }

            return _instance;
        }

        private void InitData(string data) {
            if (data.Equals(string.Empty)) {
                WelrotroLog.Debug("ElementAssoDataList  InitData : Data initialization failed!");
                return;
            }

            elementAssoList = new ArrayList();

            // Replacing "\r\n" before lone "\n" keeps Windows line endings from becoming two
            // separators, so one split on '\r' handles every line-ending style.
            data = data.Replace("\r\n", "\r");
            data = data.Replace("\n", "\r");

            //文件解析
            string[] arrData = data.Split('\r');
            // Index 0 is skipped as the header row, and blank lines such as a trailing newline are
            // ignored.
            for (int i = 1; i < arrData.Length; i++) {
                if (arrData[i].Length == 0) {
                    continue;
                }

                var assoData = new ElementAssoData();

                // Columns are ID, elementID, attachID, fence, land, CNName, and empty numeric
                // cells become 0. For example, "7;;3;;1;X" gives ID 7, elementID 0, attachID 3,
                // fence 0, land 1.
                string[] lineData = arrData[i].Split(';');
                assoData.ID = int.Parse(lineData[0]);

                if (!lineData[1].Equals(string.Empty)) {
                    assoData.elementID = int.Parse(lineData[1]);
                } else {
                    assoData.elementID = 0;
                }

                if (!lineData[2].Equals(string.Empty)) {
                    assoData.attachID = int.Parse(lineData[2]);
                } else {
                    assoData.attachID = 0;
                }

                if (!lineData[3].Equals(string.Empty)) {
                    assoData.fence = int.Parse(lineData[3]);
                } else {
                    assoData.fence = 0;
                }

                if (!lineData[4].Equals(string.Empty)) {
                    assoData.land = int.Parse(lineData[4]);
                } else {
                    assoData.land = 0;
                }

                assoData.CNName = lineData[5];
                // ENName is not read from the file; every row gets an empty string.
                assoData.ENName = string.Empty;

                elementAssoList.Add(assoData);
            }

            WelrotroLog.Debug("ElementAssoDataList InitData Sucess!");
        }


        /// <summary>
        /// Linear search that returns the first row with a matching ID, so with duplicates the
        /// earliest row wins. Returns null when nothing matches.
        /// </summary>
        public ElementAssoData GetAssoForID(int assoID) {
            for (int i = 0; i < elementAssoList.Count; i++) {
                var assoData = (ElementAssoData) elementAssoList[i];
                if (assoData.ID == assoID) {
                    return assoData;
                }
            }

            return null;
        }
    }
}
