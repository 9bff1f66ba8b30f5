/*
 * Buffers one table in static state and writes it as a tab-separated UTF-8 text file: a line of
 * column names, a line of type names, then one line per row. Callers declare every column with
 * AddHead first, then add values cell by cell in row-major order with the typed Add methods. Each
 * value is checked against the type of the column the cursor is on, and the cursor wraps to a new
 * row after the last column. SaveFile writes everything and then clears the buffer, so the next
 * table starts empty.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

public static class FileWriter {
    /// <summary>
    /// Column names and lowercased type names; AddHead appends to both, so they stay the same
    /// length and aligned by index.
    /// </summary>
    static List<string> nameList = new List<string>();
    static List<string> typeList = new List<string>();
    //idindex, int index, ---- int value
    static List<List<object>> valueList = new List<List<object>>();
    /// <summary>
    /// Cursor for the next value: lineNumber is the row index in valueList, rowNumber the position
    /// within that row.
    /// </summary>
    static int lineNumber = 0;
    static int rowNumber = 0;

    public static void ClearAllData() {
        nameList.Clear();
        typeList.Clear();
        valueList.Clear();
        lineNumber = 0;
        rowNumber = 0;
    }
    public static void AddHead(string name, DataType dataType) {
        nameList.Add(name);
        // Stored as the enum name in lowercase, so DataType.IntList becomes "intlist"; SaveFile
        // and CheckWhenAddValue compare against these strings.
        typeList.Add(dataType.ToString().ToLower());
    }

    public static void AddInt(int value) {
        if (!CheckWhenAddValue(DataType.Int)) return;
        AddValue(value);
    }

    public static void AddFloat(float value) {
        if (!CheckWhenAddValue(DataType.Float)) return;
        AddValue(value);
    }

    public static void AddString(string value) {
        if (!CheckWhenAddValue(DataType.String)) return;
        AddValue(value);
    }

    public static void AddBool(bool value) {
        if (!CheckWhenAddValue(DataType.Bool)) return;
        AddValue(value);
    }

    public static void AddIntList(List<int> value) {
        if (!CheckWhenAddValue(DataType.IntList)) return;
        AddValue(value);
    }

    public static void AddFloatList(List<float> value) {
        if (!CheckWhenAddValue(DataType.FloatList)) return;
        AddValue(value);
    }

    public static void AddStringList(List<string> value) {
        if (!CheckWhenAddValue(DataType.StringList)) return;
        AddValue(value);
    }

    public static void SaveFile(string pathAndName) {
        try {
            // FileMode.Create makes a new file or truncates an existing one.
            FileStream fs = new FileStream(pathAndName, FileMode.Create);
            //添加 Name
            string str = string.Empty;
            for (int i = 0; i < nameList.Count; i++) {
                str += nameList[i];
                if (i == nameList.Count - 1) {
                    str += '\n';
                }
                else {
                    str += '\t';
                }
            }
            //添加 type
            for (int i = 0; i < typeList.Count; i++) {
                str += typeList[i];
                // Compares against nameList.Count, which equals typeList.Count because AddHead
                // fills both lists.
                if (i == nameList.Count - 1) {
                    str += '\n';
                }
                else {
                    str += '\t';
                }
            }
            //添加数据
            for (int i = 0; i < valueList.Count; i++) {
                for (int j = 0; j < valueList[i].Count; j++) {
                    string thisStr = string.Empty;
                    // The cell's type comes from its column j; list values are joined with ',' and
                    // an empty list writes an empty cell.
                    switch (typeList[j]) {
                        case "int":
                            thisStr = ((int)valueList[i][j]).ToString();
                            break;
                        case "float":
                            thisStr = ((float)valueList[i][j]).ToString();
                            break;
                        case "string":
                            thisStr = (string)valueList[i][j];
                            break;
                        case "bool":
                            thisStr = ((bool)valueList[i][j]).ToString();
                            break;
                        case "intlist":
                            List<int> intList = (List<int>)valueList[i][j];
                            for (int k = 0; k < intList.Count; k++) {
                                thisStr += intList[k].ToString();
                                if (k != intList.Count - 1) {
                                    thisStr += ',';
                                }
                            }
                            break;
                        case "floatlist":
                            List<float> floatList = (List<float>)valueList[i][j];
                            for (int k = 0; k < floatList.Count; k++) {
                                thisStr += floatList[k].ToString();
                                if (k != floatList.Count - 1) {
                                    thisStr += ',';
                                }
                            }
                            break;
                        case "stringlist":
                            List<string> stringList = (List<string>)valueList[i][j];
                            for (int k = 0; k < stringList.Count; k++) {
                                thisStr += stringList[k];
                                if (k != stringList.Count - 1) {
                                    thisStr += ',';
                                }
                            }
                            break;
                        default:
                            // Any other type name is logged and written as an empty cell.
                            Debuger.LogError("DataType Error : " + valueList[i] + "LineNumber is: " + i);
                            break;
                    }
                    str += thisStr;
                    // Tabs go between cells with none after the last column, so a partial final
                    // row still ends with a tab before its newline.
                    if (j != nameList.Count - 1) {
                        str += '\t';
                    }
                }
                str += '\n';
            }
            // The buffer is cleared before encoding and writing, so if those steps throw, the
            // buffered data is already gone.
            ClearAllData();
            char[] charArray = str.ToCharArray();
            byte[] byteArray = new byte[Encoding.UTF8.GetByteCount(charArray)];

            Encoder encoder = Encoding.UTF8.GetEncoder();
            // An Encoder from Encoding.UTF8 writes no byte-order mark; flush true completes the
            // encoding in this single call.
            encoder.GetBytes(charArray, 0, charArray.Length, byteArray, 0, true);
            fs.Write(byteArray, 0, byteArray.Length);
            fs.Flush();
            fs.Close();
        }
        catch (Exception e) {
            // Any failure, file open errors included, is rethrown as a plain Exception carrying
            // only the original message.
            throw new Exception("FileWriter SaveFile Error: " + e.Message);
        }
    }

    private static void AddValue(object value) {
        // Starts a new row list on the first value of each row. With 2 columns, values a, b, c
        // land in rows 0, 0, 1 and leave lineNumber 1 and rowNumber 1.
        if (lineNumber >= valueList.Count) {
            valueList.Add(new List<object>());
        }
        valueList[lineNumber].Add(value);
        rowNumber++;
        if (rowNumber >= nameList.Count) {
            rowNumber = 0;
            lineNumber++;
        }
    }

    private static bool CheckWhenAddValue(DataType dataType) {
        // AddValue wraps rowNumber to 0 when it reaches nameList.Count, so this check only fails
        // when no columns were declared.
        if (rowNumber >= nameList.Count) {
            Debuger.LogError("LineNumber Bigger Than HeadList");
            return false;
        }
        // On a mismatch the value is dropped and the cursor does not move, so the next value is
        // checked against the same column.
        if (dataType.ToString().ToLower() != typeList[rowNumber]) {
            Debuger.LogError("DataType Wrong");
            return false;
        }
        return true;
    }
}
