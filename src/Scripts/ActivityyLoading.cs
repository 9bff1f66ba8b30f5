/*
 * Shows a notice activity in the activity list. InitItemData fills the name and icon, applies
 * Activity_Status through IsActivation and connects the button. A click loads the notice panel
 * prefab from Resources, creates it under the parent of ActivityGridScroll and passes the notice
 * data to its ActivityNoticeSmallPanel.
 */
using UnityEngine;
using WelroTro;

public class ActivityyLoading : ActivityGruopItem {

    public ActivityNotice data;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void InitItemData(ActivityNotice data)
    {
        this.data = data;
        Name.text = data.Activity_Name;

        Icon.sprite = WelrotroSprite.LoadSprite(data.Activity_IconFileName, "Activity");

        IsActivation(data.Activity_Status);

        btn.onClick.AddListener(() =>
        {
            PopActivityShopPanel(data);
        });

    }

    public void PopActivityShopPanel(ActivityNotice data)
    {

        RectTransform promptTrans = GameObject.Find("ActivityGridScroll").GetComponent<RectTransform>();

        GameObject go = Resources.Load("Prefabs/Activity/SmallPanel/ActivityNoticeSmallPanel") as GameObject;
        GameObject parentTrans = GameObject.Instantiate(go) as GameObject;
        parentTrans.transform.SetParent(promptTrans.parent);
        parentTrans.transform.localScale = new Vector3(1, 1, 1);
        // The copy keeps the prefab's own local position under the list's parent, at unit scale.
        parentTrans.transform.localPosition = go.transform.localPosition;
        ActivityNoticeSmallPanel activity = parentTrans.GetComponent<ActivityNoticeSmallPanel>();
        activity.Init(data);
    }
}
