/*
 * Drives one achievement row, filling its name, description, type medal and reward icon from an
 * AchievementBiao, with a progress bar shown for rows not yet claimed. The owning Achievement sets
 * the achievement field and calls one of the two fill methods. The row keeps the entry so
 * AchievementLingqu can show the reward popup, mark the entry claimed, clear every row under the
 * shared parent and ask Achievement to rebuild the list.
 */
using UnityEngine;
using UnityEngine.UI;



public class AchievementPrefabs : MonoBehaviour {

    public Image Icon;

    public Image jindutiao;

    public Image jindutiaoBG;

    public Text AchievementName;

    public Text AchievementString;

    public Text renwujindu;

    public Image jiangli;

    public Text jianglishumu;

    public Achievement achievement;

    public AchievementBiao achievementbiao;
    

    // Use this for initialization
    void Start () {
    }
	

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 未完成成就
    /// </summary>
    /// <param name="ach"></param>
    public void Achievement(AchievementBiao ach)
    {
        AchieveIcon(ach);

        achievementbiao = ach;

        // The bar slides from x = -141 (no progress) to 0 (target met), using float division. For
        // example, 3 of 10 gives -141 + 42.3 = -98.7.
        jindutiao.transform.localPosition = new Vector3(-141f + 141f * ach.achievementparametersum / ach.achievementparameter, 0,0);

        AchievementName.text = ach.achievementName;

        AchievementString.text = ach.achievementDescription;

        renwujindu.text = ach.achievementparametersum+" /"+ach.achievementparameter + "";
        // The reward id indexes SignPropBattleList, and the returned icon name is loaded from
        // Resources under Prefabs/Sign.
        SignPropbattle sign = SignPropBattleList.GetInstance().GetSilp(ach.achievementReward);  //根据表中的id获取兑换码表中的奖励的id
        jiangli.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + sign.PropIcon);          //根据id获取得到图片的名字，进行加载
        jianglishumu.text = "x" + ach.achievementParamenter;

    }

    /// <summary>
    /// 已完成成就
    /// </summary>
    /// <param name="ach"></param>
    public void Achievementyilingqu(AchievementBiao ach)
    {
        AchieveIcon(ach);

        achievementbiao = ach;

        AchievementName.text = ach.achievementName;

        AchievementString.text = ach.achievementDescription;

        SignPropbattle sign = SignPropBattleList.GetInstance().GetSilp(ach.achievementReward);  //根据表中的id获取兑换码表中的奖励的id
        jiangli.sprite = Resources.Load<Sprite>("Prefabs/Sign/" + sign.PropIcon);          //根据id获取得到图片的名字，进行加载
        jianglishumu.text = "x" + ach.achievementParamenter;

    }

    /// <summary>
    /// 成就类型图标
    /// </summary>
    /// <param name="ach"></param>
    public void AchieveIcon(AchievementBiao ach)
    {
        // Types 1, 2 and 3 map to gold, silver and bronze sprites; any other type leaves the
        // prefab's sprite as it is.
        if (ach.achievementtype == 1)
        {
            Icon.sprite = Resources.Load<Sprite>("Activenent/Gold prize");
        }
        if (ach.achievementtype == 2)
        {
            Icon.sprite = Resources.Load<Sprite>("Activenent/Silver");
        }
        if (ach.achievementtype == 3)
        {
            Icon.sprite = Resources.Load<Sprite>("Activenent/Bronze");
        }
    }

    /// <summary>
    /// 任务完成领取奖励的方法
    /// </summary>
    public void AchievementLingqu() 
    {
        GameObject card = Resources.Load("Prefabs/Sign/兑换码奖励弹出框") as GameObject;

        Transform card1 = Instantiate(card.transform) as Transform;
        // The popup is parented under whatever object is named Canvas when the click happens.
        card1.parent = GameObject.Find("Canvas").transform;
        card1.localPosition = new Vector3(0, 0, 0);
        card1.localScale = new Vector3(1, 1, 1);


        Settingtips settingcontrol1 = card1.GetComponent<Settingtips>();
        settingcontrol1.AchievementTips(achievementbiao);



        // This flag must be set before Instences runs so the rebuilt row for this entry uses the
        // claimed prefab and view.
        achievementbiao.lingqu = true;

        // Unity defers Destroy to the end of the frame, so this row finishes its method, and the
        // new rows Instences adds coexist with the old ones until those disappear.
        DestoryTransChild(transform.parent);

        achievement.Instences();
    }

    public void DestoryTransChild(Transform parentTrans)
    {
        foreach (Transform child in parentTrans)
        {
            Destroy(child.gameObject);
        }
    }


}
