/*
 * Drives one pet slot on the battle team dialog. ShowWithData or ChangePrefab takes a character
 * definition and looks up the player's record for that id in PlayerInfo. The slot then shows the
 * localized name, a level capped at 20 and the icon, and a level of 0 is drawn as locked. AddPart
 * switches the fight button between its ready look and its already-fighting look. ButtonOnClick
 * routes clicks by object name: the fight button marks this character as fighting and has the
 * owning BattlePetDialog redraw its current page, and the details button opens a popup.
 */
using System;
using System.Collections;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
using UnityEngine;
using UnityEngine.UI;




/// <summary>
/// 此预设对应独立展示界面上的预设
/// </summary>
public class BattlePetPrefabs : MonoBehaviour
{

    /// <summary>
    /// 对数据进行展示
    /// </summary>
    public GameObject petdetailsBtn;
    public GameObject petBtn;
    public GameObject prefabupe;
    public Text petname;                        //名字
    public GameObject petTX;                    //对应界面上的头像按钮
    public Text petlevel;                       //等级
    public Image levelTu;
    public Image petTU;
    /// <summary>
    /// Definition shown by this slot, set by ShowWithData or ChangePrefab.
    /// </summary>
    public CharacterBasicData characterBasicData = null;
    /// <summary>
    /// Owning dialog, needed by the fight click to redraw the page. It is set by CreateOnePlanePet
    /// and by ChangePrefab.
    /// </summary>
    public BattlePetDialog dialog = null;
    /// <summary>
    /// Player's record for characterBasicData.id, or null when the lookup finds none.
    /// BattlePetDialog.ChangeIndexData reads it before refilling this slot.
    /// </summary>
    public PlayerCharacterData playerCharacterData = null;
    private BattleSlidingPlane sp;

    //数据
    public ArrayList lis = new ArrayList();     //第一个数组下标   第二个是关卡，第三个是结果（分数，关卡通过）

    //按钮
    public Color color1;
    public Color color2;
    public Color color3;
    public Color color4;
    public Color color5;

    /// <summary>
    /// Its sprite is swapped by AddPart between the play and uploaded button art.
    /// </summary>
    public Image ButtonImage;
    /// <summary>
    /// already and already2 recolour the Shadow and Outline on this Text's object, so both
    /// components must exist there or GetComponent yields null and the colour assignment throws.
    /// </summary>
    public Text Ready_Battle;
    private string ready;
    private string aready;
    private Color color;


    //获得气泡
    public GameObject FollowLight;
    public GameObject redLight;
    public GameObject greenLight;
    public GameObject yellowLight;
    public GameObject blueLight;
    public GameObject purplueLight;
    public GameObject Effect;           //获得动态效果
    public GameObject Role;
    //单个
    public GameObject Unimodal;
    public GameObject Bimodal;
    public GameObject Unlock;       //未解锁
    public Text UnlockText;         //未解锁文本
    public Sprite UnlockImage;      //未解锁图片
    public Text myText;             //红点
    public Image PetbtnImage;       //界面按钮图片
    void Awake()
    {
        // Caches both localized labels; already and already2 fetch them again on each call anyway.
        ready = WelrotroLanguage.GetInstance().GetText("Level_info_ready");
        aready = WelrotroLanguage.GetInstance().GetText("Level_info_already");
        // GameObject.Find only sees active objects; if "figure" is absent or inactive it returns
        // null and reading .gameObject throws.
        FollowLight = GameObject.Find("figure").gameObject;
        // Each light is a direct child of "figure" looked up by exact name, so the child names
        // used here (including "Propurle") must match the scene.
        redLight = FollowLight.transform.FindChild("Red").gameObject;
        greenLight = FollowLight.transform.FindChild("Green").gameObject;
        yellowLight = FollowLight.transform.FindChild("Yellow").gameObject;
        blueLight = FollowLight.transform.FindChild("Blue").gameObject;
        purplueLight = FollowLight.transform.FindChild("Propurle").gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool isNew()
    {
        return playerCharacterData.isNew;
    }

    /// <summary>
    /// Applies the ready look: the passed Text gets the ready label and a best-fit ceiling of 24.
    /// The shadow and outline colours go on Ready_Battle whichever Text is passed.
    /// </summary>
    public void already(Text text)
    {
        ready = WelrotroLanguage.GetInstance().GetText("Level_info_ready");
        text.text = ready;
        text.resizeTextMaxSize = 24;
        var Shad = Ready_Battle.gameObject.GetComponent<Shadow>();
        Shad.effectColor = new Color(193 / 255f, 103 / 255f, 45 / 255f);
        var output = Ready_Battle.gameObject.GetComponent<Outline>();
        output.effectColor = new Color(193 / 255f, 103 / 255f, 45 / 255f);
        text.color = new Color(249 / 255f, 235 / 255f, 65 / 255f);
    }


    /// <summary>
    /// Applies the already-fighting look, with a best-fit ceiling of 22 and its own text, shadow
    /// and outline colours. As in already, the effects are taken from Ready_Battle.
    /// </summary>
    public void already2(Text text)
    {
        aready = WelrotroLanguage.GetInstance().GetText("Level_info_already");
        text.text = aready;
        text.resizeTextMaxSize = 22;
        var Shad = Ready_Battle.gameObject.GetComponent<Shadow>();
        Shad.effectColor = new Color(126 / 255f, 14 / 255f, 27 / 255f);
        var output = Ready_Battle.gameObject.GetComponent<Outline>();
        output.effectColor = new Color(126 / 255f, 14 / 255f, 27 / 255f);
        text.color = new Color(1, 198 / 255f, 191 / 255f);
    }
    //气泡位置
    public void PetPosition(CharacterBasicData characterBasicData)
    {

        if (characterBasicData == null)
        {
            return;
        }
    }
    //按钮
    public void AddPart(PlayerCharacterData data)
    {
        // Three cases: fighting with level above 0 turns the particle effect on and uses the
        // uploaded look. Not fighting turns it off and uses the play look. Fighting at level 0
        // changes nothing, so the button keeps whatever it showed before.
        if (data.isFighting)
        {
            if (data.level > 0)
            {
                //按钮已使用
                //有等级显示特效，播发粒子
                Effect.SetActive(true);
                ButtonImage.sprite = WelrotroSprite.LoadSprite("UploadedBtn", "CheckpointUI");
                already2(Ready_Battle);
            }

        }
        else
        {
            Effect.SetActive(false);
            ButtonImage.sprite = WelrotroSprite.LoadSprite("PlayBtn", "CheckpointUI");
            already(Ready_Battle);
        }
    }

    /// <summary>
    /// Called per slot by BattlePetDialog when a page is filled. If no player record exists for the
    /// id, PetShowImage returns at once and the slot keeps its previous display.
    /// </summary>
    public void ShowWithData(CharacterBasicData data_)
    {
        characterBasicData = data_;
        playerCharacterData = PlayerInfo.instance.characterList.getOneByID(characterBasicData.id);
        ChangeShows();
    }

    //按钮，图片，名称
    public void ChangeShows()
    {
        //按钮
        //图片
        PetShowImage();
        //气泡位置
        PetPosition(characterBasicData);

    }
    //界面显示
    public void PetShowImage()
    {
        // num is the level to display. A missing player record ends the method before anything is
        // drawn.
        int num = 0;
        if (playerCharacterData != null)
        {
            num = playerCharacterData.level;
        }
        else
        {
            return;
        }
        // Displayed level is clamped, e.g. a record at level 27 shows "20"; 0 and values up to 20
        // pass through unchanged.
        if (playerCharacterData.level > 20)
        {
            num = 20;
        }
        string texetName = WelrotroLanguage.GetInstance().GetText(characterBasicData.name);
        petname.text = texetName + string.Empty;
        // Concatenating with "" turns the int into its decimal text.
        petlevel.text = num + "" + string.Empty;
        levelTu.sprite = null;
        //未解锁
        if (num == 0)
        {
            // Level 0 counts as locked. This.Unlock names the field because a local string called
            // Unlock is declared below. Both Unimodal and Bimodal are hidden, and the icon is
            // tinted black; Image.color multiplies the sprite, so only its silhouette remains.
            this.Unlock.SetActive(true);
            //图片
            Unimodal.SetActive(false);
            Bimodal.SetActive(false);
            string Unlock = WelrotroLanguage.GetInstance().GetText("Item_lock");
            UnlockText.text = Unlock;
            levelTu.sprite = UnlockImage;
            petTU.sprite = PackAgeKeyDataList.GetInstance().GetSprite(characterBasicData.iconName, null);
            petTU.color = new Color(0, 0, 0);
        }
        else
        {
            // Unlocked case: Bimodal is not touched here, so it keeps whatever state it had.
            Unimodal.SetActive(true);
            Unlock.SetActive(false);
            petTU.sprite = PackAgeKeyDataList.GetInstance().GetSprite(characterBasicData.iconName, null);
            petTU.color = new Color(1, 1, 1);
        }
        // Resizes the icon to the pixel size of the sprite just assigned.
        petTU.SetNativeSize();


        // Only reached with a non-null record, because of the early return above.
        AddPart(playerCharacterData);
    }

    /// <summary>
    /// Fills the slot like PetShowImage but also stores the dialog and hides Effect first. A
    /// missing player record does not stop it: the slot is drawn as locked at level 0, and only the
    /// button update is skipped.
    /// </summary>
    public void ChangePrefab(CharacterBasicData characterBasicData, int dex, BattlePetDialog dialog_)
    {

        if (characterBasicData == null)
        {
            return;
        }
        PetPosition(characterBasicData);
        dialog = dialog_;
        this.characterBasicData = characterBasicData;
        Effect.SetActive(false);
        playerCharacterData = PlayerInfo.instance.characterList.getOneByID(characterBasicData.id);
        int num = 0;
        if (playerCharacterData != null)
        {
            num = playerCharacterData.level;
        }
        if (num > 20)
        {
            num = 20;
        }
        this.characterBasicData = characterBasicData;
        string texetName = WelrotroLanguage.GetInstance().GetText(characterBasicData.name);
        petname.text = texetName + string.Empty;
        petlevel.text = num + "" + string.Empty;
        levelTu.sprite = null;
        //未解锁
        if (num == 0)
        {
            this.Unlock.SetActive(true);
            //图片
            Unimodal.SetActive(false);
            Bimodal.SetActive(false);
            string Unlock = WelrotroLanguage.GetInstance().GetText("Item_lock");
            UnlockText.text = Unlock;
            levelTu.sprite = UnlockImage;
            petTU.sprite = PackAgeKeyDataList.GetInstance().GetSprite(characterBasicData.iconName, null);
            petTU.color = new Color(0, 0, 0);
        }
        else
        {
            Unimodal.SetActive(true);
            Unlock.SetActive(false);
            petTU.sprite = PackAgeKeyDataList.GetInstance().GetSprite(characterBasicData.iconName, null);
            petTU.color = new Color(1, 1, 1);
        }
        petTU.SetNativeSize();
        // AddPart reads data.isFighting, so it is only called when a record was found.
        if (playerCharacterData != null)
        {
            AddPart(playerCharacterData);
        }
    }
    /// <summary>
    /// Returns the input for the five exact colour names, "Role" for "1", and an empty string
    /// otherwise. Equals is case-sensitive, and a null str throws.
    /// </summary>
    private string GetName(string str)
    {
        if (str.Equals("Purple"))
        {
            return "Purple";
        }
        if (str.Equals("Red"))
        {
            return "Red";
        }
        if (str.Equals("Yellow"))
        {
            return "Yellow";
        }
        if (str.Equals("Green"))
        {
            return "Green";
        }
        if (str.Equals("Blue"))
        {
            return "Blue";
        }
        if (str.Equals("1"))
        {
            return "Role";
        }
        return string.Empty;
    }

    /// <summary>
    /// The two checks are independent ifs, so if both buttons shared a name both actions would run
    /// for one click.
    /// </summary>
    public void ButtonOnClick(GameObject obj)
    {
        //点击出战
        if (petBtn.name.Equals(obj.name))
        {

            // A pet already fighting cannot be withdrawn here; the click is only logged.
            if (playerCharacterData.isFighting)
            {
                //出战状态下不允许下场
                WelrotroLog.Debug("已上场");
                return;
            }
            else
            {
                // After the data change, the dialog redraws its centre page (plane2 with group
                // Nowindex). This moves the coloured bubble to the newly fighting pet.
                PlayerInfo.instance.characterList.setIsFighting(characterBasicData.id);
                //刷新本dialog中数据
                dialog.ChangeIndexData(dialog.Nowindex, dialog.allDataList[dialog.Nowindex], dialog.plane2, dialog.plane2Pet);
            }
        }

        //点击信息
        if (petdetailsBtn.name.Equals(obj.name))
        {
            // The popup is created at this slot and moved under the fourth ancestor up, so the
            // slot must sit at least four levels deep or the parent chain hits null.
            GameObject tempOpen = Instantiate(prefabupe, transform.position, transform.rotation) as GameObject;
            tempOpen.transform.SetParent(gameObject.transform.parent.parent.parent.parent);
            // After reparenting, the popup's scale and local position are reset so it sits at its
            // new parent's origin. The prefab's root must carry an Image.
            tempOpen.GetComponent<Image>().rectTransform.localScale = new Vector3(1, 1, 1);
            tempOpen.transform.localPosition = new Vector3(0, 0, 0);

            int num = PlayerInfo.instance.characterList.getLevelByID(characterBasicData.id);
            // Hides the effect while details are open; destroy turns it back on.
            Effect.SetActive(false);
        }
    }

    /// <summary>
    /// Only turns the Effect object back on; no object is destroyed.
    /// </summary>
    public void destroy()
    {
        Effect.SetActive(true);
    }
}
