/*
 * Shows one activity banner. Init sets the background from the sprite named by
 * Activity_ImageFileName and loads that asset bundle in a coroutine; the image is shown and the
 * loading overlay ended once the request completes. Its button jumps to the daily-login tab of
 * ActivityGroup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using WelroTro;
using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityChengqiSmallPanel : MonoBehaviour
{
	Image bg;
	Button btn;
	Text btnText;
	public ActivityChengqiData data;

	LoginItem[] loginItems;

	string _name;

	void Awake ()
	{
		// The first Image in the children serves as the background and stays hidden until its
		// bundle has loaded.
		bg = GetComponentInChildren<Image> ();
		bg.gameObject.SetActive (false);

		btn = GetComponentInChildren<Button> ();


		loginItems = GetComponentsInChildren<LoginItem> ();
		btn.onClick.AddListener (BtnCallBack);
	}

	void OnDestroy ()
	{
		AssetResources.instance.RemoveUseAsseteName (_name);
	}

	public void Init (ActivityChengqiData data)
	{
		PlayerData _playerData = PlayerInfo.instance.playerData;

		this.data = data; 

		bg.sprite = WelrotroSprite.LoadSprite (data.Activity_ImageFileName, "ActivityBg");
		NetLoading.GetInstance ().ShowLoading ();
		StartCoroutine (LoadSpriteAndShow ());

		TalkDataManager.getInstance ().TalkData (data.Activity_Name, TalkDataManager.ShowActivityPage, 1);
	}

	IEnumerator LoadSpriteAndShow ()
	{
		// _name is set here, so OnDestroy has a name to release only once this coroutine has
		// started.
		_name = "activity/" + data.Activity_ImageFileName;
		AssetResources.instance.AddAssetName (_name);

		AssetResources.instance.LoadAssetBundleByName (_name);

		// Polls once per frame until the bundle request reports done.
		while (!AssetResources.instance.IsRequestDone (_name))
			yield return 0;

		// Skips the image if it was destroyed during the wait, but the loading overlay is still
		// ended.
		if (bg != null) {
			bg.sprite = WelrotroSprite.LoadSprite (data.Activity_ImageFileName, "ActivityBg");
			bg.gameObject.SetActive (true);
		}

		NetLoading.GetInstance ().EndLoading ();
	}
		
	//进入
	public void BtnCallBack ()
	{
		ActivityGroup _activityGroup = GameObject.Find ("ActivityGroup").GetComponent<ActivityGroup> ();

		ActivityData _activityData = null;
		// If no entry is Type_Login, _activityData is left as the last entry, or null when the
		// list is empty.
		for (int i = 0; i < ActivityDataList.GetInstance().ActivityList.Count; i++) {
			_activityData = ActivityDataList.GetInstance ().ActivityList [i];
			if (_activityData.Activity_Type == ActivityData.ActivityType.Type_Login)
				break;
		}

		for (int i = 0; i < _activityGroup.groupItems.Length; i++) {
			// Matched by the name Unity gives an instantiated copy. The first match is selected
			// and its panel opened, then the search stops.
			if (_activityGroup.groupItems [i].name == "ActivityGroupDailyLoginItem(Clone)") {
				_activityGroup.Selected (i, false);
				_activityGroup.groupItems [i].PopActivityPanel (_activityData);
				break;
			}
		}
			
		TalkDataManager.getInstance ().EventWithLevel ("ClickActivityChengqiFunButton");
	}
}
