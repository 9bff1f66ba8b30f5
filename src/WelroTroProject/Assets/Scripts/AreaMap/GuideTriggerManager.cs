/*
 * Runs tutorial prompts driven by GuideTrigger_data.csv, whose rows are keyed by trigger type, a
 * parameter ID and a step number. A caller starts a step with GuideTriggerEvent: the row is found
 * and skipped if its ID is in the saved completed list. Otherwise it becomes guideTriggerData, and
 * StartUIGuideByTrigger raises the target's layer, adds a background, an effect and a description,
 * and highlights a battle pet. A click on the target's Button, or GuideTriggerOverEvent, ends the
 * step through TriggerOver, which undoes the layer change, destroys what was added and calls the
 * caller's NextFun. Finished sequences are recorded as '|'-separated row IDs under the
 * "guideTrigger" save key, which GetHttpGuideData and SetGuideData exchange as a whole.
 */
using UnityEngine;
using System.Collections;
using WelroTro;
using System.Collections.Generic;

using UnityEngine.UI;
using System;

public class GuideTriggerManager
{
    /// <summary>
    /// Read from the "common/" folder through TextFileReader when the manager is constructed.
    /// </summary>
    private string CSVName = "GuideTrigger_data.csv";

    public List<GuideTriggerData> TriggerDataList;

    /// <summary>
    /// Receives the target object, the trigger type, the parameter ID and the step number.
    /// </summary>
    public delegate void GuideTriggerCallBack(GameObject selectObject_, GuideTriggerData.TriggerType type, int ID, int Step);
    public event GuideTriggerCallBack GuideTriggerStart;
    public event GuideTriggerCallBack GuideTriggerNext;

    /// <summary>
    /// Private, so the only instance is the one the instance getter creates; the CSV is parsed
    /// during construction.
    /// </summary>
    private GuideTriggerManager()
    {
        TriggerDataList = new List<GuideTriggerData>();
        GuideTriggerCheckList = new List<GuideTriggerCheck>();
        InitLocalData();
    }

    private static GuideTriggerManager _instance = null;
    public static GuideTriggerManager instance
    {
        get { 
           if(_instance == null)
           {
			 _instance = new GuideTriggerManager();
            }
            return _instance;
        }

    }


    /// <summary>
    /// 遍历GuideTriggerCheck列表，进行第一次引导检测
    /// </summary>
    public void CheckListTrigger()
    {
        for (int i = 0; i < GuideTriggerCheckList.Count; i++)
        {
            GuideTriggerCheckList[i].FristTrigger();
        }
    }

    /// <summary>
    /// 道具引导
    /// </summary>
    /// <returns></returns>
    public bool IsPropGuide()
    {
        // Relies on the enum's declaration order: every TriggerType from TriggerType_PropShuaxin
        // to TriggerType_PropSanbu, both included, counts as a prop guide.
        if (curGuideType >= GuideTriggerData.TriggerType.TriggerType_PropShuaxin && curGuideType <= GuideTriggerData.TriggerType.TriggerType_PropSanbu)
        {
            return true;
        }

        return false; 
    }

#region LocalData
    /// <summary>
    /// Init data from local file .
    /// </summary>
    public void InitLocalData()
    {
        InitData(TextFileReader.ReadFile(CSVName, "common/"));
    }

    /// <summary>
    /// Init data from text content .
    /// </summary>
    /// <param name="data"></param>
    public void InitData(string data)
    {
        // An empty file leaves the list empty, so a later call with real data can still load it.
        if (data.Equals(string.Empty))
        {
            Debuger.Log("GuideTrigger_data InitData : Data initialization failed!");
            return;
        }

        //数据已经初始化
        if (TriggerDataList.Count > 0)
        {
            // A repeated call therefore cannot append duplicate rows.
            return;
        }
        Debuger.Log("GuideTrigger_data =======" + data);

        data = data.Replace("\r\n", "\r");
        data = data.Replace("\n", "\r");
        string[] tableLines = data.Split('\r');


        // Starts at 2, so the first two lines are never parsed; blank lines are skipped below.
        for (int index = 2; index < tableLines.Length; index++)
        {
            if (tableLines[index] != string.Empty)
            {
                // Column order: ID; trigger type as an int; parameter ID; step; effect prefab
                // name; description text; description prefab name. A row with fewer than seven
                // fields, or with a non-numeric value in the first four, throws out of InitData
                // and keeps only the rows read before it.
                string[] dataArray = tableLines[index].Split(';');

                GuideTriggerData infoData = new GuideTriggerData();

                infoData.ID = int.Parse(dataArray[0]);
                infoData.Type = (GuideTriggerData.TriggerType)int.Parse(dataArray[1]);
                infoData.ParameterID = int.Parse(dataArray[2]);

                infoData.Step = int.Parse(dataArray[3]);

                infoData.GuidePrefabName = dataArray[4];
                infoData.GuideDes = dataArray[5];
                infoData.GuideDesPrefabName = dataArray[6];

                TriggerDataList.Add(infoData);
            }
        }
    }

    #endregion

    /// <summary>
    /// 引导开始方法
    /// </summary>
    /// <param name="selectObject_">要引导的对象</param>
    /// <param name="type">引导类型</param>
    /// <param name="ID">要引导的ID</param>
    /// <param name="step">要引导类型的第几步</param>
    /// <param name="StartFun">引导开始的方法</param>
    /// <param name="NextFun">引导结束的方法</param>
    public void GuideTriggerEvent(GameObject selectObject_, GuideTriggerData.TriggerType type, int ID, int step, GuideTriggerCallBack StartFun, GuideTriggerCallBack NextFun, bool isBackGround = true)
    {
        GuideTriggerData data = GetGuideTriggerDataByTypeAndID(type, ID,step);
        if (data == null)
        {
            return;
        }
        // Skips the step when this row's ID is already in the saved list; only
        // CheckGuideTriggerNext saves IDs, and it saves the ID of a sequence's last row.
        if (ReadGuideDataFromLocal(data))
        {
            return;
        }

        // State is set before Trigger because StartUIGuideByTrigger, GetGuideUIAnimationByTrigger
        // and AddRoleDes all read guideTriggerData.
        curGuideType = type;
        IsGuideIng = true;

        guideTriggerData = data;
        Trigger(selectObject_, type, ID, isBackGround);
        AddUIButtonCickCallBack(selectObject_);

        // Assignment replaces any earlier handlers instead of adding to them, and passing null
        // clears them.
        GuideTriggerStart = StartFun;
        GuideTriggerNext = NextFun;

        if (GuideTriggerStart != null)
        {
            // Raised after the visuals are built, with the step that was requested.
            GuideTriggerStart(selectObject_, type, ID, step);
        }
    }

    /// <summary>
    /// 引导开始方法
    /// </summary>
    /// <param name="selectObject_"></param>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    /// <param name="NextFun"></param>
    /// <param name="isBackGround"></param>
    /// <param name="isFrist"></param>
    public void GuideTriggerEvent(GameObject selectObject_, GuideTriggerData.TriggerType type, int ID, GuideTriggerCallBack NextFun, bool isBackGround = true, bool isFrist = true)
    {
        GuideTriggerData data = null;
        if (isFrist)
        {
            data = GetGuideTriggerDataByTypeAndID(type, ID, 1);
        }
        else
        {
            // With isFrist false, the next step is guideTriggerData.Step + 1, so guideTriggerData
            // must still hold the previous step; after step 2 this loads step 3 for the given type
            // and ID.
            data = GetGuideTriggerDataByTypeAndID(type, ID, guideTriggerData.Step+1);
        }

        if (data == null)
        {
            return;
        }
        if (ReadGuideDataFromLocal(data))
        {
            return;
        }

        curGuideType = type;
        IsGuideIng = true;

        guideTriggerData = data;
        Trigger(selectObject_, type, ID, isBackGround);
        AddUIButtonCickCallBack(selectObject_);

        // This overload leaves the current GuideTriggerStart handler as it is and replaces only
        // GuideTriggerNext.
        GuideTriggerNext = NextFun;
    }

    /// <summary>
    /// 引导结束方法
    /// </summary>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    public void GuideTriggerOverEvent(GuideTriggerData.TriggerType type, int ID)
    {
        // Completion is checked against the step-1 row; TriggerOver then ends the step only if the
        // running guide has the same type and parameter ID.
        GuideTriggerData data = GetGuideTriggerDataByTypeAndID(type, ID, 1);
        if (data == null)
        {
            return;
        }
        if (ReadGuideDataFromLocal(data))
        {
            return;
        }

        TriggerOver(type, ID);
    }

    /// <summary>
    /// 引导开始
    /// </summary>
    /// <param name="selectObject_"></param>
    /// <param name="type"></param>
    /// <param name="ID"></param>
    public void Trigger(GameObject selectObject_, GuideTriggerData.TriggerType type, int ID, bool isBackGround = true)
    {
        // Wrapped with guide type TriigerGuide and step -1 so the target can go through the shared
        // layer helpers; this object is not registered with GuideViewManager.
        nowGuideObject = new GuideSelectObject(GuideSelectObject.GuideSelectObjectType.UIObject, selectObject_, GuideDataManager.GuideType.TriigerGuide, -1);

        StartUIGuideByTrigger(nowGuideObject, guideTriggerData.GuidePrefabName, isBackGround);
    }
    #region CSVDataMethod
    /// <summary>
    /// Each lookup in this region is a linear scan that returns the first matching row, or null.
    /// </summary>
    public GuideTriggerData GetGuideTriggerDataByID(int ID)
	{
        GuideTriggerData retData = null;

        for (int index = 0; index < TriggerDataList.Count; index++)
        {
            retData = TriggerDataList[index];

            if (retData.ID == ID)
            {
                return retData;
            }
        }
        return null;
	}

    public GuideTriggerData GetGuideTriggerDataByType(GuideTriggerData.TriggerType type)
	{
        GuideTriggerData retData = null;

        for (int index = 0; index < TriggerDataList.Count; index++)
        {
            retData = TriggerDataList[index];

            if (retData.Type == type)
            {
                return retData;
            }
        }
        return null;
	}

    public GuideTriggerData GetGuideTriggerDataByTypeAndID(GuideTriggerData.TriggerType type, int ID,int step = 1)
	{
        GuideTriggerData retData = null;

        for (int index = 0; index < TriggerDataList.Count; index++)
        {
            retData = TriggerDataList[index];

            if (retData.Type == type && retData.ParameterID == ID && retData.Step == step)
            {
                return retData;
            }
        }
        return null;
	}

    public GuideTriggerData GetGuideTriggerDataByNextStep(GuideTriggerData srcData)
	{
        GuideTriggerData retData = null;

        for (int index = 0; index < TriggerDataList.Count; index++)
        {
            retData = TriggerDataList[index];

            // Same type and parameter ID with the step one higher; a null result marks the source
            // row as the last step of its sequence.
            if (retData.Type == srcData.Type && retData.ParameterID == srcData.ParameterID && retData.Step == srcData.Step+1)
            {
                return retData;
            }
        }
        return null;
	}

    public GuideTriggerData GetGuideTriggerDataByGuidePrefabName(string prefabName)
	{
        GuideTriggerData retData = null;

        for (int index = 0; index < TriggerDataList.Count; index++)
        {
            retData = TriggerDataList[index];

            if (retData.GuidePrefabName == prefabName)
            {
                return retData;
            }
        }
        return null;
    }

    #endregion

    #region GuideDataSave

    public void ClearSaveGuideData()
    {
        // Empties the completed list, so every trigger guide can be shown again.
        WelrotroSave.SetString("guideTrigger",string.Empty , true);
    }

    /// <summary>
    /// 保存引导类型到本地
    /// </summary>
    /// <param name="data"></param>
    public void SaveGuideDataToLocal(GuideTriggerData data)
    {
        string nowGuide = WelrotroSave.GetString("guideTrigger");

        string []allTriggerGuideData = nowGuide.Split('|');
        if(nowGuide != null && nowGuide != string.Empty)
        {
            for(int i = 0 ; i < allTriggerGuideData.Length;i++)
            {
                // For example, with "3|7" stored, saving ID 7 returns here unchanged, while saving
                // ID 12 produces "3|7|12" below.
                if(int.Parse(allTriggerGuideData[i]) == data.ID)
                {
                    //有了就特么不存
                    return;
                }
            }
        }

        if (nowGuide == string.Empty)
        {
            // The first ID is written without a separator.
            nowGuide += data.ID;
        }
        else
        {
            nowGuide += "|" + data.ID;
        }
        WelrotroSave.SetString("guideTrigger", nowGuide, true);
    }

    /// <summary>
    /// 从本地读取引导类型
    /// </summary>
    /// <returns></returns>
    public bool ReadGuideDataFromLocal(GuideTriggerData data)
    {
        string nowGuide = WelrotroSave.GetString("guideTrigger");
        if (nowGuide == null || nowGuide == string.Empty)
        {
            return false;
        }

        string[] allTriggerGuideData = nowGuide.Split('|');

        for(int i = 0 ; i < allTriggerGuideData.Length;i++)
        {
            if(int.Parse(allTriggerGuideData[i]) == data.ID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same check as above, matched against a raw row ID.
    /// </summary>
    public bool ReadGuideDataFromLocal(int dataID)
    {
        string nowGuide = WelrotroSave.GetString("guideTrigger");
        if (nowGuide == null || nowGuide == string.Empty)
        {
            return false;
        }

        string[] allTriggerGuideData = nowGuide.Split('|');

        for (int i = 0; i < allTriggerGuideData.Length; i++)
        {
            if (int.Parse(allTriggerGuideData[i]) == dataID)
            {
                return true;
            }
        }
        return false;
    }
    #endregion
    #region HookSaveData

    public ArrayList GetHttpGuideData()
    {
        string nowGuide = WelrotroSave.GetString("guideTrigger");

        ArrayList guideDataList = new ArrayList();
        // Sends the raw saved string as the only element of the list.
        HttpTriggerGuideData guideData = new HttpTriggerGuideData(nowGuide);
        guideDataList.Add(guideData);
        return guideDataList;
    }

    public void SetGuideData(string data)
    {
        string nowGuide = WelrotroSave.GetString("guideTrigger");
        string[] nowGuideArray = nowGuide.Split('|');

        string[] newGuideArray = data.Split('|');
        // Keeps whichever list has more entries: local "3|7" against incoming "3|7|12" writes the
        // incoming string, and on a tie the local string is written back.
        if (nowGuideArray.Length >= newGuideArray.Length)
        {
            WelrotroSave.SetString("guideTrigger", nowGuide, true);
        }
        else
        {
            WelrotroSave.SetString("guideTrigger", data, true);
        }
    }
    #endregion

    /// <summary>
    /// UI层引导使用
    /// </summary>
    /// <param name="selectObject"></param>
    /// <param name="GuidePrefabName"></param>
    /// <param name="isBackGround"></param>
    public void StartUIGuideByTrigger(GuideSelectObject selectObject, string GuidePrefabName,bool isBackGround = true)
    {
        if (selectObject.selectObject != null)
        {
            // Only a target with a Canvas found by GetObjectParentWithCanvas gets the background
            // and the layer change; the background is added to that canvas.
            Canvas objectParentCanvas = ChangeGameObjectShowlayer.GetObjectParentWithCanvas(selectObject.selectObject);

            if (objectParentCanvas != null)
            {
                //选取引导的对象是有canvas的对象
                {
                    if (isBackGround)
                    {
                        guideUIBackground = GuideViewManager.instance.AddGuideBackGround(objectParentCanvas);
                    }
                }

                // Passes 3 and the canvas's own sortingOrder; TriggerOverReset later restores from
                // the guideUIHasCanvas, guideUICanvasOverrideSorting, guideUICanvasSortingOrder
                // and guideUIHasGraphRaycaster fields of selectObject.
                ChangeGameObjectShowlayer.SetUIObjectLayer(selectObject.selectObject, 3, selectObject, objectParentCanvas.sortingOrder);
            }
        }
		//添加引导的特效
        guideUIAddChild = GetGuideUIAnimationByTrigger(GuidePrefabName);
        if (guideUIAddChild != null)
        {
            if (selectObject.selectObject != null)
            {
                // Parented with its world position kept, then reset below, so the effect sits at
                // the target's origin with no rotation and unit scale.
                guideUIAddChild.transform.SetParent(selectObject.selectObject.transform);
            }
            guideUIAddChild.transform.localPosition = Vector3.zero;

            guideUIAddChild.transform.localEulerAngles = Vector3.zero;
            guideUIAddChild.transform.localScale = Vector3.one;
        }

        //添加文字描述
        guideRoleDes =  AddRoleDes();

        // isBackGround also decides whether the pet highlight camera is created.
        if (isBackGround)
        {
            RoleLight();
        }
    }

    public GameObject GetGuideUIAnimationByTrigger(string prefabName)
    {
        GameObject aniPrefab = Resources.Load("Prefabs/Guide/" + prefabName) as GameObject;
        if (aniPrefab == null)
        {
            return null;
        }

        GameObject obj = GameObject.Instantiate(aniPrefab) as GameObject;

        // Named "type|parameter|step" with the type's integer value, e.g. type 4, parameter 101,
        // step 2 gives "4|101|2".
        obj.name = ((int)guideTriggerData.Type).ToString() + "|" + guideTriggerData.ParameterID + "|" + guideTriggerData.Step;
        return obj;
    }

    /// <summary>
    /// UI引导点击方法
    /// </summary>
    /// <param name="uiObject"></param>
    public void AddUIButtonCickCallBack(GameObject uiObject)
    {
        if (uiObject == null)
        {
            return;
        }

        Button uiButton = uiObject.GetComponent<Button>();
        if (uiButton == null)
        {
            //不是Button继续等待
            return;
        }

        // Removing before adding leaves exactly one AddUIButtonTriggerOver listener on the button.
        uiButton.onClick.RemoveListener(AddUIButtonTriggerOver);
        uiButton.onClick.AddListener(AddUIButtonTriggerOver);
    }

    private void AddUIButtonTriggerOver()
    {
        // Ends the step now running; the type and ID come from guideTriggerData itself, so
        // TriggerOver's match check passes whenever guideTriggerData is set.
        TriggerOver(guideTriggerData.Type, guideTriggerData.ParameterID);
    }

    private void TriggerOver(GuideTriggerData.TriggerType type,int ID)
    {
        if (guideTriggerData == null)
        {
            return;
        }

        // Calls for a different type or parameter ID are ignored, so ending one guide cannot end
        // another.
        if (guideTriggerData.Type != type || guideTriggerData.ParameterID != ID)
        {
            return;
        }

        // Reports the finished row's ID and step as an analytics event.
        TalkingDataGA.OnEvent("引导结束" + guideTriggerData.ID.ToString() + "_" + guideTriggerData.Step.ToString(), null);

        if (nowGuideObject != null && nowGuideObject.selectObject != null)
        {
            Button guideButton = nowGuideObject.selectObject.GetComponent<Button>();
            if (guideButton != null)
            {
                guideButton.onClick.RemoveListener(AddUIButtonTriggerOver);
            }
        }

        // The layer reset runs while nowGuideObject still points at the target, before the added
        // objects are destroyed.
        TriggerOverReset();
        if (guideUIBackground != null)
        {
            GameObject.Destroy(guideUIBackground);
            guideUIBackground = null;
        }

        if (guideUIAddChild != null)
        {
            GameObject.Destroy(guideUIAddChild.gameObject);
            guideUIAddChild = null;
        }

        if (guideRoleDes != null)
        {
            GameObject.Destroy(guideRoleDes);
            guideRoleDes = null;
        }

        // guideCamera is set only when RoleLight found the red battle pet, so RoleReset runs only
        // in that case.
        if (guideCamera != null)
        {
            RoleReset();
            GameObject.Destroy(guideCamera);
            guideCamera = null;
        }

        // Called last, after cleanup, so NextFun can start the next step on a restored target.
        CheckGuideTriggerNext();
    }

    public void TriggerOverReset()
    {
        Debuger.Log("UIGuideObjectOnClick !");

        if (nowGuideObject != null && nowGuideObject.selectObject != null)
        {
            Debuger.Log(guideTriggerData.GuidePrefabName);

            // UI targets get their canvas settings back from the values stored on the
            // GuideSelectObject; other targets are moved to layer 0.
            if (nowGuideObject.type == GuideSelectObject.GuideSelectObjectType.UIObject)
            {
                GuideViewManager.instance.changeShowLayer.ResetUIObjectLayer(
                    nowGuideObject.selectObject,
                    nowGuideObject.guideUIHasCanvas,
                    nowGuideObject.guideUICanvasOverrideSorting,
                    nowGuideObject.guideUICanvasSortingOrder,
                    nowGuideObject.guideUIHasGraphRaycaster);
            }
            else
            {
                ChangeGameObjectShowlayer.Set3DObjectLayer(nowGuideObject.selectObject, 0);
            }
        }
    }


    public void CheckGuideTriggerNext()
    {
        // With no following row the sequence is finished: its last row's ID is saved and the
        // running flags are cleared; NextFun is still called in both cases.
        if (GetGuideTriggerDataByNextStep(guideTriggerData) == null)
        {
            SaveGuideDataToLocal(guideTriggerData);
            IsGuideIng = false;
            curGuideType = GuideTriggerData.TriggerType.TriggerType_None;
        }

        if (GuideTriggerNext != null)
        {
            // Passes the step that just ended; the callback can start the next one through the
            // overload with isFrist false.
            GuideTriggerNext(nowGuideObject.selectObject, guideTriggerData.Type, guideTriggerData.ParameterID, guideTriggerData.Step);
        }
    }


    /// <summary>
    /// 添加引导文字描述
    /// </summary>
    /// <returns></returns>
    public GameObject AddRoleDes()
    {
        // Without description text no description object is made, even when a description prefab
        // name is set.
        if (guideTriggerData.GuideDes == null || guideTriggerData.GuideDes == string.Empty)
        {
            return null;
        }


        GameObject desPrefab = Resources.Load("Prefabs/Guide/" + guideTriggerData.GuideDesPrefabName) as GameObject;
        if (desPrefab == null)
        {
            return null;
        }

        GameObject desPre = GameObject.Instantiate(desPrefab) as GameObject;

        desPre.name = ((int)guideTriggerData.Type).ToString() + "|" + guideTriggerData.ParameterID + "|" + guideTriggerData.Step;

        // GameObject.Find returns only active objects, so PlayerInfoUICanvas must be active;
        // setting transform.parent keeps world position, which is why scale and position are reset
        // below.
        desPre.transform.parent = GameObject.Find("PlayerInfoUICanvas").transform;
        desPre.transform.localScale = new Vector3(1, 1, 1);
        desPre.transform.localPosition = Vector3.zero;
        return desPre;
    }

    #region 引导用相机
    private GameObject guideCamera;
    public void RoleLight()
    {
        // The red-colour battle pet from PetSkill is the one highlighted; when there is none, no
        // camera is created.
        BattlePetData data = PetSkill.GetInstance().GetBattlePetForColor(new BlockColorType(BlockColorType.BLOCK_COLOR.RED));

        if (data != null && data.petTrans != null)
        {
            guideCamera = ChangeGameObjectShowlayer.SetObjectCameraChange(data.petTrans.gameObject);
        }


    }

    public void RoleReset()
    {
        BattlePetData data = PetSkill.GetInstance().GetBattlePetForColor(new BlockColorType(BlockColorType.BLOCK_COLOR.RED));

        if (data != null)
        {
            ChangeGameObjectShowlayer.ResetObjectCameraChange(data.petTrans.gameObject);
        }
    }
    #endregion

    /// <summary>
    /// The row of the step now running or last run; it is kept after the step ends, and the isFrist
    /// false overload reads it.
    /// </summary>
    public GuideTriggerData guideTriggerData;
    /// <summary>
    /// Filled elsewhere; CheckListTrigger and GuideViewManager.OnEnable call FristTrigger on each
    /// entry.
    /// </summary>
    public List<GuideTriggerCheck> GuideTriggerCheckList;
    /// <summary>
    /// True from the start of a step until the last step of its sequence ends.
    /// </summary>
    public bool IsGuideIng;
    public GuideTriggerData.TriggerType curGuideType;

    private GuideSelectObject nowGuideObject;
    private GameObject guideUIBackground;
    private GameObject guideUIAddChild;
    private GameObject guideRoleDes;
}
