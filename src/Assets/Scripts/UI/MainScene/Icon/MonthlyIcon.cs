/*
 * Holds empty Start and Update callbacks and adds nothing to its object.
 */
using UnityEngine;

public class MonthlyIcon : MonoBehaviour
{
	void Start() {
	    
	}

	void Update() {
	    
	}
}
