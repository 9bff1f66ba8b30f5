/*
 * A Unity component whose Start and Update bodies are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class HttpLevelUseItem : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
