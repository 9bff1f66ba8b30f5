/*
 * A plain record for one guide trigger: its type, a ParameterID the callers compare or pass per
 * type, its step, and the description text and prefab names shown for it.
 */
using UnityEngine;

public class GuideTriggerData
{
    public enum TriggerType
    { 
        TriggerType_None=0,
        TriggerType_PropShuaxin,
        TriggerType_PropCaihong,
        TriggerType_PropChuizi,
        TriggerType_PropJinengqiu,
        TriggerType_PropLajiao,
        TriggerType_PropBaozhu,
        TriggerType_PropSanbu,
        /// <summary>
        /// Link is fixed at 10, so the members after it take 11 onward, and values 8 and 9 have no
        /// name.
        /// </summary>
        TriggerType_Link=10,
        TriggerType_GoLevelBefore_Prop1,
        TriggerType_GoLevelBefore_Prop2,
        TriggerType_GoLevelBefore_Prop3,
        TriggerType_Map_RoleUpLevel,
        TriggerType_Map_Sign,
        TriggerType_Map_Copy,
        TriggerType_Map_Cat,
        TriggerType_Map_RoleUpStar,
        TriggerType_Map_RoleSynthesis,
        TriggerType_Max
    }

    public int ID;
    public TriggerType Type;
    public int ParameterID;
    public int Step;
    public string GuidePrefabName;
    public string GuideDes;
    public string GuideDesPrefabName;
}
