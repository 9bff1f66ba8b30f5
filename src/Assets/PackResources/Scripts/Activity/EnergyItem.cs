/*
 * One row of the energy-claim activity. Init copies an EnergyItemData into the row's texts and
 * shows the one state object matching its type. The type 1, 2 and 4 click handlers only show a tip
 * string. ClickType3 asks the PHP service to grant the energy. On success, GetReward adds the
 * energy to the player, switches the row to type 1 and tells the owning ActivityAddEnergy to
 * update the red tag.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class EnergyItem : MonoBehaviour {
    public GameObject type1;
    public GameObject type2;
    public GameObject type3;
    public GameObject type4;
    public Text time;
    public Text energy;
    public Text energy1;
    public Image choose;
    /// <summary>
    /// 未达成时文本
    /// </summary>
    public Text describle1;
    /// <summary>
    /// 达成是文本
    /// </summary>
    public Text describle2;
    /// <summary>
    /// 领取后文本
    /// </summary>
    public Text describle3;
    /// <summary>
    /// 周末文本
    /// </summary>
    public Text describle4;

    private EnergyItemData itemdata;
    private int activityId;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void Init(EnergyItemData data,int activityId)
    {
        itemdata = data;
        // describles must hold at least four entries, since indices 0 to 3 are read.
        time.text = data.starttime+"-"+data.endtime;
        energy.text = data.energy.ToString();
        energy1.text = data.energy.ToString();
        SetItemType(data.type);
        describle1.text = data.describles[0];
        describle2.text = data.describles[1];
        describle3.text = data.describles[2];
        describle4.text = data.describles[3];
        this.activityId = activityId;
    }

    public void SetItemType(int type)
    {
        // All four state objects are hidden first, so a type outside 1 to 4 leaves none visible.
        type1.gameObject.SetActive(false);
        type2.gameObject.SetActive(false);
        type3.gameObject.SetActive(false);
        type4.gameObject.SetActive(false);
        if (type==1)
        {
            type1.gameObject.SetActive(true);  
        }
        else if (type==2)
        {
            type2.gameObject.SetActive(true);   
        }
        else if (type==3)
        {
            type3.gameObject.SetActive(true);   
        }
        else if (type ==4)
        {
            type4.gameObject.SetActive(true);
        }
    }

    public void ClickType1()
    {
        // tips is read at index 0, 1 and 3 by the three tip handlers. Index 2 is not read here.
        SystemPopUpBox.GetInstance().ShowPromptInfoBg(itemdata.tips[0], "PlayerInfoUICanvas");
    }

    public void ClickType2()
    {
        SystemPopUpBox.GetInstance().ShowPromptInfoBg(itemdata.tips[1], "PlayerInfoUICanvas");
    }

    /// <summary>
    /// 领取体力
    /// </summary>
    public void ClickType3()
    {
        NetLoading.GetInstance().ShowLoading();
        // Sends the row's id together with the activity id. The row changes only in GetReward.
        LinesGameHttpByPhp.GetInstance().ReceiveEnergyRewardByPHP(GetReward, itemdata.id, activityId);
    }

    /// <summary>
    /// 领取体力成功
    /// </summary>
    /// <param name="issuc"></param>
    public void GetReward(bool issuc)
    {
        NetLoading.GetInstance().EndLoading();
        if (issuc)
        {
            SystemPopUpBox.GetInstance().ShowPromptInfoBg("体力+" + itemdata.energy, "PlayerInfoUICanvas");
            // energy is stored as a string. int.Parse throws on text that is not a whole number,
            // and the prompt has already been shown by then.
            int tmp_math = int.Parse(itemdata.energy);
            PlayerInfo.instance.playerData.addPlayerRemainEnergy(tmp_math, true);

            // Type 1 is set locally, without re-reading the server list.
            itemdata.type = 1;
            SetItemType(itemdata.type);
            // Walks exactly three parents up to reach the owning ActivityAddEnergy, then forwards
            // state 2 to its red-tag subscriber.
            ActivityAddEnergy activitytElem = transform.parent.parent.parent.GetComponent<ActivityAddEnergy>();
            activitytElem.SetRedTag(2);
        }
       
    }

    public void ClickType4()
    {
        SystemPopUpBox.GetInstance().ShowPromptInfoBg(itemdata.tips[3], "PlayerInfoUICanvas");
    }
    
}
