/*
 * One day's sign-in reward: day, prop id and count, read from separated values or JSON.
 */
using UnityEngine;
using LitJson;

public class SignDataCell : GameDataCellBase
{
    public int rewardPropNumber;

    public int Day = 1;

    public int rewardPropID = 1;

    public SignDataCell()
    {
    }

    public override void InitWithString(string dataString)
    {
        string[] dataStrings = GetValuesWithStirng(dataString);
        InitWithValues(dataStrings);
    }

    public override void InitWithValues(params string[] values)
    {
        // ReadDataIndex is a shared static counter, reset so values are read as day, prop id,
        // count.
        GameDataCellBase.ReadDataIndex = 0;
        this.Day = int.Parse(values[GameDataCellBase.ReadDataIndex++]);
        this.rewardPropID = int.Parse(values[GameDataCellBase.ReadDataIndex++]);
        this.rewardPropNumber = int.Parse(values[GameDataCellBase.ReadDataIndex++]);
    }

    public override void InitWithJson(JsonData jsonData)
    {
        // Expects day, propID and propNum as JSON strings.
        this.Day = int.Parse((string)jsonData["day"]);
        this.rewardPropID = int.Parse((string)jsonData["propID"]);
        this.rewardPropNumber = int.Parse((string)jsonData["propNum"]);
    }
}
