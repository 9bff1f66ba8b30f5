/*
 * Waits 3 seconds plus 0.3 per star from battleLogic (3.9 s without it). It then activates one
 * firework per second, cycling indices 0 to 3, so firework needs at least four entries.
 */
using UnityEngine;
using System.Collections;

public class MapLevelWinFireworks : MonoBehaviour {
	public float time_time;
	public float DelayTime=0f;
	public GameObject[] firework;
	public BattleLogic battleLogic;
	int i = 0;
	int s = 0;
	bool isBegin = false;
	void Start() {
		if (battleLogic != null)
		{
			// For example, 3 stars give 3.9 seconds.
			DelayTime = 3f + battleLogic.levelStar * 0.3f;

		}
		else
		{
			DelayTime = 3.9f;
		}
		StartCoroutine(IsStart());
	}

	IEnumerator IsStart()
	{
		yield return new WaitForSeconds(DelayTime);
		isBegin = true;
	}
	void Update () {
		//无穷数
		if (isBegin && Time.time > time_time) {
			firework[i].SetActive(true);
			if(i == 0){
				s = 2;
			}
			i++;
			if(i == 4){
				i = 0;
			}
			time_time = Time.time + 1f;
		}
	}
}
