/*
 * Shows a level's goals (up to three) as a popup, then flies each goal icon onto the matching
 * in-level target icon and slides the popup off screen. SetGoals reads the current level's goal
 * counts, builds one oneGoals copy per positive count, and sets state so Update starts calling
 * OverAnimator. After a 1.5 second countdown, OverAnimator starts the Bezier flights. Each
 * flight's end callback shows the LevelTargetManager targets, hides the copies and lets the popup
 * slide right and fade. DestroyOver then fires delGoals and CallBck once. Any click or touch skips
 * straight to that end.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro;
using WelroTro.Data.Level;
using WelroTro.Data.Customs;
using UnityEngine.EventSystems;
using System.Collections.Generic;

[DisallowMultipleComponent]
public class GoalsDialog : MonoBehaviour {

	/// <summary>
	/// Callback run once from DestroyOver, after delGoals and after the black background is
	/// destroyed.
	/// </summary>
	public delegate void OverCallBack();
	public OverCallBack CallBck;
	public BlockManager blockManager;
	public GameObject oneGoals;
	GameObject goals0;
	GameObject goals1;
	GameObject goals2;
	Image newGoals;
	Text newGoalsText;
	bool state;
	GameObject BlackBG;
	/// <summary>
	/// Lerp rate multiplier: with Time.deltaTime at 1/60 s, each frame closes about 10/60 ≈ 17% of
	/// the remaining gap in fades and in the slide-out.
	/// </summary>
	float speed = 10;
	/// <summary>
	/// Countdown in seconds that OverAnimator subtracts from each frame after SetGoals; the flight
	/// starts once it reaches zero.
	/// </summary>
	float time_ = 1.5f;
	float targetImgStartDelayTime = 1.5f;
	public RectTransform parentCanvas;

	private static Vector3 moveToTargetFix = new Vector3(-32,10,0);        // 漂移动画结束时, 目标图标相对任务图标的位置修正值((GOAL图标和目标图标之间的位置差))
	private WelroTro.Data.Level.LevelData levelData;
	private WelroTro.Data.Level.LevelManagerData lmData;

	/// <summary>
	/// Only prepares the background; goals appear once SetGoals is called, because state stays
	/// false until then.
	/// </summary>
	void Start ()
	{
		state = false;
		// Image on the popup itself, faded out by OverAnimator during the slide-out.
		newGoals = this.gameObject.GetComponent<Image>();
		InitBG();
	}

	/// <summary>
	/// Set once the flight has been started, so TargetImageMove runs only once even though
	/// OverAnimator runs every frame.
	/// </summary>
	bool TargetImgIsMove = false;
	/// <summary>
	/// Set by the flight end callback; gates the slide-out in OverAnimator.
	/// </summary>
	bool IsTargetImageMoveEnd = false;
	
	void Update ()
	{
		if (state)
		{
			OverAnimator();
		}
		// Any mouse press or touch, even before SetGoals, ends the dialog at once. It shows the
		// real targets, fires the callbacks and destroys this object. touchCount stays above zero
		// for every frame a finger is down, but the object is already being destroyed.
		if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
		{
			TargetImageMoveEnd();
			DestroyOver();
			Destroy(this.gameObject);
		}
	}
	
	public void InitBG()
	{
		// Loads a full-screen dimming prefab and puts it as a sibling of the popup under the same
		// parent.
		BlackBG = Instantiate(Resources.Load("Prefabs/BlackBG")) as GameObject;
		BlackBG.transform.SetParent (this.transform.parent);
		// SetParent made the background the last child; moving it to the popup's own index pushes
		// the popup one step later, so the background is drawn behind it.
		BlackBG.transform.SetSiblingIndex(this.transform.GetSiblingIndex()); 
		BlackBG.transform.localPosition = Vector3.one;
		BlackBG.transform.localScale = new Vector3 (1,1,1);
		
	}
	/// <summary>
	/// Called from DestroyOver only when delGoals is set, so without a registered delGoals the
	/// background stays.
	/// </summary>
	public void DestoryBG()
	{
		Destroy(BlackBG);
	}
	/// <summary>
	/// Must be called after Start has run, because OverAnimator fades newGoals, which Start
	/// assigns.
	/// </summary>
	public void SetGoals()
	{
		state = true;
		levelData = CustomsDataList.GetInstance().levelData;
		lmData = levelData.levelManager;
		ShowGoals(lmData);
	}

	/// <summary>
	/// Collects every positive goal count in a fixed order (monster, bomb, diamond, box, then the
	/// five colours) and keeps it in two parallel lists: a sprite key in Goals and its count in
	/// num. Counts of zero or below are skipped.
	/// </summary>
	private void ShowGoals(WelroTro.Data.Level.LevelManagerData data)
	{
		int misMonster = data.misMonster;
		int misBomb = data.misBomb;
		int misDiamond = data.misDiamond;
		int misBox = data.misBox;
		int misPurple = data.misPurple;
		int misRed = data.misRed;
		int misGreen = data.misGreen;
		int misBlue = data.misBlue;
		int misYellow = data.misYellow;
		
		ArrayList Goals = new ArrayList();
		ArrayList num = new ArrayList();
		
		if(misMonster > 0)
		{
			Goals.Add("怪物头像");
			num.Add(misMonster);
		}
		if(misBomb > 0)
		{
			Goals.Add("30");
			num.Add(misBomb);
		}
		if(misDiamond > 0)
		{
			Goals.Add("21");
			num.Add(misDiamond);
		}
		if(misBox > 0)
		{
			Goals.Add("22");
			num.Add(misBox);
		}
		if(misPurple > 0)
		{
			Goals.Add("Purple");
			num.Add(misPurple);
		}
		if(misRed > 0)
		{
			Goals.Add("Red");
			num.Add(misRed);
		}
		if(misGreen > 0)
		{
			Goals.Add("Green");
			num.Add(misGreen);
		}
		if(misBlue > 0)
		{
			Goals.Add("Blue");
			num.Add(misBlue);
		}
		if(misYellow > 0)
		{
			Goals.Add("Yellow");
			num.Add(misYellow);
		}
		
		string goalNum0 = string.Empty;
		string goalNum1 = string.Empty;
		string goalNum2 = string.Empty;
		// Only counts of 1 to 3 build anything. With 0 or 4 or more goals no copy is made, and the
		// later switches on length do nothing.
		length = Goals.Count;

		string language = WelrotroLanguage.GetCurLanguageType();
		// Slots are filled in reverse, so the last listed goal goes into goals0, which is placed
		// furthest right. Example: monster 5 and Red 20 give Goals = [monster key, Red] and num =
		// [5, 20]. goals0 shows Red with 20 at x=160; goals1 shows the monster with 5 at x=-190.
		switch(Goals.Count)
		{
		case 1:
			goalNum0 = (int)num[0] + string.Empty;
			goals0 = Instantiate(oneGoals) as GameObject;
			goals0.transform.SetParent(this.transform);
			goals0.transform.localPosition = new Vector3(0,-50,0);
			goals0.transform.localScale = new Vector3(1,1,1);
			goals0.transform.FindChild("Goals").GetComponent<Image>().sprite = WelrotroSprite.LoadSprite((string)Goals[0], "Blocks");
			goals0.transform.FindChild("Goals").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(125,125);
			goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[0]);
			goals0.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>().text = goalNum0;
			goalstu0 = goals0.transform.FindChild("Goals").GetComponent<Image>();
			goalstext0 = goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>();
			goalstextValue0 = goals0.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>();
			goalstextValue0Shadow = goalstextValue0.GetComponent<Shadow>();
			break;
		case 2:
			goalNum0 = (int)num[1] + string.Empty;
			goals0 = Instantiate(oneGoals) as GameObject;
			goals0.transform.SetParent(this.transform);
			goals0.transform.localPosition = new Vector3(160,-50,0);
			goals0.transform.localScale = new Vector3(1,1,1);
			goals0.transform.FindChild("Goals").GetComponent<Image>().sprite = WelrotroSprite.LoadSprite((string)Goals[1], "Blocks");
			goals0.transform.FindChild("Goals").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(125,125);
			goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[1]);
			goals0.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>().text = goalNum0;
			goalstu0 = goals0.transform.FindChild("Goals").GetComponent<Image>();
			goalstext0 = goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>();
			goalstextValue0 = goals0.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>();
			goalstextValue0Shadow = goalstextValue0.GetComponent<Shadow>();
			
			goalNum1 = (int)num[0] + string.Empty;
			goals1 = Instantiate(oneGoals) as GameObject;
			goals1.transform.SetParent(this.transform);
			goals1.transform.localPosition = new Vector3(-190,-50,0);
			goals1.transform.localScale = new Vector3(1,1,1);
			goals1.transform.FindChild("Goals").GetComponent<Image>().sprite = WelrotroSprite.LoadSprite((string)Goals[0], "Blocks");
			goals1.transform.FindChild("Goals").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(125,125);
			goals1.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[0]);
			goals1.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>().text = goalNum1;
			// The left copy's Animator runs at 0.8 speed; goals0 keeps the prefab speed.
			goals1.transform.FindChild("Goals").GetComponent<Animator>().speed = 0.8f;
			goalstu1 = goals1.transform.FindChild("Goals").GetComponent<Image>();
			goalstext1 = goals1.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>();
			goalstextValue1 = goals1.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>();
			goalstextValue1Shadow = goalstextValue1.GetComponent<Shadow>();
			break;
		case 3:
			goalNum0 = (int)num[2] + string.Empty;
			goals0 = Instantiate(oneGoals) as GameObject;
			goals0.transform.SetParent(this.transform);
			goals0.transform.localPosition = new Vector3(296,-50,0);
			goals0.transform.localScale = new Vector3(1,1,1);
			goals0.transform.FindChild("Goals").GetComponent<Image>().sprite = WelrotroSprite.LoadSprite((string)Goals[2], "Blocks");
			goals0.transform.FindChild("Goals").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(125,125);
			// With three goals, the labels and counts are written only in the zh and en branches
			// below; any other language keeps the prefab's text.
			goalstu0 = goals0.transform.FindChild("Goals").GetComponent<Image>();
			goalstext0 = goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>();
			goalstextValue0 = goals0.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>();
			goalstextValue0Shadow = goalstextValue0.GetComponent<Shadow>();

			goalNum1 = (int)num[1] + string.Empty;
			goals1 = Instantiate(oneGoals) as GameObject;
			goals1.transform.SetParent(this.transform);
			goals1.transform.localPosition = new Vector3(-42,-50,0);
			goals1.transform.localScale = new Vector3(1,1,1);
			goals1.transform.FindChild("Goals").GetComponent<Image>().sprite = WelrotroSprite.LoadSprite((string)Goals[1], "Blocks");
			goals1.transform.FindChild("Goals").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(125,125);
			goals1.transform.FindChild("Goals").GetComponent<Animator>().speed = 0.8f;
			goalstu1 = goals1.transform.FindChild("Goals").GetComponent<Image>();
			goalstext1 = goals1.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>();
			goalstextValue1 = goals1.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>();
			goalstextValue1Shadow = goalstextValue1.GetComponent<Shadow>();

			goalNum2 = (int)num[0] + string.Empty;
			goals2 = Instantiate(oneGoals) as GameObject;
			goals2.transform.SetParent(this.transform);
			goals2.transform.localPosition = new Vector3(-370,-50,0);
			goals2.transform.localScale = new Vector3(1,1,1);
			goals2.transform.FindChild("Goals").GetComponent<Image>().sprite = WelrotroSprite.LoadSprite((string)Goals[0], "Blocks");
			goals2.transform.FindChild("Goals").GetComponent<Image>().GetComponent<RectTransform>().sizeDelta = new Vector2(125,125);
			// The leftmost copy runs slowest (0.7), goals1 at 0.8 and goals0 at the prefab speed.
			goals2.transform.FindChild("Goals").GetComponent<Animator>().speed = 0.7f;
			goalstu2 = goals2.transform.FindChild("Goals").GetComponent<Image>();
			goalstext2 = goals2.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>();
			goalstextValue2 = goals2.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>();
			goalstextValue2Shadow = goalstextValue2.GetComponent<Shadow>();
			if(language.Equals("zh"))
			{
				goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[2]);
				goals1.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[1]);
				goals2.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[0]);
				goals0.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>().text = goalNum0;
				goals1.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>().text = goalNum1;
				goals2.transform.FindChild("Goals").FindChild("NumValue").GetComponent<Text>().text = goalNum2;
			}
			// English joins label and count into the Num text, then widens Num to 110x30 and moves
			// it to x=93.5. NumValue is not written here.
			if(language.Equals("en"))
			{
				goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[2]) + " " + goalNum0;
				goals0.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().rectTransform.sizeDelta = new Vector2(110,30);
				goals0.transform.FindChild("Goals").FindChild("Num").transform.localPosition = new Vector3(93.5f,0,0);

				goals1.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[1]) + " " + goalNum1;
				goals1.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().rectTransform.sizeDelta = new Vector2(110,30);
				goals1.transform.FindChild("Goals").FindChild("Num").transform.localPosition = new Vector3(93.5f,0,0);

				goals2.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().text = GetNum((string)Goals[0]) + " " + goalNum2;
				goals2.transform.FindChild("Goals").FindChild("Num").GetComponent<Text>().rectTransform.sizeDelta = new Vector2(110,30);
				goals2.transform.FindChild("Goals").FindChild("Num").transform.localPosition = new Vector3(93.5f,0,0);
			}
			break;
		}
	}
	
	/// <summary>
	/// Maps a sprite key from ShowGoals to localized label text. "21" and all five colour keys
	/// share the same text key. An unknown key returns an empty string.
	/// </summary>
	string GetNum(string str)
	{
		string text = string.Empty;
		switch(str)
		{
		case "怪物头像":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_monster_goal");
			break;
		case "30":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_bomb_goal");
			break;
		case "21":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
			break;
		case "22":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_block_goal");
			break;
		case "Purple":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
			break;
		case "Red":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
			break;
		case "Green":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
			break;
		case "Blue":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
			break;
		case "Yellow":
			text = WelrotroLanguage.GetInstance().GetText("Level_tip_box_goal");
			break;
		}
		return text;
	}
	/// <summary>
	/// Fades every built goal copy toward transparent white by the same per-frame Lerp as the
	/// slide-out. Shadows fade at twice that rate. The Animators are disabled first so they no
	/// longer drive these objects.
	/// </summary>
	private void colorXX()
	{
		switch(length)
		{
		case 1:
			goalstu0.GetComponent<Animator>().enabled = false;
			goalstu0.color = Color.Lerp(goalstu0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstext0.color = Color.Lerp(goalstext0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue0.color = Color.Lerp(goalstextValue0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue0Shadow.effectColor = Color.Lerp(goalstextValue0Shadow.effectColor, new Color(1,1,1,0),Time.deltaTime * speed * 2);
			break;
		case 2:
			goalstu0.GetComponent<Animator>().enabled = false;
			goalstu0.color = Color.Lerp(goalstu0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstext0.color = Color.Lerp(goalstext0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue0.color = Color.Lerp(goalstextValue0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue0Shadow.effectColor = Color.Lerp(goalstextValue0Shadow.effectColor, new Color(1,1,1,0),Time.deltaTime * speed * 2);

			goalstu1.GetComponent<Animator>().enabled = false;
			goalstu1.color = Color.Lerp(goalstu1.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstext1.color = Color.Lerp(goalstext1.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue1.color = Color.Lerp(goalstextValue1.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue1Shadow.effectColor = Color.Lerp(goalstextValue1Shadow.effectColor, new Color(1,1,1,0),Time.deltaTime * speed * 2);
			break;
		case 3:
			goalstu0.GetComponent<Animator>().enabled = false;
			goalstu0.color = Color.Lerp(goalstu0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstext0.color = Color.Lerp(goalstext0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue0.color = Color.Lerp(goalstextValue0.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue0Shadow.effectColor = Color.Lerp(goalstextValue0Shadow.effectColor, new Color(1,1,1,0),Time.deltaTime * speed * 2);

			goalstu1.GetComponent<Animator>().enabled = false;
			goalstu1.color = Color.Lerp(goalstu1.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstext1.color = Color.Lerp(goalstext1.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue1.color = Color.Lerp(goalstextValue1.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue1Shadow.effectColor = Color.Lerp(goalstextValue1Shadow.effectColor, new Color(1,1,1,0),Time.deltaTime * speed * 2);

			goalstu2.GetComponent<Animator>().enabled = false;
			goalstu2.color = Color.Lerp(goalstu2.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstext2.color = Color.Lerp(goalstext2.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue2.color = Color.Lerp(goalstextValue2.color, new Color(1,1,1,0),Time.deltaTime * speed);
			goalstextValue2Shadow.effectColor = Color.Lerp(goalstextValue2Shadow.effectColor, new Color(1,1,1,0),Time.deltaTime * speed * 2);
			break;
		}
	}
	
	/// <summary>
	/// Looks up the scene object named "Target" and switches on its targets count, not on length.
	/// Pairing is mirrored: with three targets, targets[2] replaces goals0 and targets[0] replaces
	/// goals2, matching the reversed slot order in ShowGoals.
	/// </summary>
	private void TargetImageChangeParent()           // 任务飞行结束, 使用目标物品表现替代任务图标
	{
		levelTargetManager = GameObject.Find("Target").GetComponent<LevelTargetManager>();
		switch (levelTargetManager.targets.Count)
		{
		case 1:
			levelTargetManager.targets[0].gameObject.SetActive (true);
			// The copies can be null when a tap ends the dialog before SetGoals has built them.
			if (goals0 != null)
				goals0.SetActive (false);
			break;
		case 2:
			levelTargetManager.targets[1].gameObject.SetActive (true);
			if (goals0 != null)
				goals0.SetActive (false);
			levelTargetManager.targets[0].gameObject.SetActive (true);
			if (goals1 != null)
				goals1.SetActive (false);
			break;
		case 3:
			levelTargetManager.targets[2].gameObject.SetActive (true);
			if (goals0 != null)
				goals0.SetActive (false);
			levelTargetManager.targets[1].gameObject.SetActive (true);
			if (goals1 != null)
				goals1.SetActive (false);
			levelTargetManager.targets[0].gameObject.SetActive (true);
			if (goals2 != null)
				goals2.SetActive (false);
			break;
		}
	}
	
	/// <summary>
	/// The target's local position plus moveToTargetFix, turned into world space through the
	/// target's parent, so it can be compared across canvases.
	/// </summary>
	private Vector3 GetTargetMovePos(int index)
	{
		return levelTargetManager.targets[index].transform.parent.TransformPoint (levelTargetManager.targets[index].transform.localPosition + moveToTargetFix);
	}
	
	
	/// <summary>
	/// Each copy flies to its mirrored target (goals0 to the last target) along a 0.5 s Bezier.
	/// Alongside that, iTween shrinks it to 0.7 scale over 1.5 s, so the shrink is still running
	/// when the flight ends.
	/// </summary>
	private void TargetImageMove()
	{
		levelTargetManager = GameObject.Find("Target").GetComponent<LevelTargetManager>();

		float time = 1.5f;
		float scaleTarget = 0.7f;
		Vector3 scale = Vector3.one*0.7f;  // 漂移时生成的目标图标大小在漂移过程中有变化
		switch(length)
		{
		case 1:
			MoveGameObjectToTarget(goals0.gameObject, GetTargetMovePos(0));
			iTween.ScaleTo(goals0.gameObject, Vector3.one*0.7f, time);
			break;
		case 2:
			MoveGameObjectToTarget(goals0.gameObject, GetTargetMovePos(1));
			iTween.ScaleTo(goals0.gameObject, Vector3.one*0.7f, time);
			MoveGameObjectToTarget(goals1.gameObject, GetTargetMovePos(0));
			iTween.ScaleTo(goals1.gameObject, Vector3.one*0.7f, time);
			break;
		case 3:
			MoveGameObjectToTarget(goals0.gameObject, GetTargetMovePos(2));
			iTween.ScaleTo(goals0.gameObject, Vector3.one*0.7f, time);
			MoveGameObjectToTarget(goals1.gameObject, GetTargetMovePos(1));
			iTween.ScaleTo(goals1.gameObject, Vector3.one*0.7f, time);
			MoveGameObjectToTarget(goals2.gameObject, GetTargetMovePos(0));
			iTween.ScaleTo(goals2.gameObject, Vector3.one*0.7f, time);
			break;
		}
	}
	
	public void MoveGameObjectToTarget(GameObject objSource, Vector3 targetPos)
	{
		// The world-space target is turned into the source parent's local space, the space the
		// control points below use.
		targetPos = objSource.transform.parent.InverseTransformPoint(targetPos);
		Vector3 cPoint01 = new Vector3();
		Vector3 cPoint02 = new Vector3();
		float x_Offset = 0;
		float y_Offset = 0;
		// Example: source at (160,-50) and target at (-300,400) give x_Offset = 460 and y_Offset =
		// 450. The control points are then (-184,-50) and (-414,175), with z taken from the
		// target.
		x_Offset = objSource.transform.localPosition.x - targetPos.x;
		y_Offset = targetPos.y - objSource.transform.localPosition.y;
		cPoint01 = new Vector3(-x_Offset*0.4f, objSource.transform.localPosition.y, targetPos.z); 
		cPoint02 = new Vector3(-x_Offset*0.9f, objSource.transform.localPosition.y+y_Offset/2f, targetPos.z);
		// Local 0.5 s flight time; it hides the 1.5 s field of the same name, which is not changed
		// here.
		float time_ = 0.5f;
		// TargetImageMoveEnd is passed as the callback for every copy, so with several goals it
		// can run more than once. Repeating it only sets the flag again and sets the same active
		// states again.
		BSBezierMove.MoveGameObject(objSource, targetPos, time_, cPoint01, cPoint02, TargetImageMoveEnd);
	}
	
	
	/// <summary>
	/// Also called directly by Update on a tap, which skips any flight in progress.
	/// </summary>
	public void TargetImageMoveEnd()
	{
		IsTargetImageMoveEnd = true;
		TargetImageChangeParent();
	}
	
	/// <summary>
	/// Runs every frame once state is set. Phase 1: count down time_. Phase 2: start the flight
	/// once. Phase 3: after a flight ends, slide and fade the popup and destroy it.
	/// </summary>
	void OverAnimator()
	{
		time_ -= Time.deltaTime;
		if(time_ <= 0)
		{
			if(TargetImgIsMove == false)
			{
				TargetImgIsMove = true;
				TargetImageMove();
			}
			if(IsTargetImageMoveEnd == true)
			{
				// The Animator is disabled so it stops driving the popup while its localPosition
				// is moved by hand below.
				this.gameObject.GetComponent<Animator>().enabled = false;
				// second counts frames, not seconds. Frames 0 to 5 each nudge the popup 6 units
				// left, 36 in total, before it rushes right.
				if(second <= 5)
				{
					second ++;
					this.gameObject.transform.localPosition += new Vector3(-6,0,0);
				}
				else
				{
					second ++;
					// The Lerp toward x=860 only gets close to it, so the end check uses 840 to
					// make sure the destroy is reached.
					this.gameObject.transform.localPosition = Vector3.Lerp(this.gameObject.transform.localPosition, new Vector3(860,0,0), Time.deltaTime * speed);
					// The popup image starts fading once it passes x=486; only newGoals fades, not
					// the goal copies.
					if(this.transform.localPosition.x >= 486)
					{
						newGoals.color = Color.Lerp(newGoals.color, new Color(1,1,1,0),Time.deltaTime * speed);
					}
					if(this.gameObject.transform.localPosition.x >= 840)
					{
						
						DestroyOver();
						Destroy(this.gameObject);
					}
				}
			}
		}
	}
	/// <summary>
	/// Frame counter for the left-nudge phase in OverAnimator.
	/// </summary>
	int second = 0;
	/// <summary>
	/// Number of goals built by ShowGoals (0 to 9); colorXX and TargetImageMove act only on 1 to 3.
	/// </summary>
	int length = 0;
	public delegate void DestroyGoals();
	public DestroyGoals delGoals;
	/// <summary>
	/// Does anything only while delGoals is set. It clears delGoals after calling it, so a second
	/// call (a tap after the slide-out, or the reverse) does nothing. The background is removed and
	/// CallBck is fired and cleared only on that first call.
	/// </summary>
	public virtual void DestroyOver()
	{
		if(delGoals != null)
		{
			delGoals();
			delGoals = null;
			DestoryBG();
			if(CallBck != null)
			{
				CallBck();
				CallBck = null;
			}
		}
	}
	/// <summary>
	/// Registers the delegate DestroyOver needs before it will do anything. A later call replaces
	/// the previous delegate.
	/// </summary>
	public virtual void SetDestroyGoals(DestroyGoals del)
	{
		delGoals = del;
	}

	private static Dictionary<string, int> ly;
	private LevelTargetManager levelTargetManager;
	/// <summary>
	/// Image, label, count text and count shadow of each built copy, cached by ShowGoals. Index 0
	/// is the rightmost copy, which shows the last goal in list order.
	/// </summary>
	private Image goalstu0;
	private Image goalstu1;
	private Image goalstu2;
	private Text goalstext0;
	private Text goalstext1;
	private Text goalstext2;
	private Text goalstextValue0;
	private Text goalstextValue1;
	private Text goalstextValue2;
	private Shadow goalstextValue0Shadow;
	private Shadow goalstextValue1Shadow;
	private Shadow goalstextValue2Shadow;
}
