/*
 * Shows the rewards earned in a level and credits them to the player. Awake uses the current level
 * id and config thresholds to decide how many reward slots to show. InitShowNumber stores the
 * counts, and StartCreatFlyReward flies one pending reward at a time from its slot to the matching
 * icon in the player info bar. Each arrival callback credits that amount, zeroes it and starts the
 * next flight. RewardOver credits whatever has not been credited yet, for when the panel closes
 * before the chain ends.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using System;
using UnityEngine.UI;
using WelroTro.Data.Customs;
using WelroTro;

public class MapLevelReward : MonoBehaviour
{

    public Transform keyTrans;
    public Transform virusTrans;
    public Transform gremsTrans;
    public Transform diamondTrans;
    public Transform playerInfoTrans;
    /// <summary>
    /// Defaults to ONE, so a level below every threshold shows only the diamond slot.
    /// </summary>
    private REWARD_NUMBER rewardNum;

    private int keyNum;
    private int diamondNum;
    private int viruNum;
    private int gremNum;

    /// <summary>
    /// Each flag marks a category as already credited, so neither the fly chain nor RewardOver adds
    /// it again. addKey is read only in RewardOver and nothing in this class sets it, so keyNum is
    /// credited there on every call.
    /// </summary>
    private bool addKey;
    private bool addDiamond;
    private bool addVirus;
    private bool addGrems;


    public Transform flyRewardTrans;
    private enum REWARD_NUMBER
    {

        ONE = 0,
        TWO = 1,
        THREE = 2,
        FOUR = 3
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Awake()
    {

        InitAlignNumber();
    }

    public void InitShowNumber(int key, int diamond, int viru, int grem)
    {
        // Passes the stored playerInfoTrans as the bar the rewards fly to.
        InitShowNumber(key, diamond, viru, grem, playerInfoTrans);
    }
    public void InitShowNumber(int key, int diamond, int viru, int grem, Transform playerInfo)
    {
        keyTrans.FindChild("RewardNum").GetComponent<Text>().text = "" + key;
        diamondTrans.FindChild("RewardNum").GetComponent<Text>().text = "" + diamond;
        virusTrans.FindChild("RewardNum").GetComponent<Text>().text = "" + viru;
        gremsTrans.FindChild("RewardNum").GetComponent<Text>().text = "" + grem;



        keyNum = key;
        diamondNum = diamond;
        gremNum = grem;
        viruNum = viru;

        // Zero or negative amounts are marked as credited up front, so they never fly and
        // RewardOver skips them.
        if (diamondNum <= 0)
        {
            addDiamond = true;
        }
        if (gremNum <= 0)
        {
            addGrems = true;
        }
        if (viruNum <= 0)
        {
            addVirus = true;
        }
        // Assigned last; the one-argument overload passes the current value back, leaving it
        // unchanged.
        playerInfoTrans = playerInfo;
    }

    void InitAlignNumber()
    {

        // Reads the current level id, so CustomsDataList's level data must be loaded before Awake.
        int levelid = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        int keylevelNum =int.Parse( WelrotroConfig.instance().getConfigValue("UnlockMissionSuccessKey"));
        int germlevelNum = int.Parse(WelrotroConfig.instance().getConfigValue("UnlockMissionSuccessGerm"));
        int viruslevelNum = int.Parse(WelrotroConfig.instance().getConfigValue("UnlockMissionSuccessVirus"));

        // Later checks override earlier ones: with thresholds of 5 for key, 8 for germ and 20 for
        // virus, level 10 gets THREE and level 25 gets FOUR.
        if (levelid >= keylevelNum)
        {
            rewardNum = REWARD_NUMBER.TWO;
        }
        if (levelid >= germlevelNum)
        {
            rewardNum = REWARD_NUMBER.THREE;
        }
        if (levelid >= viruslevelNum)
        {
            rewardNum = REWARD_NUMBER.FOUR;
        }
        
        AlignReward(); 
    }

    void AlignReward()
    {
        // AlignReward only activates slots. ONE centres the lone diamond slot at x 0 and THREE
        // centres the germ slot at x 0, while TWO and FOUR keep the prefab positions.
        if (rewardNum == REWARD_NUMBER.ONE)
        {
            diamondTrans.gameObject.SetActive(true);

            diamondTrans.localPosition = new Vector3(0, diamondTrans.localPosition.y, diamondTrans.localPosition.z);
        }

        if (rewardNum == REWARD_NUMBER.TWO)
        {
            keyTrans.gameObject.SetActive(true);
            diamondTrans.gameObject.SetActive(true);

        }


        if (rewardNum == REWARD_NUMBER.THREE)
        {
            keyTrans.gameObject.SetActive(true);
            diamondTrans.gameObject.SetActive(true);
            gremsTrans.gameObject.SetActive(true);
            gremsTrans.localPosition = new Vector3(0, gremsTrans.localPosition.y, gremsTrans.localPosition.z);
        }

        if (rewardNum == REWARD_NUMBER.FOUR)
        {
            keyTrans.gameObject.SetActive(true);
            diamondTrans.gameObject.SetActive(true);
            gremsTrans.gameObject.SetActive(true);
            virusTrans.gameObject.SetActive(true);

        }
    }

    public void StartCreatFlyReward()
    {

        Transform startTrans = null;
        Vector3 endVector = new Vector3(0, 0, 0);

        // Picks the first pending category in the order diamond, virus, germs; keys never fly.
        // With diamond 0, virus 3 and germs 2, virus flies first and germs follow after its
        // callback.
        if (startTrans == null && !addDiamond &&diamondNum>0)
        {
            startTrans = diamondTrans;
            endVector = playerInfoTrans.FindChild("Diamond").FindChild("DiamondBGImage").FindChild("DiamondImage").position;
        }
        if (startTrans == null && !addVirus &&viruNum>0)
        {
            startTrans = virusTrans;
            endVector = playerInfoTrans.FindChild("Virus").FindChild("VirusImage").position;
        }
        if (startTrans == null && !addGrems &&gremNum>0)
        {
            startTrans = gremsTrans;
            endVector = playerInfoTrans.FindChild("Germs").FindChild("GermsImage").position;
        }

        // When nothing is pending, no icon is made and the chain ends.
        if (startTrans != null)
        {
            Transform flyTrans = Instantiate(flyRewardTrans) as Transform;
            flyTrans.parent = startTrans.parent;
            // The copy starts on the slot's RewardImage and shows that sprite, heading for the
            // endVector icon in the info bar over 0.8 seconds.
            flyTrans.position = startTrans.FindChild("RewardImage").position;
            flyTrans.localScale = new Vector3(1,1,1);
            MapLevelFlyReward flyReward = flyTrans.GetComponent<MapLevelFlyReward>();
            Image flySprite = startTrans.FindChild("RewardImage").GetComponent<Image>();
            flyReward.InitFlyImage(flySprite.sprite);
            flyReward.targetPos = endVector;
            flyReward.speed = 0.8f;
            // The callback is chosen by the slot object's name, so slot names must contain
            // Diamond, Grems or Virus.
            if (startTrans.name.Contains("Diamond"))
            {
                flyReward.delMove = new MoveAni.MoveDelegate(DiamondOver);
            }
            if (startTrans.name.Contains("Grems"))
            {
                flyReward.delMove = new MoveAni.MoveDelegate(GremsOver);
            }
            if (startTrans.name.Contains("Virus"))
            {
                flyReward.delMove = new MoveAni.MoveDelegate(VirusOver);
            }
        }
    }

    public void DiamondOver()
    {
        // The flag is set and the amount zeroed before the next StartCreatFlyReward call, so this
        // category is not picked again; VirusOver and GremsOver follow the same steps.
        addDiamond = true;
        PlayerInfo.instance.playerData.addPlayerDiamonds(diamondNum);
        diamondNum = 0;
        StartCreatFlyReward();
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Gold");
    }
    public void VirusOver()
    {
        addVirus = true;
        PlayerInfo.instance.playerData.addPlayerVirus(viruNum);
        viruNum = 0;
        StartCreatFlyReward();
        WelrotroAudioSource.GetInstance().PlaySoundOnName("Mix_Gain&Box_Reward_Virus");
    }

    public void GremsOver()
    {
        addGrems = true;
        PlayerInfo.instance.playerData.addPlayerGerms(gremNum);
        gremNum = 0;
        StartCreatFlyReward();
         WelrotroAudioSource.GetInstance().PlaySoundOnName("Mix_Gain&Box_Reward_Germ");
    }

    public void RewardOver()
    {
        // Each category still flagged as not credited is added here at its stored amount.
        if (!addDiamond)
        {
            PlayerInfo.instance.playerData.addPlayerDiamonds(diamondNum);
        }
        if (!addKey)
        {
            PlayerInfo.instance.playerData.addPlayerKeyNum(keyNum);
        }
        if (!addGrems)
        {
            PlayerInfo.instance.playerData.addPlayerGerms(gremNum);
        }
        if (!addVirus)
        {
            PlayerInfo.instance.playerData.addPlayerVirus(viruNum);
        }
    }

}
