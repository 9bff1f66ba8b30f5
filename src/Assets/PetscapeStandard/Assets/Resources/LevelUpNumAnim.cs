/*
 * Counts a text label up from one number to another, one step every 0.05 seconds. Init must run
 * first, and GoNum then starts the coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpNumAnim : MonoBehaviour
{
	public Text num;

	private int orinum;

	private int tarnum;

	private void Start()
	{
	}

	public void Init(int ori, int target)
	{
		orinum = ori;
		tarnum = target;
	}

	public void GoNum()
	{
		StartCoroutine(SetNum());
	}

	private IEnumerator SetNum()
	{
		// For example, 10 to 13 shows 10, 11, 12 and 13 over about 0.2 seconds. If the start is
		// above the target nothing is shown. orinum ends at target + 1, so a second GoNum shows
		// nothing unless Init runs again.
		while (orinum <= tarnum)
		{
			num.text = orinum.ToString();
			yield return new WaitForSeconds(0.05f);
			orinum++;
		}
		yield return null;
	}
}
