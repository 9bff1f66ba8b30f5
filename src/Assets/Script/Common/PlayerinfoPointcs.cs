/*
 * Holds references for a player info marker; active destroys the spawned playerinfoobj1 if one
 * exists, hides this object and puts it back at a fixed local position.
 */
using UnityEngine;

public class PlayerinfoPointcs : MonoBehaviour
{
    public GameObject playerinfoobj;  
    public Big_Map_Main _bigmapmain;
    [HideInInspector]
    public SkeletonAnimation animation;

    [HideInInspector]
    public GameObject playerinfoobj1;
	void Start ()   // Use this for initialization
    {
      
    }
	
	void Update ()   // Update is called once per frame
    {
	
	}

    public void over()
    {
    }

    public void active()  
    {
        if (playerinfoobj1 != null)
        {
            Destroy(playerinfoobj1.gameObject);
        }
        this.gameObject.SetActive(false);
        this.transform.localPosition = new Vector3(-125.1f, 4.8f,0f);
    }

}   
