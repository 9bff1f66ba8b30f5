/*
 * Keeps pending SMS payment records on the device and reports them to the server. SMSPayData is
 * one record of player id, order id and shop id, saved as "player&order&shop". SMSPayDataManager
 * holds these records in dataList and saves them under SMSPAY_DATA_SAVED, joined by ';'.
 * AddSMSPayData appends a record and saves at once. SendSMSPay posts the whole list as JSON; when
 * the request succeeds, its callback clears the local list whatever the server answered, then
 * passes the success flag to the game callback.
 */
using UnityEngine;
using System;
using System.Collections;
using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;
using System.Text;

public class SMSPayData
{
  static string connectorCharString = "&";
  static char[] connectorChar = { '&' };

  public string playerID;
  public string orderID;
  public string shopID;

  /// <summary>
  /// Values are taken in order as player id, order id and shop id; extra values are ignored, and
  /// fewer than three throw IndexOutOfRangeException.
  /// </summary>
  public SMSPayData(params string[] values)
  {
    InitWithString(values);
  }

  public SMSPayData(string stringData)
  {
    // A saved string "12&34&56" splits into three parts; a record with fewer than two '&' throws
    // in InitWithString, which InitSMSPayData catches and skips.
    string[] values = stringData.Split(connectorChar);
    InitWithString(values);
  }

  void InitWithString(string[] values)
  {
    this.playerID = values[0];
    this.orderID = values[1];
    this.shopID = values[2];
  }

  public string GetSaveString()
  {
    StringBuilder sb = new StringBuilder(this.playerID);
    sb.Append(connectorCharString).Append(this.orderID).Append(connectorCharString).Append(this.shopID);
    return sb.ToString();
  }

}

public class SMSPayDataManager
{
  /// <summary>
  /// Created on the first GetInstance call, which loads the saved list through the constructor.
  /// </summary>
  private static SMSPayDataManager _instace = null;
  public static SMSPayDataManager GetInstance()
  {
    if (_instace == null)
    {
      _instace = new SMSPayDataManager();
    }
    return _instace;
  }

  public ArrayList dataList;

  public SMSPayDataManager()
  {
    InitSMSPayData();
  }

  public void InitSMSPayData()
  {
    // The list is replaced, not merged, so calling this again reloads exactly what was last saved.
    dataList = new ArrayList();
    string val = WelrotroSave.GetString("SMSPAY_DATA_SAVED");

    if (val == null || val.Equals(string.Empty))
    {
      return;
    }

    string[] datalist = val.Split(';');

    SMSPayData node;

    for (int i = 0; i < datalist.Length; i++)
    {
      try
      {
        node = new SMSPayData(datalist[i]);
      }
      catch (Exception t)
      {
        Debuger.Log("=======InitSMSPayData error ========= " + t.ToString());
        continue;
      }

      dataList.Add(node);
    }
  }

  //每次充值后记录支付成功数据
  public void AddSMSPayData(string orderId)
  {
    // Only the fourth '|'-separated field of the argument is kept, as the shop id; fewer than four
    // fields throws.
    string[] msg = orderId.Split(new char[] { '|' });

    // Joins, as digits with no separators, a random 1000–9998 (the int upper bound is excluded),
    // the player id, the seconds since 1970-1-1 by the local clock, and a random 0–999.
    string id = UnityEngine.Random.Range(1000, 9999).ToString() +
      PlayerInfo.instance.playerData.playerID.ToString() +
      ((long)((DateTime.Now.Subtract(DateTime.Parse("1970-1-1"))).TotalSeconds)).ToString() +
      UnityEngine.Random.Range(0, 1000).ToString();

    dataList.Add(new SMSPayData(new string[] { PlayerInfo.instance.playerData.playerID.ToString(),
                                                id,
                                                msg[3]
    }));

    SaveSMSPayDatas();
  }

  public void SaveSMSPayDatas()
  {
    string val = string.Empty;

    SMSPayData node;

    for (int i = 0; i < dataList.Count; i++)
    {
      node = (SMSPayData)dataList[i];

      val += node.GetSaveString();

      // The separator goes only between records, so a single record is saved with no ';'.
      if (i != dataList.Count - 1)
      {
        val += ";";
      }
    }

    WelrotroSave.SetString("SMSPAY_DATA_SAVED", val, true);
  }

  public void ClearSMSPayDataLocal()
  {
    dataList.Clear();
    SaveSMSPayDatas();
  }

  public void SendSMSPay(CommandDelegateGameCallBack gameEventCallBack)
  {
    // No pending records counts as success, and no request is sent.
    if (dataList == null || dataList.Count <= 0)
    {
      if (gameEventCallBack != null)
      {
        gameEventCallBack(true);
      }
      return;
    }
    HttpFormData fd = new HttpFormData();
    fd.AddField("playerID", PlayerInfo.instance.playerData.playerID);
    // LitJson serializes the public fields of each SMSPayData record.
    string data = LitJson.JsonMapper.ToJson(dataList);
    fd.AddField("data", data);

    HttpCommandByPhp hcp = new HttpCommandByPhp();
    hcp.HttpCommandByPHP(SendSMSPayCallBack, gameEventCallBack, "PlayerPayAction/smsPay/", fd);
  }

  public void SendSMSPayCallBack(bool isSuccess, string result, CommandDelegateGameCallBack gameEventCallBack)
  {
    Debuger.Log("PlayerPayAction/smsPay/ isSuccess = " + isSuccess + "\nresult = " + result);
    if (isSuccess)
    {
      // Only this exact server reply triggers a player data sync; any other reply is just logged.
      if (result == "有效")
      {
        Debuger.Log("SendSMSPay ok");
        WelroTro.Data.PlayerData.PlayerInfo.instance.Synchronous();
      }
      else
      {
        Debuger.Log("SendSMSPay fail = ");
      }
      // Records are cleared after any successful request, valid or not; a failed request keeps
      // them for the next SendSMSPay.
      ClearSMSPayDataLocal();
    }

    if (gameEventCallBack != null)
    {
      gameEventCallBack(isSuccess);
    }
  }
}
