/*
 * Lets a scene object take part in a stepped guide. Each GuideTriggerCheck adds itself to
 * GuideTriggerManager's list on Awake and removes itself on destroy. Its CheckData entries pair a
 * step number with the object to point at. GuideTrigger asks the manager to run its first entry,
 * passing NextTrigger as the callback, which then starts the entry for the following step. For the
 * role star-up and synthesis types, whether the event fires depends on player data: the buy count
 * of a prop compared with the trigger's ParameterID, and which characters the player owns.
 */
using UnityEngine;

/// <summary>
/// One step of a guide on this object: the step number and the object to point at for it.
/// </summary>
[System.Serializable]
public class CheckData
{
    public int step;
    public GameObject SelectedObj;
}

public class GuideTriggerCheck : MonoBehaviour
{
    public  GuideTriggerData.TriggerType type;
    public CheckData[]  CheckDatas;
    GuideTriggerData data;
    /// <summary>
    /// True only while FristTrigger runs, so GuideTrigger skips the check that its step follows the
    /// manager's current step.
    /// </summary>
    bool isFristTrigger = false;
    /// <summary>
    /// When true, Start calls GuideTrigger once.
    /// </summary>
    public bool isStartTrigger = true;
    void Awake()
    {
        // Registering in Awake puts this check in the manager's list before its own Start runs.
        GuideTriggerManager.instance.GuideTriggerCheckList.Add(this);
    }

    void Start()
    {
        if (isStartTrigger)
        { 
            GuideTrigger();
        }
    }

    void OnDestroy()
    {
        GuideTriggerManager.instance.GuideTriggerCheckList.Remove(this);
        // After removing itself, the destroyed check offers the manager's current step to every
        // remaining check, so a check holding the next step can carry the guide on.
        LastCheckTrigger();
    }

    public void FristTrigger()
    {
        isFristTrigger = true;
        GuideTrigger();
        isFristTrigger = false;
    }

    public void GuideTrigger()
    {
        if (CheckDatas == null || CheckDatas.Length == 0)
        {
            return;
        }
        // Only the first entry starts a guide here; later entries are reached through NextTrigger.
        CheckData checkData = CheckDatas[0];
        if (GuideTriggerManager.instance.IsGuideIng)
        {
            // A check whose first entry is step 1 does nothing while the manager reports a guide
            // in progress.
            if (checkData.step == 1)
            {
                return;
            }
        }

        if (!isFristTrigger)
        {
            if (GuideTriggerManager.instance.guideTriggerData != null)
            {
                // Example: if the manager is at step 2, only a check whose first entry is step 3
                // goes on. With no current trigger data, any step goes on.
                if (checkData.step != GuideTriggerManager.instance.guideTriggerData.Step + 1)
                {
                    return;
                }
            }
        }
        if (type == GuideTriggerData.TriggerType.TriggerType_Map_RoleUpLevel || type == GuideTriggerData.TriggerType.TriggerType_Map_RoleUpStar||type==GuideTriggerData.TriggerType.TriggerType_Map_RoleSynthesis)
        {
            GuideViewManager.instance.mainMapBoxAnimation.ShowButtons();
        }
        if (type == GuideTriggerData.TriggerType.TriggerType_Map_RoleUpStar)
        {
            GuideTriggerData data = GuideTriggerManager.instance.GetGuideTriggerDataByType(type);
            int num = WelroTro.Data.PlayerData.PropCkDataList.GetInstance().GetPropCkdata(21).BuyNumber;
            // By operator precedence, this fires when ParameterID is at most the buy count of prop
            // 21 and character 0 has star level 0, or whenever this type is already the manager's
            // current guide type.
            if (data != null && data.ParameterID <= num && WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.getOneByID(0).starLevel == 0 || GuideTriggerManager.instance.curGuideType == type)
            {
                GuideTriggerManager.instance.GuideTriggerEvent(checkData.SelectedObj, type, data.ParameterID, checkData.step, StarTrigger, NextTrigger, true);
            }
        }
        else if (type == GuideTriggerData.TriggerType.TriggerType_Map_RoleSynthesis)
        {
            // If character 6 is missing or this type is already current, the prop 27 buy count
            // decides. Otherwise the event fires with the highest open level as its ID.
            if (WelroTro.Data.PlayerData.PlayerInfo.instance.characterList.getOneByID(6)==null||GuideTriggerManager.instance.curGuideType==type)
            {
                GuideTriggerData data = GuideTriggerManager.instance.GetGuideTriggerDataByType(type);
                int propNum = WelroTro.Data.PlayerData.PropCkDataList.GetInstance().GetPropCkdata(27).BuyNumber;
                if (data != null)
                {
                    if (data.ParameterID <= propNum||GuideTriggerManager.instance.curGuideType==type)
                    {
                        GuideTriggerManager.instance.GuideTriggerEvent(checkData.SelectedObj, type, data.ParameterID, checkData.step, StarTrigger, NextTrigger, true);
                    }
                    
                }
                
            }
            else
            {
                GuideTriggerManager.instance.GuideTriggerEvent(checkData.SelectedObj, type, LevelRecordDataList.GetInstance().GetMaxOpenLevel(), checkData.step, StarTrigger, NextTrigger, true);
            }
           
        }
        else
        {
            // Every other type passes the highest open level as the ID.
            GuideTriggerManager.instance.GuideTriggerEvent(checkData.SelectedObj, type, LevelRecordDataList.GetInstance().GetMaxOpenLevel(), checkData.step, StarTrigger, NextTrigger, true);
          
        }
    }
    /// <summary>
    /// Passed as the start callback; it does nothing.
    /// </summary>
    public void StarTrigger(GameObject selectObject_, GuideTriggerData.TriggerType Type, int ID, int step)
    {
    }

    public void NextTrigger(GameObject selectObject_, GuideTriggerData.TriggerType Type, int ID, int step)
    {
        
        // The manager calls this with the finished step, and it starts this check's entry for step
        // + 1 with itself as callback again. Entries 1, 2 and 3 therefore run in turn, and the
        // chain stops when no entry matches.
        CheckData checkData = GetStepData(step +1 );
        if (checkData != null)
        {
            GuideTriggerManager.instance.GuideTriggerEvent(checkData.SelectedObj, Type, ID, step + 1, null, NextTrigger, true);
        }
    }

    public void LastCheckTrigger()
    {
        if (GuideTriggerManager.instance.guideTriggerData == null)
        {
            return;
        }
        // Every registered check gets NextTrigger with the manager's current step, so only one
        // holding the step after it starts anything. The type tested and passed is this check's
        // own type, not the other check's.
        for (int i = 0; i < GuideTriggerManager.instance.GuideTriggerCheckList.Count; i++)
        {
            if (type == GuideTriggerData.TriggerType.TriggerType_Map_RoleUpStar && GuideTriggerManager.instance.curGuideType == type)
            {
                GuideTriggerData data = GuideTriggerManager.instance.GetGuideTriggerDataByType(type);
                GuideTriggerManager.instance.GuideTriggerCheckList[i].NextTrigger(null, type, data.ParameterID, GuideTriggerManager.instance.guideTriggerData.Step);
            }
            else if (type == GuideTriggerData.TriggerType.TriggerType_Map_RoleSynthesis && GuideTriggerManager.instance.curGuideType == type)
            {
                GuideTriggerData data = GuideTriggerManager.instance.GetGuideTriggerDataByType(type);
                GuideTriggerManager.instance.GuideTriggerCheckList[i].NextTrigger(null, type, data.ParameterID, GuideTriggerManager.instance.guideTriggerData.Step);
            }
            else
            {
                GuideTriggerManager.instance.GuideTriggerCheckList[i].NextTrigger(null, type, LevelRecordDataList.GetInstance().GetMaxOpenLevel(), GuideTriggerManager.instance.guideTriggerData.Step);
            }
        }
    }

    public CheckData GetStepData(int step)
    {
        // Returns the first entry whose step matches, or null when none does.
        for (int i = 0; i < CheckDatas.Length; i++)
        {
            if (step == CheckDatas[i].step)
            {
                return CheckDatas[i];
            }
        }
        return null;
    }
}
