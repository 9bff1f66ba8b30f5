/*
 * Runs the out-of-moves panel. Start fills the localized labels and builds one row per remaining
 * level target, each showing the count still needed and the target's block sprite. The player
 * either buys five more moves, which closes the whole fail panel and re-enables input, or ends the
 * level. Ending hides this panel and shows nextUI half a second later.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.Customs;
using System.Collections.Generic;
using UnityEngine.UI;
using WelroTro;

public class OutOfMoves : MonoBehaviour {

    BattleLogic battleLogic;
    public GameObject targetData;
    public GameObject nextUI;
    public Text levelName;
    public Text title;
    public Text levelAddFive;
    public Text endLevel;
    void Start()
    {

        title.text = WelrotroLanguage.GetInstance().GetText("Level_lose_title");
        levelAddFive.text = WelrotroLanguage.GetInstance().GetText("Level_lose_movesbtn");
        endLevel.text = WelrotroLanguage.GetInstance().GetText("Level_lose_endlevelbtn");
        // battleLogic comes from the parent BattleFail; when it is null, only the labels are
        // filled.
        battleLogic = transform.parent.GetComponent<BattleFail>().battleLogic;
        if (battleLogic != null)
        {
            levelName.text = "" + battleLogic.currentLevelData.levelManager.levelID + ":" + WelrotroLanguage.GetInstance().GetText("Level_title" + battleLogic.currentLevelData.levelManager.levelID);
            IList<LevelTargetManager.TargetData> targets = battleLogic.targetManager.GetLessTarget();

            if (targetData != null)
            {
                // Cloning Count - 1 copies plus the template itself gives one row per target; with
                // three targets, two clones are added.
                for (int i = 0; i < targets.Count - 1; i++)
                {
                    GameObject newTarget = (GameObject)GameObject.Instantiate(targetData);
                    newTarget.transform.parent = targetData.transform.parent;
                    newTarget.transform.localScale = new Vector3(1, 1, 1);
                    newTarget.transform.position = new Vector3(0, 0, 0);
                }
            }

            int index = 0;
            // Every child of the template's parent is treated as a target row, so that parent must
            // hold only the template and its clones, or index runs past the list.
            foreach (Transform childTrans in targetData.transform.parent)
            {
                // Row layout: the row's first child holds the target Image, and that child's first
                // child holds the count Text.
                Text num = childTrans.GetChild(0).GetChild(0).GetComponent<Text>();
                num.text = "" + targets[index].lessNum;

                Image targetImage = childTrans.GetChild(0).GetComponent<Image>();
                string imageName = GetImageNameByType(targets[index].targetType);
                targetImage.sprite = WelrotroSprite.LoadSprite(imageName, "Blocks");
                targetImage.SetNativeSize();
                index++;
            }
        }
    }
    void Update()
    {

    }

    /// <summary>
    /// Maps a target type to a sprite name in the "Blocks" set; the colour types Purple through
    /// Yellow index BlockData.ImageNames by their enum value, and a type matching no branch yields
    /// an empty string.
    /// </summary>
    public string GetImageNameByType(LevelTarget.TargetType type)
    {
        string name = string.Empty;

        if (type == LevelTarget.TargetType.TargetDiamond)
        {
            name = "21";
        }
        if (type == LevelTarget.TargetType.TargetBomb)
        {
            name = "30";
        }
        if (type == LevelTarget.TargetType.TargetBox)
        {
            name = "22";
        }
        if (type == LevelTarget.TargetType.TargetMonster)
        {
            name = "怪物头像";
        }
        if (type >= LevelTarget.TargetType.TargetPurple && type <= LevelTarget.TargetType.TargetYellow)
        {
            name = BlockData.ImageNames[(int)type];
        }
        return name;
    }
    public void EndLevelEvent()
    {
        // The coroutine runs on the parent's MonoBehaviour because StartCoutine deactivates this
        // object, and Unity stops coroutines on a deactivated GameObject.
        MonoBehaviour behaviour = transform.parent.GetComponent<MonoBehaviour>();
        behaviour.StartCoroutine(StartCoutine());
    }

    IEnumerator StartCoutine()
    {
        gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        nextUI.SetActive(true);
    }

    public void Add5Steps()
    {
        // Adds five moves and re-enables block input, then destroys the parent so the whole fail
        // panel goes away.
        battleLogic.ChangeLeveMoves(5);
        battleLogic.blockManager.PlayerEventEnable = true;
        GameObject.Destroy(transform.parent.gameObject);
    }
}
