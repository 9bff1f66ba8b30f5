/*
 * Shows a boss reward of either the virus or the germ type. InitReward, called after rewardType
 * and rewardNum are set, hides the other icon, writes the count, sets the matching Animator flag
 * and loads the icon sprite. AnimatorOver then destroys the object.
 */
using UnityEngine;
using LitJson;
using WelroTro;
using UnityEngine.UI;

public class MosterReward : MonoBehaviour {

    public Image rewardVirusSpr;
    public Image rewardGermSpr;
    public Text rewardVirusNum;
    public Text rewardGermNum;

    public enum REWARD_TYPE
    {
        VIRUS,
        GERM
    }

    public REWARD_TYPE rewardType;
    public int rewardNum;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitReward()
    {
        if (rewardType == REWARD_TYPE.VIRUS)
        {
            rewardGermSpr.gameObject.SetActive(false);
            rewardVirusNum.text = "" + rewardNum;
            // Needs an Animator on this object that has a virus bool parameter.
            transform.GetComponent<Animator>().SetBool("virus", true);
            rewardVirusSpr.sprite = WelrotroSprite.LoadSprite("Viru_Top", "PublicTexture");
        }
        if (rewardType == REWARD_TYPE.GERM)
        {
            rewardVirusSpr.gameObject.SetActive(false);
            rewardGermNum.text = "" + rewardNum;
            transform.GetComponent<Animator>().SetBool("germ", true);
            rewardGermSpr.sprite = WelrotroSprite.LoadSprite("Germ_Top", "PublicTexture");
        }
    }

    public void AnimatorOver()
    {
        Destroy(transform.gameObject);
    }
}
