/*
 * Opens the activity center. Awake copies the static IsOnlyPackage and OpenType, set by callers
 * beforehand, onto the child ActivityGroup; it also raises the big-map flag and registers
 * CloseCallBack for escape.
 */
using UnityEngine;

using WelroTro.HttpCommand;
using WelroTro.Data.PlayerData;

public class ActivityCenter : MonoBehaviour
{
	public static int IsOnlyPackage = 0;
	public static ActivityData.ActivityType OpenType;

	void Awake ()
	{
		MainMap_Change.changeInstance.bigmapminyesorno = true;
		TalkDataManager.getInstance ().EventWithLevelAndRole (TalkDataManager.ShowActivity, 0);

		if (IsOnlyPackage == 1) {
			GetComponentInChildren<ActivityGroup> ().IsOnlyPackage = true;
			TalkDataManager.getInstance ().TalkData (TalkDataManager.ShowGift, TalkDataManager.ShowGift, 1);
		} else {
			GetComponentInChildren<ActivityGroup> ().IsOnlyPackage = false;
		}
			
		GetComponentInChildren<ActivityGroup> ().OpenType = OpenType;

		KeyManager.GetInstance ().PushEscapeDelegate (CloseCallBack);
	}

	void OnDestroy ()
	{
		// OpenType returns to Type_None so the next opening does not reuse it; IsOnlyPackage is
		// not reset here.
		OpenType = ActivityData.ActivityType.Type_None;
		KeyManager.GetInstance ().PopEscapeDelegate (CloseCallBack);

		AssetResources.instance.RemoveUseAsseteName ("common/ActivityCenterPanel");

		TalkDataManager.getInstance ().EventWithLevel ("ClickActivityClose");
	}

	/// <summary>
	/// Clears the big-map flag, then destroys the panel, and OnDestroy does the rest of the
	/// cleanup.
	/// </summary>
	public void CloseCallBack ()
	{
		MainMap_Change.changeInstance.bigmapminyesorno = false;
		Object.Destroy (gameObject);
	}
		
	void Update ()
	{
	}
}
