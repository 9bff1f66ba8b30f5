/*
 * Indexes table rows by ID: row 0 is skipped, row 1 supplies the column headers for every
 * FileRowData, and each row from 2 on becomes an entry keyed by GetID.
 */
using UnityEngine;
using System.Collections.Generic;

public class FileData{
    private Dictionary<int, FileRowData> fileDataDic = new Dictionary<int, FileRowData>();

    public FileData(string[][] strTemp) {
        for (int i = 2; i < strTemp.Length; i++) {
            FileRowData fileRowData = new FileRowData(strTemp[1],strTemp[i]);
            // A repeated ID makes Dictionary.Add throw.
            fileDataDic.Add(fileRowData.GetID(),fileRowData);
        }
    }

    public FileRowData GetFileRowDataByID(int id) {
        if (fileDataDic.ContainsKey(id)) {
            return fileDataDic[id];
        }
        return null;
    }

    /// <summary>
    /// Returns the live dictionary, not a copy.
    /// </summary>
    public Dictionary<int, FileRowData> GetFileDataDic() {
        return fileDataDic;
    }
}
