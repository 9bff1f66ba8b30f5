/*
 * Popup listing the friends who have reached a level. HeadInfoManager.ClickMapHead picks a prefab
 * by the number of friends and calls SetItem, which adds one HeadInfoItem row per friend.
 * OnClickClose clears the manager's click flag and destroys the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HeadInfo : MonoBehaviour {

    public Transform parent;

	// Use this for initialization
	void Start () 
    {

	}
	
	// Update is called once per frame
	void Update () 
    {

	}

    public void SetItem(List<FriendData> friendList)
    {
        // Rows are numbered from 1 in list order.
        for (int i = 0; i < friendList.Count; i++)
        {
            GameObject prefab = Resources.Load("GameDialog/HeadInfoItem") as GameObject;
            GameObject go = Instantiate(prefab) as GameObject;

            if (parent != null)
            {
                go.transform.SetParent(parent);
            }

            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
            go.GetComponent<HeadInfoItem>().Init(friendList[i], i + 1);
        }

        // Only lists of more than three rows resize the parent to fit them all: 5 rows with cell
        // 80 and spacing 10 give 90*5-10 = 440.
        if (friendList.Count > 3)
        {
            GridLayoutGroup grid = parent.GetComponent<GridLayoutGroup>();

            float width = grid.cellSize.x;
            float height = (grid.cellSize.y + grid.spacing.y) * friendList.Count - grid.spacing.y;
            parent.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        }
    }

    public void OnClickClose()
    {
        HeadInfoManager.Instance.isClickHead = false;
        Destroy(this.gameObject);
    }
}
