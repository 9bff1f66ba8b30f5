using UnityEngine;

public class Xuanzhuan : MonoBehaviour {

    public float speed;
	// Use this for initialization
	void Start () {
 
        SpriteRenderer sp = this.gameObject.GetComponent<SpriteRenderer>();

        // Needs a SpriteRenderer on the same object; the order is set once and never restored.
        sp.sortingOrder = 2;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
