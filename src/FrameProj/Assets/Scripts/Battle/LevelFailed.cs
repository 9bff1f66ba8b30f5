/*
 * Drives the level-failed panel. On Start it fills the localized labels with a random tip and
 * reads the battle's earned rewards from the parent BattleFail's BattleLogic. It hands those
 * rewards to MapLevelReward, which shows them and flies each one to the player info bar. While the
 * panel is open, Update spawns decorative drops on a timer and credits one key once the key fly-in
 * reports it has landed. Both exits, GoToMap and RestartEvent, first report the level result
 * through sendMessage, then call RewardOver so any reward not yet flown is still credited before
 * the scene changes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using WelroTro.Data.Customs;
using WelroTro.Data.PlayerData;
using WelroTro;
using WelroTro.HttpCommand.Data;
using WelroTro.HttpCommand;

public class LevelFailed : MonoBehaviour
{
    /// <summary>
    /// Taken from the parent's BattleFail in Start; Start's reward setup, sendMessage and
    /// RestartEvent read level and reward data through it, so they need Start to have run first.
    /// </summary>
    BattleLogic battleLogic;
    public GameObject drop;
    RectTransform rectTransform;

    public MapLevelReward mapLevelReward;

    public Text energy;
    public GameObject key;
    public Text levelName;
    public Text levelFail;
    public Text info1;
    public Text info2;
    public Text collect;
    public Text restartButton;
    public Text rewardKeyInfo;
    public Text keyNum;
    public FlyToAPositison keyReward;

    public GameObject keyShadow;

    public GameObject noEnnergyDialog;
    Timer timer = new Timer();

    void Awake()
    {
        // Battle music stops as soon as the panel is created, before Start builds the rest.
        WelrotroAudioSource.GetInstance().StopMusic();
    }

    void Start()
    {
        // The key reward is shown only when the player's highest level is strictly above the
        // configured BoxRewardStartMission; with a threshold of 10, a maxLevel of 10 hides it and
        // 11 shows it. int.Parse throws if the config value is not an integer.
        if (PlayerInfo.instance.playerData.maxLevel > int.Parse(WelrotroConfig.instance().getConfigValue("BoxRewardStartMission")))
        {
            // The coroutine sets isStart on the key fly-in after half a second; Update later
            // credits the key when that flight ends.
            StartCoroutine(StartFly());
			keyNum.text = "" + PlayerInfo.instance.playerData.playerKeyNum;
            keyReward.gameObject.SetActive(true);
            key.SetActive(true);
            keyShadow.SetActive(true);
            rewardKeyInfo.gameObject.SetActive(true);
        }
        else
        {
            keyReward.gameObject.SetActive(false);
            keyReward.gameObject.SetActive(false);
            key.SetActive(false);
            keyShadow.SetActive(false);
            rewardKeyInfo.gameObject.SetActive(false);
        }
        // Fifteen localized failure tips; one of them is picked at random below.
        List<string> txt = new List<string>();
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe1"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe2"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe3"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe4"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe5"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe6"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe7"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe8"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe9"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe10"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe11"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe12"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe13"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe14"));
        txt.Add(WelrotroLanguage.GetInstance().GetText("Level_Failed_Describe15"));

        // Random.Range with int bounds excludes the upper bound, so randomNum runs from 0 to 14
        // and is always a valid index.
        int randomNum = UnityEngine.Random.Range(0, txt.Count);
        levelFail.text = WelrotroLanguage.GetInstance().GetText("Level_Failed_title");
        info1.text = txt[randomNum];
        collect.text = WelrotroLanguage.GetInstance().GetText("Level_Collected");
        battleLogic = transform.parent.GetComponent<BattleFail>().battleLogic;
        rectTransform = GetComponent<RectTransform>();
        // Starts the drop-spawn timer that Update checks.
        timer.Start();

        // Shows the battle's key, diamond, virus and germ counts; StartCreatFlyReward then begins
        // the chain that flies diamonds, virus and germs to the info bar one after another.
        mapLevelReward.InitShowNumber(battleLogic.battleRewardKeys, battleLogic.battleRewardDiamonds, battleLogic.battleRewardVirus, battleLogic.battleRewardGerms);
        mapLevelReward.StartCreatFlyReward();

        energy.text = "" + battleLogic.currentLevelData.levelManager.levelCostEnergy;
        // The title reads as "<levelID>:<localized name>", with the name looked up by
        // "Level_title" followed by the id, for example "Level_title12".
        levelName.text = "" + battleLogic.currentLevelData.levelManager.levelID + ":" + WelrotroLanguage.GetInstance().GetText("Level_title" + battleLogic.currentLevelData.levelManager.levelID);
        restartButton.text = WelrotroLanguage.GetInstance().GetText("Level_pause_restart_btn");

    }
    void Update()
    {
        // Once the timer passes 1, a drop is spawned and the timer restarts, so drops keep
        // appearing at a steady rate while the panel is open.
        if (timer.GetCurTime() > 1)
        {
            CreatRandDrop();
            timer.Start();
        }

        // Checking activeSelf together with isFlyOver, then deactivating keyReward, makes the
        // one-key credit happen only once.
        if (keyReward.gameObject.activeSelf && keyReward.isFlyOver)
        {
            PlayerInfo.instance.playerData.addPlayerKeyNum(1);
            keyReward.gameObject.SetActive(false);
        }

        // Refreshed every frame so the counter shows the key just added.
        keyNum.text = "" + PlayerInfo.instance.playerData.playerKeyNum;
    }

    public void GoToMap()
    {
        // The result is sent and unflown rewards are credited before the battle scene is
        // destroyed.
        sendMessage();
        mapLevelReward.RewardOver();
        // Loads the map prefab from Resources and registers it with MainMap_Change before
        // DestoryBattleScene runs.
        GameObject obj = Instantiate(Resources.Load("BigMap/Bigmap/3DScene") as GameObject) as GameObject;
        MainMap_Change.changeInstance.Sences3D = obj;
        MainMap_Change.DestoryBattleScene();
    }

    public void GoToLuck()
    {
    }

    public void sendMessage()
    {
        // The level id comes from CustomsDataList's current level data, not from battleLogic.
        int level = CustomsDataList.GetInstance().levelData.levelManager.levelID;
        // Help levels also report the help result for the message code, with the value 1.
        if (CustomsDataList.GetInstance()._levelType == CustomsDataList.LEVEL_TYPE.HELP_LEVEL)
        {
            LinesGameHttp.GetInstance().HelpResult(null, PlayerInfo.instance.playerData.playerID, "" + CustomsDataList.GetInstance().messageData.messageHelp.messageCode, 1);
        }

        // Bundles the battle's earned rewards with the player's current totals; the same bundle
        // goes to the server and to the local action record.
        HttpLevelOverReward httpData = new HttpLevelOverReward();
        httpData.addDiamonds = battleLogic.battleRewardDiamonds;
        httpData.addGerms = battleLogic.battleRewardGerms;
        httpData.addKeyNum = battleLogic.battleRewardKeys;
        httpData.addVirus = battleLogic.battleRewardVirus;
        httpData.allLevelNum = PlayerInfo.instance.playerData.allLevelNum;
        httpData.maxLevel = PlayerInfo.instance.playerData.maxLevel;
        httpData.playerRemainEnergy = PlayerInfo.instance.playerData.playerRemainEnergy;

        LinesGameHttp.GetInstance().UpdatalevelOverData(null, PlayerInfo.instance.playerData.playerID, level, httpData);
        PlayerGameActionInfo.GetInstance().CreateLevelOverAction(PlayerInfo.instance.playerData.playerID, level, httpData);

    }

    void CreatRandDrop()
    {

        // Picks an x anywhere across the panel's width, centred on this object's local x: at x 0
        // with a width of 600, posX lies between -300 and 300.
        float posX = UnityEngine.Random.Range(transform.localPosition.x - rectTransform.rect.width / 2, transform.localPosition.x + rectTransform.rect.width / 2);

        // The drop template is cloned under its own parent at the template's y and z, then
        // activated.
        GameObject newDrop = (GameObject)GameObject.Instantiate(drop);
        newDrop.transform.parent = drop.transform.parent;
        newDrop.transform.position = drop.transform.position;
        newDrop.transform.localScale = new Vector3(1, 1, 1);
        newDrop.transform.localPosition = new Vector3(posX, drop.transform.localPosition.y, drop.transform.localPosition.z);
        newDrop.SetActive(true);
    }

    public void RestartEvent()
    {
        // Without enough energy, only the no-energy dialog opens, placed under the hierarchy root
        // at the origin with scale 1, and the level is not restarted; with 4 energy and a cost of
        // 5, the dialog shows.
        if (PlayerInfo.instance.playerData.playerRemainEnergy < battleLogic.currentLevelData.levelManager.levelCostEnergy)
        {
            GameObject uiEnergy = (GameObject)GameObject.Instantiate(noEnnergyDialog);
            RectTransform rect = uiEnergy.GetComponent<RectTransform>();
            rect.SetParent(transform.root);

            uiEnergy.transform.localScale = new Vector3(1, 1, 1);
            uiEnergy.transform.localPosition = new Vector3(0, 0, 0);
            return;
        }
        // Restart order: report the result, deduct the level's energy cost, credit pending
        // rewards, reload the same level's data, resume battle logic, then reload BattleScene.
        sendMessage();
        PlayerInfo.instance.playerData.addPlayerRemainEnergy(-battleLogic.currentLevelData.levelManager.levelCostEnergy, false, 1);
        mapLevelReward.RewardOver();
        CustomsDataList.GetInstance().ReadLevelData(battleLogic.currentLevelData.levelManager.levelID);
        battleLogic.ResumeGame();
		WelrotroLog.Debug("重新开始按钮");
        Application.LoadLevel("BattleScene");
    }

    IEnumerator StartFly()
    {
        yield return new WaitForSeconds(0.5f);
        keyReward.isStart = true;
    }
}
