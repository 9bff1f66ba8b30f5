/*
 * Root of the add-friend dialog: it spawns the nearby-player and search-by-ID panels as its
 * children, and keeps a static instance that SearchFriend uses to place its result dialog. The
 * instance is cleared on destroy.
 */
using UnityEngine;

public class AddFriendMain : MonoBehaviour {

	public GameObject AddFriendDialog;
	public GameObject LocationFriend;
	public GameObject SearchFriend;

	public static AddFriendMain instance;

	void Awake()
	{
		instance = this;
	}

	void Start () {	
	}
	
	public void OnClickClose()
	{
		if(gameObject != null)
		{
			Destroy(gameObject);
		}
	}
	
	public void OnClickSearch()
	{
		GameObject dobj = (GameObject)Instantiate(LocationFriend);
		// Parenting first and then resetting scale, position and rotation makes the panel sit
		// exactly over this dialog in its local space.
		dobj.transform.parent = this.gameObject.transform;
		dobj.transform.localScale = Vector3.one;
		dobj.transform.localPosition = Vector3.zero; 
		dobj.transform.localEulerAngles = Vector3.zero;
	}
	public void OnClickSearchID ()
	{
		if(SearchFriend != null)
		{
			GameObject dobj = (GameObject)Instantiate(SearchFriend);
			dobj.transform.parent = this.gameObject.transform;
			dobj.transform.localScale = Vector3.one;
			dobj.transform.localPosition = Vector3.zero; 
			dobj.transform.localEulerAngles = Vector3.zero;
		}
	}

	public void OnDestroy()
	{
		instance = null;
	}
}
