/*
 * Holds, as a lazily created singleton, the pre-battle items chosen for the next battle.
 * SetPreDataList replaces the list with one entry per shop id. Each shop id is resolved through
 * ShopDataList to its prop id, with a count of 1. isBuyBattlePreItem reports whether any were
 * chosen, and ClearList empties the list.
 */
using System.Collections;
using System.Collections.Generic;
using WelroTro.Data.Shop;

public class BattlePreDataManager  {

    private List<BattlePreData> preDataList;

    private static BattlePreDataManager _instance;

    public static BattlePreDataManager Instance{
        get {
            // The first access creates the instance and its empty list, so ClearList never sees a
            // null list.
            if (_instance == null) {
                _instance = new BattlePreDataManager();
                _instance.Init();
            }
            return _instance;
        }
    }

    private void Init() {
        preDataList = new List<BattlePreData>();
    }

    public void SetPreDataList(ArrayList array) {
        ClearList();
        for (int i = 0; i < array.Count; i++) {
            // Each ArrayList element must be a boxed int, or the cast throws. A shop id with no
            // ShopData makes data null, and reading Item_PropID then throws.
            int id = (int)array[i];
            ShopData data = ShopDataList.GetInstance().GetShopdata(id);
            BattlePreData battlePreData = new BattlePreData(data.Item_PropID, 1);
            preDataList.Add(battlePreData);
        }

        // Logs every entry through BattlePreData's own void ToString, which hides object.ToString.
        foreach (var item in preDataList) {
            item.ToString();
        }
    }

    public bool isBuyBattlePreItem() {
        if (preDataList== null || preDataList.Count == 0) {
            return false;
        }
        return true;
    }

    public List<BattlePreData> GetBattlePreList() {
        return preDataList;
    }

    public void ClearList() {
        preDataList.Clear();
    }
}

/// <summary>
/// One chosen item: the prop id and how many of it.
/// </summary>
public class BattlePreData{
    public int ItemId;
    public int Num;

    public BattlePreData(int item,int num){
        ItemId = item;
        Num = num;
    }

    public void ToString() {
        Debuger.Log("==================ItemId=" + ItemId + "  Num=" + Num);
    }
}
