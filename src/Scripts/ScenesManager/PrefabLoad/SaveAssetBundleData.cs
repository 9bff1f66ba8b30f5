/*
 * Stores a number for each asset bundle package name and saves them under
 * WELROTRO_ASSETBOUNDLE_VERSION as "name,number" records joined by ';'. SaveAssetBundleDataList is
 * a singleton created on first use, and its constructor loads the saved string.
 * DeleAssetBundleData, AddAssetBundle and SetNewNumber each rewrite the whole string through
 * SaveData when they change an entry. Lookups compare names exactly and use the first match.
 */
using System.Collections;

 /// <summary>
/// 保存拆包版本存贮类
/// </summary>
namespace WelroTro
{
  public class SaveAssetBundleData
  {
    public string PackAgeName;

    public int Number;
  }

  public class SaveAssetBundleDataList
  {
    /// <summary>
    /// Stays null when nothing was saved. GetData and both AddAssetBundle overloads handle null,
    /// but DeleAssetBundleData, SaveData and SetNewNumber loop over it directly, so on a first run
    /// an add must come first.
    /// </summary>
    public ArrayList SaveAssetList;

    public SaveAssetBundleDataList()
    {
      InitSaveAssetBundleData();
    }

    private static SaveAssetBundleDataList _instace = null;

    public static SaveAssetBundleDataList GetSaveDatalist()
    {
      if (_instace == null)
      {
        _instace = new SaveAssetBundleDataList();
      }
      return _instace;
    }
    //获取原数据
    void InitSaveAssetBundleData()
    {
      string data = WelrotroSave.GetString("WELROTRO_ASSETBOUNDLE_VERSION");

      if (data == null || data.Equals(string.Empty))
      {
        return;
      }
      SaveAssetList = new ArrayList();
      SaveAssetBundleData one;

      string[] dataList = data.Split(';');

      for (int i = 0; i < dataList.Length; i++)
      {
        one = new SaveAssetBundleData();

        // Each record needs a name and an integer after the comma, or int.Parse throws.
        string[] valueData = dataList[i].Split(',');

        one.PackAgeName = valueData[0];

        one.Number = int.Parse(valueData[1]);

        SaveAssetList.Add(one);
      }
    }
    //删除一个版本
    public void DeleAssetBundleData(string packKey)
    {
      for (int i = 0; i < SaveAssetList.Count; i++)
      {
        SaveAssetBundleData one = (SaveAssetBundleData)SaveAssetList[i];

        if (one.PackAgeName.Equals(packKey))
        {
          // Only the first match is removed, and the loop stops at once, so the shifted indices
          // are never read.
          SaveAssetList.Remove(one);
          SaveData();
          break;
        }
      }
    }

    public void SaveData()
    {
      string data = string.Empty;

      for (int i = 0; i < SaveAssetList.Count; i++)
      {
        SaveAssetBundleData one = (SaveAssetBundleData)SaveAssetList[i];

        if (i == SaveAssetList.Count - 1)
        {
          // There is no ';' after the last record, so a list of one saves as "name,number"; names
          // must not contain ',' or ';' to read back the same.
          data = data + "" + one.PackAgeName + "," + one.Number;
        }
        else
        {
          data = data + "" + one.PackAgeName + "," + one.Number + ";";
        }
      }
      WelrotroSave.SetString("WELROTRO_ASSETBOUNDLE_VERSION", data, true);
    }
    //获取某个版本
    public SaveAssetBundleData GetData(string packKey)
    {
      if (SaveAssetList == null)
      {
        // null means either nothing has been saved or no entry has this name.
        return null;
      }
      if (SaveAssetList.Count > 0)
      {
        for (int i = 0; i < SaveAssetList.Count; i++)
        {
          SaveAssetBundleData one = (SaveAssetBundleData)SaveAssetList[i];

          if (one.PackAgeName.Equals(packKey))
          {
            return one;
          }
        }
      }
      return null;
    }
    //添加版本
    public void AddAssetBundle(SaveAssetBundleData AssetBund)
    {
      if (SaveAssetList == null)
      {
        SaveAssetList = new ArrayList();
      }
      for (int i = 0; i < SaveAssetList.Count; i++)
      {
        SaveAssetBundleData one = (SaveAssetBundleData)SaveAssetList[i];

        if (one.PackAgeName.Equals(AssetBund.PackAgeName))
        {
          // An existing entry is changed in place, and written, only when its number differs; the
          // passed object itself is not stored.
          if (one.Number != AssetBund.Number)
          {
            one.Number = AssetBund.Number;
            SaveData();
          }
          return;
        }
      }
      // New names are added at the end, e.g. adding ("ui", 3) to a saved "map,2" gives
      // "map,2;ui,3".
      SaveAssetList.Add(AssetBund);
      SaveData();
    }

    public void AddAssetBundle(string key, int number)
    {
      if (SaveAssetList == null)
      {
        SaveAssetList = new ArrayList();
      }
      for (int i = 0; i < SaveAssetList.Count; i++)
      {
        SaveAssetBundleData one = (SaveAssetBundleData)SaveAssetList[i];

        if (one.PackAgeName.Equals(key))
        {
          if (one.Number != number)
          {
            one.Number = number;
            SaveData();
          }
          return;
        }
      }
      // Unlike the other overload, this one builds a new entry from key and number.
      SaveAssetBundleData AssetBund = new SaveAssetBundleData();
      AssetBund.PackAgeName = key;
      AssetBund.Number = number;
      SaveAssetList.Add(AssetBund);
      SaveData();
    }
    //更改某个版本的版本号
    public void SetNewNumber(string name, int number)
    {
      // Unlike AddAssetBundle, an unknown name is ignored, and a match is saved even if the number
      // is unchanged.
      for (int i = 0; i < SaveAssetList.Count; i++)
      {
        SaveAssetBundleData one = (SaveAssetBundleData)SaveAssetList[i];

        if (one.PackAgeName.Equals(name))
        {
          one.Number = number;
          SaveData();
          break;
        }
      }
    }
  }
}
