/*
 * Pulses this object's Image alpha between about 0.2 and 1. It changes by 1 per second and
 * reverses direction when alpha passes either bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarAnim : MonoBehaviour
{
	private float curAlpha;

	private Image star;

	private float startAlpha = 0.2f;

	private float endAlpha = 1f;

	private float speed = 1f;

	private int dre = 1;

	private void Start()
	{
		star = base.transform.GetComponent<Image>();
	}

	private void Update()
	{
		// curAlpha starts at 0, so the first climb begins below 0.2. Alpha can pass a bound by up
		// to one frame's change before it reverses.
		curAlpha += Time.deltaTime * speed * (float)dre;
		star.color = new Vector4(star.color.r, star.color.g, star.color.b, curAlpha);
		if (star.color.a > endAlpha)
		{
			dre = -1;
		}
		else if (star.color.a < startAlpha)
		{
			dre = 1;
		}
	}
}
