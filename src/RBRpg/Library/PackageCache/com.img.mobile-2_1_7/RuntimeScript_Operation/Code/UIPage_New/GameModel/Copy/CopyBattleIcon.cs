/*
 * Recomputes the copy-battle entry's badge every time the object is enabled, using the highest
 * open level, the highest passed level of each mode and each mode's unlock level.
 */
using UnityEngine;
using UnityEngine.UI;

public class CopyBattleIcon : MonoBehaviour
{
  private ReadTag readTag;

  private void Awake()
  {
    readTag = GetComponentInChildren<ReadTag>();
  }

  private void Start()
  {
  }

  private void OnEnable()
  {
    int openLevelKey = LevelRecordDataList.GetInstance().GetMaxOpenLevel();
    int copyPassLevelKey = LevelRecordDataList.GetInstance().GetCopyPassMaxLevel();
    int timePassLevelKey = LevelRecordDataList.GetInstance().GetTimePassMaxLevel();

    //功能解锁要低于开放的关卡，并且要有精英副本开放
    int copyLevelValue = int.Parse(FunctionLevelLimit.GetInstance().GetFunctionLevelLimit(FunctionLevelLimit.FunctionID.FunctionCopyLevel));
    int timeLevelValue = int.Parse(FunctionLevelLimit.GetInstance().GetFunctionLevelLimit(FunctionLevelLimit.FunctionID.FunctionTimeLevel));

    // Status 1 (badge shown) when, for either mode, its unlock level is above the open level and
    // its passed level is at most 1010 or 2010 respectively; for example unlock 30, open level 20
    // and copy pass 1005 give 1.
    if ((copyLevelValue > openLevelKey && copyPassLevelKey <= 1010) || (timeLevelValue > openLevelKey && timePassLevelKey <= 2010))
    {
      IsActivation(1);
    }
    else
    {
      IsActivation(2);
    }
  }

  public void IsActivation(int status)
  {
    // Returns early when Awake found no ReadTag among the children.
    if (readTag == null)
    {
      return;
    }
    if (status == 1)
    {
      readTag.gameObject.SetActive(true);
    }
    else
    {
      readTag.gameObject.SetActive(false);
    }
  }
}
