/*
 * Toggles a pet-skill panel from either a button or the panel itself, blocking board input while
 * it is open. On close it restores the input flag captured when the panel was last opened, so the
 * two branches of IsShow share playerEvent. InitShowManager fills one colour's entry in the panel
 * with its position, level, name, attack sprite and attack number.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro;

public class PetManagerShow : MonoBehaviour {


    public Transform btnTrans;
    public BattleLogic battleLogic;
    public Transform managerTrans;
    bool playerEvent;
    public bool clickShow = true;
    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(btnTrans.gameObject).onClick = DrogButton;
        EventTriggerListener.Get(managerTrans.gameObject).onClick = DrogButton;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DrogButton(GameObject obj)
    {
        if (!clickShow)
        {
            return;
        }
        IsShow(!managerTrans.gameObject.activeSelf);
    }

    public void IsShow(bool isShow)
    {
        managerTrans.gameObject.SetActive(isShow);
        if (managerTrans.gameObject.activeSelf)
        {
            // The prior input flag is saved before input is disabled. Opens must alternate with
            // closes for the close to bring back the original value.
            playerEvent = battleLogic.blockManager.PlayerEventEnable_UI;
            battleLogic.blockManager.PlayerEventEnable_UI = false;
        }
        else
        {
            battleLogic.blockManager.PlayerEventEnable_UI = playerEvent;
        }
        battleLogic.battlePet.SetAllSkillShow(managerTrans.gameObject.activeSelf);
    }
    public void InitShowManager(int color, int level, string name, int attackNum, Vector3 posVec3)
    {
        string colorName = BlockColorType.colorToName((BlockColorType.BLOCK_COLOR)color);
        Transform trans = managerTrans.FindChild(colorName);
        trans.localPosition = posVec3;
        trans.gameObject.SetActive(true);
        Text levelText = trans.FindChild("LevelBG").FindChild("LevelNum").GetComponent<Text>();

        // Two-digit levels move the label to a fixed spot. For level 1 the shift below is relative
        // to the label's current position, so it adds up if this method runs again on the same
        // entry.
        if (level >= 10)
        {
            levelText.transform.localPosition= new Vector3(-4,2,0);
        }

        levelText.text = "" + level;

        if ( level == 1 )
        {
            Transform t = trans.FindChild( "LevelBG" ).FindChild( "LevelNum" );
            t.localPosition = new Vector3( t.localPosition.x - 1.7f, t.localPosition.y, t.localPosition.z );
        }
        Text nameText = trans.FindChild("NameBG").FindChild("Name").GetComponent<Text>();
        nameText.text = name;

        Image attackPart = trans.FindChild("AttackBG").GetComponent<Image>();
        Sprite colorSprite = WelrotroSprite.LoadSprite(colorName, "Blocks");
        attackPart.sprite = colorSprite;
        RectTransform attackPartRectTransform = attackPart.gameObject.transform.GetComponent<RectTransform>();
        // The attack sprite is forced to 130x130 whatever the size of the loaded sprite.
        attackPartRectTransform.sizeDelta = new Vector2(130, 130);
        Text attakNumText = attackPart.transform.FindChild("AttackNum").GetComponent<Text>();
        attakNumText.text = "" + attackNum;
    }
}
