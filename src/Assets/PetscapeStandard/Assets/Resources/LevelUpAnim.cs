/*
 * Plays a keyframed pop-in for level and attack labels. Init writes the texts and applies keyframe
 * 0, then Update walks 10 timed steps. Each step linearly blends alpha, uniform scale and y
 * position of original from keyframe k to k+1 over stepTime[k]. After the last step the object
 * destroys itself, for a total of 2.0 seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpAnim : MonoBehaviour
{
	public Transform target;

	public Transform target1;

	public Transform original;

	public GameObject nums;

	public GameObject lvParent;

	public GameObject attackParent;

	public Text lv;

	public Text lveffect;

	public Text attack;

	public Text attackeffect;

	private float nowScale = 1f;

	private float nowPos = 1f;

	private float nowAlpha = 1f;

	private bool isChange;

	public float animationTime;

	/// <summary>
	/// -1 means idle, so Update does nothing until Init sets it to 0. It returns to -1 when the
	/// animation finishes.
	/// </summary>
	public int animationStep = -1;

	/// <summary>
	/// Declared before stepPosition so it is already -20 when that array is built. Static
	/// initializers run in textual order.
	/// </summary>
	private static float pos = -20f;

	public static int animationStepMax = 10;

	/// <summary>
	/// Step 8 lasts 1 second with identical keyframes 8 and 9, so the labels hold still before the
	/// final 0.58-second step.
	/// </summary>
	public static float[] stepTime = new float[10]
	{
		0.07f,
		0.05f,
		0.05f,
		0.05f,
		0.05f,
		0.05f,
		0.05f,
		0.05f,
		1f,
		0.58f
	};

	/// <summary>
	/// Each table has one more entry than the number of steps because step k reads entries k and
	/// k+1. Positions run 400 to 451 in the opening steps, then rise to 571 in the last step.
	/// </summary>
	public static float[] stepPosition = new float[11]
	{
		420f + pos,
		441f + pos,
		457f + pos,
		471f + pos,
		471f + pos,
		471f + pos,
		471f + pos,
		471f + pos,
		471f + pos,
		471f + pos,
		591f + pos
	};

	/// <summary>
	/// Scale overshoots to 1.2 at keyframe 3, then settles back to 1.
	/// </summary>
	public static float[] stepScale = new float[11]
	{
		0.45f,
		0.754f,
		0.99f,
		1.2f,
		1.144f,
		1.096f,
		1.056f,
		1.024f,
		1f,
		1f,
		1f
	};

	/// <summary>
	/// Fades in to 1 by keyframe 3 and fades out to 0.2 during the last step.
	/// </summary>
	public static float[] stepAlpha = new float[11]
	{
		0.3f,
		0.58f,
		0.8f,
		1f,
		1f,
		1f,
		1f,
		1f,
		1f,
		1f,
		0.2f
	};

	private void Start()
	{
	}

	public void Init(int lv, int attack)
	{
		this.lv.text = "LV" + lv.ToString();
		lveffect.text = "LV" + lv.ToString();
		this.attack.text = "+" + attack;
		attackeffect.text = "+" + attack.ToString();
		nowScale = stepScale[0];
		nowAlpha = stepAlpha[0];
		nowPos = stepPosition[0];
		SetColor(nowAlpha);
		original.localScale = Vector3.one * nowScale;
		original.localPosition = new Vector3(0f, nowPos, 0f);
		animationTime = 0f;
		animationStep = 0;
	}

	private void Update()
	{
		if (animationStep >= 0 && animationStep < animationStepMax)
		{
			ShowAnimationWithStep();
		}
	}

	private void ShowAnimationWithStep()
	{
		animationTime += Time.deltaTime;
		bool flag = false;
		// Clamping makes a step end exactly on the next keyframe. Any leftover frame time is
		// dropped, not carried into the next step.
		if (animationTime >= stepTime[animationStep])
		{
			flag = true;
			animationTime = stepTime[animationStep];
		}
		float persent = animationTime / stepTime[animationStep];
		persent = GetRealChangePersentShowStep(animationStep, persent);
		// For example, 0.025 seconds into step 1 (0.05 seconds long) gives 0.5, so scale = 0.754 +
		// (0.99 - 0.754) * 0.5 = 0.872.
		nowAlpha = stepAlpha[animationStep] + (stepAlpha[animationStep + 1] - stepAlpha[animationStep]) * persent;
		nowScale = stepScale[animationStep] + (stepScale[animationStep + 1] - stepScale[animationStep]) * persent;
		nowPos = stepPosition[animationStep] + (stepPosition[animationStep + 1] - stepPosition[animationStep]) * persent;
		SetColor(nowAlpha);
		original.localScale = Vector3.one * nowScale;
		original.localPosition = new Vector3(0f, nowPos, 0f);
		if (flag)
		{
			ToNextStep();
		}
	}

	/// <summary>
	/// Returns the fraction unchanged, so every step blends linearly.
	/// </summary>
	private static float GetRealChangePersentShowStep(int step, float persent)
	{
		return persent;
	}

	private void ToNextStep()
	{
		animationStep++;
		animationTime = 0f;
		if (animationStep >= animationStepMax)
		{
			animationStep = -1;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Changes only alpha and keeps each component's RGB. It queries every Image and Text under
	/// original on each call, including every frame of the animation.
	/// </summary>
	private void SetColor(float target)
	{
		Image[] componentsInChildren = original.GetComponentsInChildren<Image>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			componentsInChildren[i].color = new Color(componentsInChildren[i].color.r, componentsInChildren[i].color.g, componentsInChildren[i].color.b, target);
		}
		Text[] componentsInChildren2 = original.GetComponentsInChildren<Text>();
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			componentsInChildren2[j].color = new Color(componentsInChildren2[j].color.r, componentsInChildren2[j].color.g, componentsInChildren2[j].color.b, target);
		}
	}
}
