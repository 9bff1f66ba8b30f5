/*
 * Runs the activity reward panel: a progress bar, a claim button and a row of reward cards built
 * from ActiveDataList. Start builds the cards, positions the bar from Activesum and lets the build
 * enable the button when a reward is claimable. AcceptPrizeget claims one reward per click, shows
 * the popup, then destroys and rebuilds every card so their state refreshes. ActivePatch calls
 * ActiveTransformreward when paging, which moves one card of activeArrayList to a new x, picking
 * it by the page number modulo five.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using WelroTro.Data;

public class ActiveUI : MonoBehaviour {

public Image progress_bar;

public Transform taskposition;

public Transform rewardposition;

public ActivePrefabs ActivePrefab;

public TaskData data;

public int rewardOver;
public int rewardStart;
public int rewardNostart;
/// <summary>
/// Current activity points; rows whose Activedegree is at or below this count as reached.
/// InitializeActiveReward resets it to 40.
/// </summary>
public int Activesum=40;

public Button ActiveButon;

public ActiveData activedata;

public ActiveReward activerewardprefabs;

/// <summary>
/// Cards in build order; ActiveTransformreward indexes this list directly.
/// </summary>
public ArrayList activeArrayList;

/// <summary>
/// Horizontal slot 0 to 4 of the card being placed, derived from its Activedegree.
/// </summary>
public int rewardseveral=1;

int los;
	// Use this for initialization
	void Start () {

        // The button starts disabled; InitializeActiveReward enables it if any row qualifies.
        ActiveButon.interactable = false;
        activeArrayList = new ArrayList();
        InitializeActive();
        InitializeActiveReward();
        ActiveRewardAnimatior(1, true);
        Progress_bar_Position();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void RemoveOldactiveArrayList()
    {
        activeArrayList.Clear();
    }
    //删除所有儿子节点
    public  void DestoryTransChild(Transform parentTrans)
    {
        foreach (Transform child in parentTrans)
        {
            Destroy(child.gameObject);
        }
    }


    public void InitializeActive()
    {
    }
    public void InitializeActiveReward()
    {
        if (ActiveDataList.GetInstance().ActiveList!=null)
        {
            Activesum =40;

            for( int i = 0; i < ActiveDataList.GetInstance().ActiveList.Count; i++)
            {
                activedata = ActiveDataList.GetInstance().ActiveList[i];

                ActiveReward rawardcard = (ActiveReward)Instantiate(activerewardprefabs) as ActiveReward;
                rawardcard.transform.parent = rewardposition;
                rawardcard.transform.localScale = Vector3.one;

                // Thresholds 20 to 100 map to slots 0 to 4; any other degree reuses the slot of
                // the previous row.
                if (activedata.Activedegree == 20)
                {
                    rewardseveral = 0;
                }
                if (activedata.Activedegree == 40)
                {
                    rewardseveral = 1;
                }
                if (activedata.Activedegree == 60)
                {
                    rewardseveral = 2;
                }
                if (activedata.Activedegree == 80)
                {
                    rewardseveral = 3;
                }
                if (activedata.Activedegree == 100)
                {
                    rewardseveral = 4;
                }

                // Slots are 160 units apart; for example, degree 60 gives slot 2 and x = -320.6 +
                // 320 = -0.6.
                rawardcard.transform.localPosition = new Vector3(-320.6f + rewardseveral * 160, 16f, 0f);

               rawardcard.ActiveRewardData(activedata);

                // The button is enabled only for a row strictly below Activesum and unclaimed;
                // with 40, a 20 row enables it but a 40 row does not.
                if(activedata.Activedegree<Activesum && activedata.Activegetreward== false )
                {
                    ActiveButon.interactable = true; 
                }

                activeArrayList.Add(rawardcard);

            }
          
        }

    }

    void Progress_bar_Position()
    {
        // Maps 0 to 100 points onto x from -487 to 0; for example, 40 points gives -487 + 194.8 =
        // -292.2.
        progress_bar.transform.localPosition = new Vector3(-487f + 4.87f * Activesum, 0f, 0f);
    }

    public void AcceptPrizeget()
    {
        for (int i = 0; i < ActiveDataList.GetInstance().ActiveList.Count; i++)
        {
            activedata = ActiveDataList.GetInstance().ActiveList[i];

            // Claims the first unclaimed row, in list order, whose degree is at or below
            // Activesum.
            if (activedata.Activedegree < Activesum||activedata.Activedegree==Activesum)
            {
                if (activedata.Activegetreward == false)
                {
                    GameObject card = Resources.Load("Prefabs/Sign/兑换码奖励弹出框") as GameObject;

                    Transform card1 = Instantiate(card.transform) as Transform;
                    card1.parent = GameObject.Find("Canvas").transform;
                    card1.localPosition = new Vector3(0, 0, 0);
                    card1.localScale = new Vector3(1, 1, 1);


                    Settingtips settingcontrol1 = card1.GetComponent<Settingtips>();
                    settingcontrol1.ActiveTips(activedata);
                    activedata.Activegetreward = true;

                    // The flag is set first so the rebuilt card shows as completed. The list is
                    // cleared so its indexes point only at the new cards, while the old children
                    // vanish at frame end because Destroy is deferred.
                    RemoveOldactiveArrayList();
                    DestoryTransChild(rewardposition.transform);
                    InitializeActiveReward();
                    // rewardseveral now holds the slot of the last row the rebuild placed.
                    ActiveRewardAnimatior(rewardseveral, true);

                    return;
                }
                // Each eligible row already claimed disables the button. If an unclaimed row
                // follows, the rebuild runs before the return and may enable the button again.
                ActiveButon.interactable= false;
                
            }
        }
    }

    public void ActiveRewardAnimatior(int activedataNumber, bool activescale)
    {
        // In C# the remainder keeps the sign of the dividend, e.g. -3 % 5 is -3, which is why the
        // negative branches add 5 or 3.
        los = activedataNumber % 5; int Rewardnumber;
        if (!activescale)
        {
            if (activedataNumber < 0)
            {
                if (los == 0)
                {
                    Rewardnumber = los;
                }
                else
                {
                    Rewardnumber = 5+los;
                }
            }
            else
            {
                Rewardnumber = los;
            }
            Rewardnumber=3-activedataNumber;
        }
        else
        {
            if (activedataNumber < 0)
            {
                if (los == 0)
                {
                    Rewardnumber = 3;
                }
                else if (los == -4)
                {
                    Rewardnumber =4;
  
                }
                else 
                {
                    Rewardnumber=los+3;
                }
            }
            else
            {
                if (los == 0)
                {
                    Rewardnumber = 3;
                }
                else if (los == 1)
                {
                    Rewardnumber = 4;
                }
                else
                {
                    Rewardnumber = los - 2;
                }
            }

            
        }
        return;


    }
    public void ActiveTransformreward(int index,bool activerewardinstance)
    {

        // Picks which of the five cards to move and to which page offset, so cards wrap around as
        // the strip pages.
        los = index % 5; int Rewardnumber; int Rewardindex;
        if (!activerewardinstance)
        {
            // Without instancing, the card is index modulo 5 brought into 0 to 4, and its offset
            // is 3 - index. For example, index -2 gives card 3, offset 5 and x = 170 - 800 = -630.
            if (index < 0)
            {
                if (los == 0)
                {
                    Rewardnumber = los;
                }
                else
                {
                    Rewardnumber = 5 + los;
                }
            }
            else
            {
                Rewardnumber = los;
            }
            Rewardindex = 3 - index;
        }
        else
        {
            // With instancing, both branches yield (index + 3) modulo 5 in 0 to 4 and an offset of
            // -index. For example, index 2 gives card 0 at x = 490, and index -4 gives card 4.
            if (index < 0)
            {
                if (los == 0)
                {
                    Rewardnumber = 3;
                }
                else if (los == -4)
                {
                    Rewardnumber = 4;

                }
                else
                {
                    Rewardnumber = los + 3;
                }
            }
            else
            {
                if (los == 0)
                {
                    Rewardnumber = 3;
                }
                else if (los == 1)
                {
                    Rewardnumber = 4;
                }
                else
                {
                    Rewardnumber = los - 2;
                }
            }
            Rewardindex = -index;
        }
        // activeArrayList needs at least five cards; otherwise the lookup throws
        // ArgumentOutOfRangeException.
        var li = activeArrayList[Rewardnumber] as ActiveReward;

        li.transform.localPosition = new Vector3(170 -160*Rewardindex,16f,0f);
    }
}
