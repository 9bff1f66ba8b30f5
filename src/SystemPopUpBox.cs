/*
 * Spawns popups, prompts and reward animations from Resources prefabs through a lazily created
 * shared instance. Each method instantiates a prefab, parents it under a canvas found by name or
 * under a given transform, resets local position and scale, and passes the message and callbacks
 * to the prefab's component. That component then owns the popup's lifetime, destroying it on a
 * button click. Canvas lookups use the names Canvas and PlayerInfoUICanvas. Only the string-canvas
 * prompt methods return silently when the canvas is missing.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemPopUpBox {

	public SystemPopUpBox(){
	}

	static SystemPopUpBox _instance = null;

	/// <summary>
	/// Created on the first call and returned on every later call.
	/// </summary>
	public static SystemPopUpBox GetInstance(){
		if (_instance == null) {
			_instance = new SystemPopUpBox ();
		}
		return _instance;
	}

	/// <summary>
	/// Loads the prefab on every call and parents it under the object named Canvas. The optional
	/// callback runs when yes is clicked, just before the box is destroyed.
	/// </summary>
	public void ShowOneBtn(string constant_, PublicPopUpBoxOneBtn.Sure sureCallBack_ = null)
	{
		GameObject prefab = (GameObject)Resources.Load("Prefabs/PublicPopUpBoxOneBtn");
		Transform transPrefab = (Transform)GameObject.Instantiate (prefab.transform);
		// Assigning parent keeps the world transform, so local position and scale are reset next
		// to center the box at unit size.
		transPrefab.parent = GameObject.Find ("Canvas").transform;
		transPrefab.localPosition = new Vector3 (0, 0, 0);
		transPrefab.localScale = new Vector3 (1, 1, 1);
		PublicPopUpBoxOneBtn popUpBoard = transPrefab.GetComponent<PublicPopUpBoxOneBtn> ();
		popUpBoard.SetContentText (constant_, sureCallBack_);
	}

    //显示弹出告示版，但是没有确定按钮
    public void ShowOneBtn(string constant_, GameObject parent) {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Prompt");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        transPrefab.parent = parent.transform;
        transPrefab.localPosition = new Vector3(0, 0, 0);
        transPrefab.localScale = new Vector3(1, 1, 1);
        SystemShowPrompt systemShowPrompt = transPrefab.GetComponent<SystemShowPrompt>();
        systemShowPrompt.InitMessage(constant_);
     }
    
	/// <summary>
	/// The callbacks are stored after the labels are set; either button runs its own callback and
	/// then destroys the dialog.
	/// </summary>
	public void ShowTwoBtn(string promInfo_, SystemPopUpBoxTwoBtn.ClickBtnInvoke leftInvoke_ = null, SystemPopUpBoxTwoBtn.ClickBtnInvoke rightInvoke_ = null, string leftProm_="取消", string rightProm_="确认")
	{
		GameObject prefab = (GameObject)Resources.Load("Prefabs/SystemTwoBtn");
		Transform transPrefab = (Transform)GameObject.Instantiate (prefab.transform);
		transPrefab.parent = GameObject.Find ("Canvas").transform;
		transPrefab.localPosition = new Vector3 (0, 0, 0);
		transPrefab.localScale = new Vector3 (1, 1, 1);
        SystemPopUpBoxTwoBtn systemPopUpBoxTwoBtn = transPrefab.GetComponent<SystemPopUpBoxTwoBtn>();
        systemPopUpBoxTwoBtn.ReloadShowPrompt(promInfo_, leftProm_, rightProm_);
        systemPopUpBoxTwoBtn.leftInvoke = leftInvoke_;
        systemPopUpBoxTwoBtn.rightInvoke = rightInvoke_;
	}

    // 显示提示
    public void ShowPromptInfo(string constant_ ,string canvasName = "PlayerInfoUICanvas")
    {
        GameObject canvasObj = GameObject.Find(canvasName);
        // A missing canvas means no prompt is shown and no error is raised.
        if (canvasObj == null)
        {
            return;
        }
        

        GameObject prefab = (GameObject)Resources.Load("Prefabs/Prompt");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        transPrefab.SetParent(canvasObj.transform);
        // Placed 555 units below the parent's origin, with z of -30.
        transPrefab.localPosition = new Vector3(0, -555, -30);
        transPrefab.localScale = new Vector3(1, 1, 1);
        SystemShowPrompt systemShowPrompt = transPrefab.GetComponent<SystemShowPrompt>();
        systemShowPrompt.InitMessage(constant_);
    }

    /// <summary>
    /// Unlike the string overload, this one has no null check on parent.
    /// </summary>
    public void ShowPromptInfo(string constant_, Transform parent) {

        GameObject prefab = (GameObject)Resources.Load("Prefabs/Prompt");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        transPrefab.parent = parent;
        transPrefab.localPosition = new Vector3(0, -555, -30);
        transPrefab.localScale = new Vector3(1, 1, 1);
        SystemShowPrompt systemShowPrompt = transPrefab.GetComponent<SystemShowPrompt>();
        systemShowPrompt.InitMessage(constant_);
    }


    //显示提示（Base）
    public void ShowPromptInfoBg(string constant_, string canvasName = "PlayerInfoUICanvas")
    {
        GameObject canvasObj = GameObject.Find(canvasName);
        if (canvasObj == null)
        {
            return;
        }


        GameObject prefab = (GameObject)Resources.Load("Prefabs/Prompt_bg");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        transPrefab.SetParent(canvasObj.transform);
        // The Prompt_bg variant sits at (-55, -240), unlike the plain prompt at (0, -555).
        transPrefab.localPosition = new Vector3(-55, -240, 0);
        transPrefab.localScale = new Vector3(1, 1, 1);
        SystemShowPrompt systemShowPrompt = transPrefab.GetComponent<SystemShowPrompt>();
        systemShowPrompt.InitMessage(constant_);
    }
    /// <summary>
    /// Same as ShowPromptInfoBg with a canvas name, except it loads Prompt_bg2.
    /// </summary>
    public void ShowPromptInfoBg2(string constant_, string canvasName = "PlayerInfoUICanvas")
    {
        GameObject canvasObj = GameObject.Find(canvasName);
        if (canvasObj == null)
        {
            return;
        }
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Prompt_bg2");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        transPrefab.SetParent(canvasObj.transform);
        transPrefab.localPosition = new Vector3(-55, -240, 0);
        transPrefab.localScale = new Vector3(1, 1, 1);
        SystemShowPrompt systemShowPrompt = transPrefab.GetComponent<SystemShowPrompt>();
        systemShowPrompt.InitMessage(constant_);
    }


    public GameObject ShowPromptInfoBg(string constant_, Transform parent)
    {

        GameObject prefab = (GameObject)Resources.Load("Prefabs/Prompt_bg");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        transPrefab.transform.SetParent(parent);
        transPrefab.localPosition = new Vector3(-55, -240, 0);
        transPrefab.localScale = new Vector3(1, 1, 1);
        SystemShowPrompt systemShowPrompt = transPrefab.GetComponent<SystemShowPrompt>();
        systemShowPrompt.InitMessage(constant_);
        return prefab;
    }

    //显示提示
    public void ShowPromptWithParentAndDefaultCanvas(string constant_, Transform promptParent)
    {
        if (promptParent != null)
        {
            ShowPromptInfoBg(constant_, promptParent);
        }
        else
        {
            ShowPromptInfoBg(constant_, "PlayerInfoUICanvas");
        }
    }



    // 过关后，幸运值动画
    public void BackOver3(int ID)
	{
		// Sets the shared static GAME_ANIMATION_SPEED to 0 before spawning, which affects any code
		// reading it. BackOver5 leaves it unchanged.
		LinesDefine.GAME_ANIMATION_SPEED = 0;
		GameObject prefab = (GameObject)Resources.Load("Prefabs/Pet_attack_animation/BackOver3");
		Transform transPrefab = (Transform)GameObject.Instantiate (prefab.transform);
		transPrefab.parent = GameObject.Find ("Canvas").transform;
		transPrefab.localPosition = new Vector3 (0,439,0);
		transPrefab.localScale = new Vector3 (1, 1, 1);
		BlockOver block = transPrefab.GetComponent<BlockOver> ();
	}

    // 第几天签到
    public void SinkTips(int s)
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Sign/签到奖励弹出框");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        // Parented under Canvas at the origin; the component on the prefab is not configured here.
        transPrefab.parent = GameObject.Find("Canvas").transform;
        transPrefab.localPosition = new Vector3(0, 0, 0);
        transPrefab.localScale = new Vector3(1, 1, 1);
    }
    // 过关后，幸运值动画
    public void BackOver5()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefabs/Pet_attack_animation/BackOver5");
        Transform transPrefab = (Transform)GameObject.Instantiate(prefab.transform);
        // Unlike BackOver3, this uses PlayerInfoUICanvas and does not touch GAME_ANIMATION_SPEED.
        transPrefab.parent = GameObject.Find("PlayerInfoUICanvas").transform;
        transPrefab.localPosition = new Vector3(0, 439, 0);
        transPrefab.localScale = new Vector3(1, 1, 1);
        BlockOver block = transPrefab.GetComponent<BlockOver>();
    }
}
