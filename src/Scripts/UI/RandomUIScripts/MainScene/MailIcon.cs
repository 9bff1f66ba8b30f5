/*
 * Shows or hides a ReadTag marker for mail. It listens to LinesGameHttpByPhp's MailCheckCallBack
 * from Start until OnDestroy. A status of 1 shows the marker, -1 recomputes it from the local mail
 * lists, and any other value hides it.
 */
using UnityEngine;

public class MailIcon : MonoBehaviour {
	private ReadTag readTag;

	void Awake()
	{
		readTag = GetComponentInChildren<ReadTag>();
		readTag.IsActivation(2);
	}

	void Start () {
		LinesGameHttpByPhp.GetInstance ().MailCheckCallBack += IsActivation;
	}

	void OnDestroy()
	{
		LinesGameHttpByPhp.GetInstance ().MailCheckCallBack -= IsActivation;
	}

	public void IsActivation(int status)
	{
		if (status == -1)
		{   // default
			ReadTagTestShow();
		}
		else if (status == 1)
		{   // show
			readTag.gameObject.SetActive(true);
		}
		else
		{   // hide
			readTag.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// The marker shows if any regular mail is in State_Normal or State_Add, or if the friend-mail
	/// or add-friend-mail list has any entry. For example, all regular mail read, no friend mail
	/// and one add-friend mail still shows it.
	/// </summary>
	public void ReadTagTestShow()
	{
		int hasNewMail = 0;
		int hasNewFirendMail = 0;
		int hasNewAddFirendMail = 0;

		if (MailDataList.GetInstance().Maillist.Count != 0)
		{
			int index = 0;
			// The loop stops at the first match; an empty Maillist leaves hasNewMail at 0.
			foreach (MailData maildata in MailDataList.GetInstance().Maillist)
			{
				if (maildata.Item_MailStatus == MailData.MailState.State_Normal ||
				    maildata.Item_MailStatus == MailData.MailState.State_Add)
				{   // 若有一封邮件未读,或未领取则显示感叹号
					index = 1;
					break;
				}
			}
			hasNewMail = index;
		}
		if (MailDataList.GetInstance().FriendMaillist.Count > 0)
		{
			hasNewFirendMail = 1;
		}
		else
		{
			hasNewFirendMail = 0;
		}
		if (MailDataList.GetInstance().AddFriendMaillist.Count > 0)
		{
			hasNewAddFirendMail = 1;
		}
		else
		{
			hasNewAddFirendMail = 0;
		}

		if (hasNewMail == 1 || hasNewFirendMail == 1 || hasNewAddFirendMail == 1)
		{
			readTag.gameObject.SetActive(true);
		}
		else
		{
			readTag.gameObject.SetActive(false);
		}
	}

}
