/*
 * Runs a daily sign-in streak stored under three saved keys: SIGNIN_DAY holds the streak count,
 * and NOW_DAY and NOW_YEAR hold the day of year and year of the last sign-in. Start picks the
 * state to show. An over-long streak is reset to zero, a zero streak shows a fresh start, a
 * sign-in today shows the day as signed, and one yesterday offers the next reward. Any other gap
 * shows the retroactive button. OnClick claims a reward through go, go1 or go2, each of which
 * saves today's date.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using WelroTro.Data.PlayerData;
using WelroTro;
using WelroTro.HttpCommand;

public class SignInDialog : MonoBehaviour
{

    public GameObject CloseBtn;
    public GameObject ReceiveBtn;
    public GameObject RetroactiveBtn;
    public Text ReceiveText;
    public Image RetroactiveImage;
    public Text SignInDay;
    public Text RewardCount;
    public GameObject addDay;
	public Animator ani;


    private Button btn;
    public GameObject Bqbtn;

    public int i;
	private DateTime now;

	/// <summary>
	/// Diamonds for each day of a streak: day n pays reward[n-1], so day 1 pays 5 and day 7 pays
	/// 120.
	/// </summary>
	public int[] reward = new int[7]{5,20,40,50,70,80,120};


    // Use this for initialization
    void Start()
    {

        btn = ReceiveBtn.GetComponent<Button>();
		// Once the next day would pass SIGNNI_DAYCOUNT, all three keys are deleted and the streak
		// starts again from 0.
		if(WelrotroSave.GetInt ("SIGNIN_DAY") + 1 > LinesDefine.SIGNNI_DAYCOUNT)
		{

			WelrotroSave.DeleteKey ("SIGNIN_DAY");
			WelrotroSave.DeleteKey ("NOW_YEAR");
			WelrotroSave.DeleteKey ("NOW_DAY");
			i = 0;
			WelrotroSave.SetInt ("SIGNIN_DAY", i);
			Bqbtn.SetActive (false);
			btn.enabled = true;
			ReceiveText.text = "签到领取";
			SignInDay.text = "连续签到第"+ 0 +"天";
			RewardCount.text = reward[WelrotroSave.GetInt ("SIGNIN_DAY")] + string.Empty;
			return;

		}
		now = DateTime.Now;
		Bqbtn.SetActive (false);
		if(WelrotroSave.GetInt ("SIGNIN_DAY") == 0)
		{
			int i = 0;
			WelrotroSave.SetInt ("SIGNIN_DAY",i);
			ReceiveText.text = "签到领取";
			SignInDay.text = "连续签到第"+ 0 +"天";
			RewardCount.text = reward[0] + string.Empty;
			btn.enabled = true;
			Bqbtn.SetActive (false);
			return;
		}

		// Both day of year and year must match for the sign-in to count as today.
		if(now.DayOfYear == WelrotroSave.GetInt ("NOW_DAY") && now.Year == WelrotroSave.GetInt("NOW_YEAR"))
		{
			nowDay ();
			ReceiveText.text = "已签到";
			return;
		}

		DateTime yesterday = now.AddDays (-1);
		// Subtracting one day with AddDays handles the year boundary, so 1 January still finds 31
		// December of the previous year.
		if (yesterday.DayOfYear == WelrotroSave.GetInt ("NOW_DAY") && yesterday.Year == WelrotroSave.GetInt("NOW_YEAR")) {
			newDay ();
			return;
		} 

		// The last sign-in is older than yesterday, so the current streak is shown with the
		// retroactive button.
		check ();
		fillDay ();

    }

	// Update is called once per frame
	void Update ()
	{
		
	}

    public void OnClick(GameObject obj)
    {
        if (CloseBtn.name.Equals(obj.name))
        {
            Destroy(gameObject);
        }
        if (ReceiveBtn.name.Equals(obj.name))
        {
            LinesGameHttp.GetInstance().SignBoard(null, PlayerInfo.instance.playerData.playerID, 0);
            //判断上次登录时间，如果超过一天，退回去
            if (WelrotroSave.GetInt("NOW_DAY") != 0 && now.AddDays(-1).DayOfYear != WelrotroSave.GetInt("NOW_DAY") && now.DayOfYear != WelrotroSave.GetInt("NOW_DAY"))
            {
				i = 1;
				SignInDay.text = "连续签到第"+ i +"天";
				WelrotroSave.SetInt ("SIGNIN_DAY", i);
				go1 ();
				return;
            }
			else{
				// Continues the streak. With SIGNIN_DAY at 2, go saves 3 and pays reward[2] = 40.
				go ();
			}

            
        }
        // The retroactive fill-in increments the streak, grants diamonds, hides the button, saves
        // today through go2 and reports the sign with flag 1.
        if (RetroactiveBtn.name.Equals(obj.name))
        {
			int i = WelrotroSave.GetInt ("SIGNIN_DAY");
			i = i + 1;
			WelrotroSave.SetInt ("SIGNIN_DAY", i);
			SignInDay.text = "连续签到第"+ i +"天";
			PlayerInfo.instance.playerData.addPlayerDiamonds ((reward[WelrotroSave.GetInt ("SIGNIN_DAY")] - reward[WelrotroSave.GetInt ("SIGNIN_DAY" + 1)]) / 2);
			Bqbtn.SetActive (false);
			go2 ();
            LinesGameHttp.GetInstance().SignBoard(null, PlayerInfo.instance.playerData.playerID, 1);
        }
    }

    public void go2()
    {
		ani.Play ("tandong");
		System.DateTime now = System.DateTime.Now;
		ReceiveText.text = "已签到";
		RewardCount.text = reward[WelrotroSave.GetInt ("SIGNIN_DAY") - 1] + string.Empty;
		btn.enabled = false;
		Bqbtn.SetActive (false);
		WelrotroSave.SetInt ("NOW_DAY", now.DayOfYear);
		WelrotroSave.SetInt ("NOW_YEAR",now.Year);
    }

	public void go1()
	{
		ani.Play ("tandong");
		System.DateTime now = System.DateTime.Now;
		ReceiveText.text = "已签到";
		RewardCount.text = reward[0] + string.Empty;
		PlayerInfo.instance.playerData.addPlayerDiamonds (reward[0]);
		btn.enabled = false;
		Bqbtn.SetActive (false);
		WelrotroSave.SetInt ("SIGNIN_DAY", 1);
		WelrotroSave.SetInt ("NOW_DAY", now.DayOfYear);
		WelrotroSave.SetInt ("NOW_YEAR",now.Year);
	}

	public void go()
	{
		ani.Play ("tandong");
		System.DateTime now = System.DateTime.Now;
		ReceiveText.text = "已签到";
		btn.enabled = false;
		Bqbtn.SetActive (false);
		int i = WelrotroSave.GetInt ("SIGNIN_DAY");
		i = i + 1;
		WelrotroSave.SetInt ("SIGNIN_DAY",i);
		PlayerInfo.instance.playerData.addPlayerDiamonds (reward[i - 1]);
		SignInDay.text = "连续签到第"+ i +"天";
		WelrotroSave.SetInt ("NOW_DAY", now.DayOfYear);
		WelrotroSave.SetInt ("NOW_YEAR",now.Year);
		addDiamods ();
	}
	
    public void addDiamods()
    {
	}

    public void Sign()
    {
      
    }

    public void newDay()
    {
		int i = WelrotroSave.GetInt ("SIGNIN_DAY");
		Bqbtn.SetActive (false);
		btn.enabled = true;
		ReceiveText.text = "签到领取";
		RewardCount.text = reward[WelrotroSave.GetInt ("SIGNIN_DAY")] + string.Empty;
		SignInDay.text = "连续签到第"+ i +"天";
    }


    /// <summary>
    /// Shows the state after today's claim: the streak count and the reward just paid, reward[i-1],
    /// with the receive button disabled.
    /// </summary>
    public void nowDay()
    {
		int i = WelrotroSave.GetInt ("SIGNIN_DAY");
		SignInDay.text = "连续签到第"+ i +"天";
		Bqbtn.SetActive (false);
		btn.enabled = false;
		RewardCount.text = reward[i-1] + string.Empty;
    }

    public void fillDay()
    {
        Bqbtn.SetActive(true);
        btn.enabled = true;
    }

    public void check()
    {
		int i =WelrotroSave.GetInt ("SIGNIN_DAY") ;
		SignInDay.text = "连续签到第"+ i +"天";
		RewardCount.text = reward[i - 1] + string.Empty;
    }
}
