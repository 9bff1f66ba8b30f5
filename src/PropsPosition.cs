/*
 * Holds six fixed local positions in two rows of three, and assigns them in turn through Accept.
 * Only index 0 in GetPosition actually moves the object.
 */
using UnityEngine;

public class PropsPosition : MonoBehaviour {
	public static Vector3[] Position = new Vector3[6]{
		new Vector3(-164,156,0),
		new Vector3(5,159,0),
		new Vector3(175,159,0),
		new Vector3(-168,-165,0),
		new Vector3(4,-165,0),
		new Vector3(175,-165,0)
	};
    public int dex;
	void Start () {
        dex = 0;
	}
	
	void Update () {
	
	}
    public void GetPosition(int index,GameObject obj) 
    {
        if (index == 0)
        {
            obj.transform.localPosition = Position[index];
        }
        if (index == 1)
        {

        }
        if (index == 2)
        {

        }
        if (index == 3)
        {

        }
        if (index == 4)
        {

        }
        if (index == 5)
        {
            
        }
    }
    /// <summary>
    /// Uses dex as a cursor that wraps back to 0 after 5, so calls cycle through indexes 0 to 5.
    /// </summary>
    public void Accept(GameObject obj) 
    {
        GetPosition(dex, obj);
        dex++;
        if (dex > 5) 
        {
            dex = 0;
        }
    }
}
