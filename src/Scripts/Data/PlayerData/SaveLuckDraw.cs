/// <summary>
/// 以抽奖方式本地保存数据
/// </summary>
using System;
using System.Collections;
using UnityEngine;
using WelroTro;

namespace WelroTro.Data.PlayerData
{
  /// <summary>
  /// Singleton created eagerly on first use of the class, so the saved lottery data is read, or
  /// seeded, at that moment.
  /// </summary>
  public class SaveLuckDraw
  {
    private static SaveLuckDraw _instance = new SaveLuckDraw();

    public static SaveLuckDraw GetInstance()
    {
      return _instance;
    }

    public ArrayList list;

    private LuckDrawData luckDrawData;

    public SaveLuckDraw()
    {
      //获取原数据
      InitPlayerData();
    }

    /// <summary>
    /// Saved format is "itemID,num,appearNum" records joined by ';'. Every record needs three
    /// integer fields, because int.Parse throws on anything else.
    /// </summary>
    private void InitPlayerData()
    {
      string val = WelrotroSave.GetString("PLAYER_LUCK_DATA_SAVED");

      if (val == null || val.Equals(string.Empty))
      {
        // InitPlayerDefaultData saves a seeded string and calls this method again, so this path
        // returns without parsing.
        InitPlayerDefaultData();
        return;
      }

      this.list = new ArrayList();

      string[] dataList = val.Split(';');

      RewardData rewardData;

      for (int i = 0; i < dataList.Length; i++)
      {
        string[] valueData = dataList[i].Split(',');

        rewardData = new RewardData();
        rewardData.itemID = int.Parse(valueData[0]);
        rewardData.num = int.Parse(valueData[1]);
        rewardData.appearNum = int.Parse(valueData[2]);

        this.list.Add(rewardData);
      }
    }

    /********** 第一次进入游戏，初始化玩家数据 **************/
    void InitPlayerDefaultData()
    {
      // Builds one record per configured draw, with num 0 and an ensure level in [Ensure_LevelMin,
      // Ensure_LevelMax]. Random.Range excludes the int upper bound, hence the +1.
      string data = string.Empty;
      LuckDrawData lData;
      int ensureLevel;
      int add;
      ArrayList levelList = new System.Collections.ArrayList();

      for (int i = 0; i < LuckDrawDataList.GetInstance().LuckDrawList.Count; i++)
      {
        lData = (LuckDrawData)LuckDrawDataList.GetInstance().LuckDrawList[i];

        ensureLevel = UnityEngine.Random.Range(lData.Ensure_LevelMin, lData.Ensure_LevelMax + 1);

        // A level already taken by an earlier entry is shifted once by 2 to 5. For example, 7
        // becomes 9 to 12. The shifted value is not checked again.
        if (levelList.Contains(ensureLevel))
        {
          add = UnityEngine.Random.Range(2, 6);
          ensureLevel += add;
        }

        if (i == LuckDrawDataList.GetInstance().LuckDrawList.Count - 1)
        {
          data = data + "" + lData.itemsID + ",0," + ensureLevel;
        }
        else
        {
          data = data + "" + lData.itemsID + ",0," + ensureLevel + ";";
        }
        // Level 0 is never recorded, so several entries can keep level 0 without being shifted.
        if (ensureLevel != 0)
        {
          levelList.Add(ensureLevel);
        }
      }

      WelrotroSave.SetString("PLAYER_LUCK_DATA_SAVED", data, true);
      // Rebuilds list from the string just saved, using the same parser as a normal load.
      InitPlayerData();
    }

    /// <summary>
    /// Rewrites the whole list. The last record gets no trailing ';', so Split on load yields no
    /// empty record.
    /// </summary>
    public void SetData()
    {
      string data = string.Empty;

      RewardData rewardData;

      for (int i = 0; i < this.list.Count; i++)
      {
        rewardData = (RewardData)this.list[i];

        if (i == this.list.Count - 1)
        {
          data = data + "" + rewardData.itemID + "," + rewardData.num + "," + rewardData.appearNum;
        }
        else
        {
          data = data + "" + rewardData.itemID + "," + rewardData.num + "," + rewardData.appearNum + ";";
        }
      }
      WelrotroSave.SetString("PLAYER_LUCK_DATA_SAVED", data, true);
    }

    /// <summary>
    /// Only the first record with a matching itemID is incremented and saved. With no match,
    /// nothing changes.
    /// </summary>
    public void Lotterynumber(int index)
    {
      for (int i = 0; i < list.Count; i++)
      {
        RewardData reward = (RewardData)list[i];

        if (index == reward.itemID)
        {
          reward.num++;
          SetData();
          break;
        }
      }
    }

    /// <summary>
    /// Returns -1 when no record has this itemID.
    /// </summary>
    public int GetLotteryStat(int id)
    {
      for (int i = 0; i < list.Count; i++)
      {
        RewardData reward = (RewardData)list[i];

        if (id == reward.itemID)
        {
          return reward.num;
        }
      }
      return -1;
    }

    /// <summary>
    /// appearNum holds the ensure level picked at seeding. Returns -1 when the itemID is absent.
    /// </summary>
    public int GetEnsure(int id)
    {
      for (int i = 0; i < list.Count; i++)
      {
        RewardData reward = (RewardData)list[i];

        if (id == reward.itemID)
        {
          return reward.appearNum;
        }
      }
      return -1;
    }

    public void SetLotteryStat(int id, int num)
    {
      for (int i = 0; i < list.Count; i++)
      {
        RewardData reward = (RewardData)list[i];

        if (id == reward.itemID)
        {
          reward.num = num;
          SetData();
          break;
        }
      }
    }

  }
}
