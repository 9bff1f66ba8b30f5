using UnityEngine;
public class ButtonOnclick : MonoBehaviour {
    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	   
	}
  /// <summary>
  /// Both handlers are empty, so binding them to a button has no effect.
  /// </summary>
  public void add()
    {
    }
    public void add1()
    {
    }
}
