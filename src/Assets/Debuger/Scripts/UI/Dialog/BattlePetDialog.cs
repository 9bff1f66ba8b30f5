/*
 * Runs the pet team dialog, where pets are grouped by colour and shown one group per page. In
 * Awake it picks the wide or narrow layout from the canvas aspect ratio, then loads the five
 * colour groups into allDataList. ACCEPT creates three planes of four BattlePetPrefabs slots, then
 * Accept places them as the previous, current and next pages 640 units apart. Each plane is filled
 * through ChangeIndexData, which also moves that group's bubble over the pet marked as fighting.
 * The group order in allDataList and battlePetLights must stay the same.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelroTro;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
using UnityEngine;
using UnityEngine.UI;

public class BattlePetDialog : MonoBehaviour
{
    /// <summary>
    /// 初始位置数组
    /// </summary>
    public static Vector3[] Position = new Vector3[]
    {
        new Vector3(-158, 8, 0),
        new Vector3(158, 8, 0),
        new Vector3(-158, -392, 0),
        new Vector3(158, -392, 0),
        new Vector3(478, -960, 0),
    };

/// <summary>
/// Slot positions for the wide layout, selected by cancas.
/// </summary>
public static Vector3[] Position2 = new Vector3[]
    {
        new Vector3(-198, 8, 0),
        new Vector3(198, 8, 0),
        new Vector3(-198, -392, 0),
        new Vector3(198, -392, 0),
        new Vector3(169, -267, 0),
    };
    public Transform plane1;

    public Transform plane2;
    public Transform plane3;
    public Transform plane4;

    public Transform plane5;
    public GameObject prefab;

    public int index;
    public int nowLevel = 0;
    private CharacterBasicData characterBasicData = null;
    private PlayerCharacterData characterData = null;
    private BattlePetPrefabs prefabs = null;
    public GameObject KuanP;
    public GameObject ZhaiP;
    public GameObject Pl_kP;
    public GameObject Pl_zP;

    public Text biaoti;

    //5颗气泡
    public GameObject redLight;             //红色
    public GameObject greenLight;           //绿色
    public GameObject yellowLight;          //黄色
    public GameObject blueLight;            //蓝色
    public GameObject purplueLight;         //紫色

    /// <summary>
    /// One bubble per colour group, indexed like allDataList: 0 purple, 1 green, 2 red, 3 blue, 4
    /// yellow.
    /// </summary>
    public GameObject[] battlePetLights;       //存放上场的5颗气泡
    public BattlePetPrefabs[] plane1Pet;
    public BattlePetPrefabs[] plane2Pet;
    public BattlePetPrefabs[] plane3Pet;
    public Transform Friger;
    public Transform HuaDong;
    public Canvas can;
    public Vector3[] nowPosition;
    private PlayerCharacterData pPetData;
    public bool TheFirstPosition;
    void Awake()
    {
        string biao = WelrotroLanguage.GetInstance().GetText("Level_info_team2");
        biaoti.text = biao;
        // The array is rebuilt in Awake, so any Inspector contents are replaced, and the slot
        // order follows detection.
        battlePetLights = new GameObject[5];

        //5颗气泡初始化赋值
        battlePetLights[0] = purplueLight;
        battlePetLights[2] = redLight;
        battlePetLights[1] = greenLight;
        battlePetLights[3] = blueLight;
        battlePetLights[4] = yellowLight;

        // Must run before InitPets, because CreateOnePlanePet reads nowPosition.
        cancas();

        // Fills allDataList here so Accept can index it.
        detection();

    }

    void Start()
    {
        Friger.position = HuaDong.position;
    }

    public void cancas()
    {
        // The layout is chosen by which reference ratio the canvas is closer to: 0.75 (wide) or
        // 1080/1920 = 0.5625 (narrow). For example, 1536x2048 gives 0.75 and picks wide, and
        // 1080x2340 gives about 0.46 and picks narrow.
        float standardH = 0.75f;
        float standardV = 1080 / 1920f;
        float scale = can.pixelRect.xMax / can.pixelRect.yMax;

        if (Mathf.Abs(scale - standardH) < Mathf.Abs(scale - standardV))
        {
            //宽屏
            KuanP.SetActive(true);
            ZhaiP.SetActive(false);
            Pl_zP.SetActive(false);
            Pl_kP.SetActive(true);
            nowPosition = Position2;
        }
        else
        {
            KuanP.SetActive(false);
            Pl_kP.SetActive(false);
            ZhaiP.SetActive(true);
            Pl_zP.SetActive(true);
            nowPosition = Position;
        }
    }

    public void InitPets()
    {
        //3个面板，每个面板装4个按钮
        plane1Pet = new BattlePetPrefabs[4];
        plane2Pet = new BattlePetPrefabs[4];
        plane3Pet = new BattlePetPrefabs[4];
        CreateOnePlanePet(plane1Pet, plane1);
        CreateOnePlanePet(plane2Pet, plane2);
        CreateOnePlanePet(plane3Pet, plane3);
    }

    //创建一个面板上的Pet
    public void CreateOnePlanePet(BattlePetPrefabs[] petList, Transform perParent)
    {
        // Slot i takes nowPosition[i], so nowPosition needs at least as many entries as the plane
        // has slots.
        for (int i = 0; i < petList.Length; i++)
        {
            BattlePetPrefabs pet = CreateOnePet(perParent);
            petList[i] = pet;
            pet.dialog = this;
            pet.transform.localPosition = nowPosition[i];
        }
    }

    //创建一个按钮
    public BattlePetPrefabs CreateOnePet(Transform perParent)
    {

        GameObject tempPet = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
        BattlePetPrefabs tempSpill = tempPet.GetComponent<BattlePetPrefabs>();
        // Setting Transform.parent keeps the world position, so the caller sets localPosition
        // afterwards. The scale is reset to 1 here.
        tempSpill.transform.parent = perParent;
        tempSpill.transform.localScale = new Vector3(1, 1, 1);
        return tempSpill;
    }

    //数据面板

    public void SetPetData(BattlePetPrefabs[] petList, ArrayList dataList, int planeIndex)
    {
        // The first dataList.Count slots are shown and filled, and the rest are hidden; entries
        // must be CharacterBasicData or the cast throws.
        for (int i = 0; i < petList.Length; i++)
        {
            if (i < dataList.Count)
            {
                petList[i].gameObject.SetActive(true);
                petList[i].ShowWithData((CharacterBasicData)dataList[i]);
            }
            else
            {
                petList[i].gameObject.SetActive(false);
            }
        }
    }

    //通过数据的描述进行状态切换，更新数据
    public void ChangeIndexData(int index, List<CharacterBasicData> dataList, Transform plane, BattlePetPrefabs[] petList)
    {
        // The group's bubble is hidden first and shown again only if a filled slot is fighting. If
        // several are, the last one in slot order wins.
        GameObject lightss = battlePetLights[index];

        lightss.gameObject.SetActive(false);
        for (int i = 0; i < petList.Length; i++)
        {
            if (i < dataList.Count)
            {
                // A slot whose record from an earlier fill is null is skipped and keeps its
                // current content.
                if (petList[i].playerCharacterData == null)
                {
                    continue;
                }
                petList[i].gameObject.SetActive(true);
                petList[i].ShowWithData(dataList[i]);
                if (petList[i].playerCharacterData.isFighting)
                {
                    lightss.gameObject.SetActive(true);
                    // Bubble position is the sum of the local positions of Role, the slot and the
                    // plane, plus half the Role's height. For example, Role (0,50), slot (-158,8),
                    // plane (640,0) and height 100 give (482,108).
                    lightss.transform.localPosition = petList[i].Role.transform.localPosition + petList[i].transform.localPosition + petList[i].transform.parent.transform.localPosition + new Vector3(0, ((RectTransform)petList[i].Role.transform).rect.size.y * 0.5f, 0);

                }
            }
            else
            {
                petList[i].gameObject.SetActive(false);
            }
        }
    }

    public void ACCEPT(int indexNow)
    {


        // The slot arrays must exist before Accept, since ChangeIndexData reads plane1Pet to
        // plane3Pet.
        InitPets();
        Accept(indexNow);
    }

    public int Nowindex
    {
        set { nowIndex_ = value; }
        get { return nowIndex_; }
    }

    [HideInInspector]
    private int nowIndex_ = -1;
    /// <summary>
    /// Shared by all dialogs because they are static; detection clears them on every Awake.
    /// </summary>
    public static ArrayList red = new ArrayList();
    public static ArrayList purple = new ArrayList();
    public static ArrayList green = new ArrayList();
    public static ArrayList yellow = new ArrayList();
    public static ArrayList blue = new ArrayList();
    /// <summary>
    /// 传进来的index为真实啊宠物数组中的下标
    /// </summary>
    /// <param name="index"></param>
    public void Accept(int index)
    {
        // A repeat of the current index and any index outside 0..4 are ignored.
        if (Nowindex == index)
        {
            return;
        }
        if (index < 0 || index > 4)
        {
            return;
        }
        Nowindex = index;

        // Pages sit 640 units apart by group. For example, Nowindex 2 puts the planes at x 640,
        // 1280 and 1920.
        plane1.transform.localPosition = new Vector3((Nowindex - 1) * 640, 0, 0);
        plane2.transform.localPosition = new Vector3(Nowindex * 640, 0, 0);
        plane3.transform.localPosition = new Vector3((Nowindex + 1) * 640, 0, 0);

        ChangeIndexData(Nowindex, allDataList[Nowindex], plane2, plane2Pet);
        // At the last group there is no next page, and at the first there is no previous one; the
        // hidden plane keeps its old content.
        if (Nowindex == 4)
        {
            plane3.gameObject.SetActive(false);
        }
        else
        {
            plane3.gameObject.SetActive(true);
            ChangeIndexData(Nowindex + 1, allDataList[Nowindex + 1], plane3, plane3Pet);
        }

        if (Nowindex == 0)
        {
            plane1.gameObject.SetActive(false);
        }
        else
        {
            plane1.gameObject.SetActive(true);
            ChangeIndexData(Nowindex - 1, allDataList[Nowindex - 1], plane1, plane1Pet);
        }
    }

    //二维数组，存储着所有的Pet数据(根据颜色判断)
    public List<List<CharacterBasicData>> allDataList;

    /// <summary>
    /// Group order here (purple, green, red, blue, yellow) must match battlePetLights, since both
    /// are indexed by the same page number.
    /// </summary>
    public void detection()
    {
        red.Clear();
        purple.Clear();
        green.Clear();
        yellow.Clear();
        blue.Clear();        //紫绿红蓝黄
        allDataList = new List<List<CharacterBasicData>>();
        List<CharacterBasicData> purpleCharacterBasicData = CharacterBasicList.instance.getListByColor(BlockColorType.BLOCK_COLOR.PURPLE);
        List<CharacterBasicData> greenCharacterBasicData = CharacterBasicList.instance.getListByColor(BlockColorType.BLOCK_COLOR.GREEN);
        List<CharacterBasicData> redCharacterBasicData = CharacterBasicList.instance.getListByColor(BlockColorType.BLOCK_COLOR.RED);
        List<CharacterBasicData> yellowCharacterBasicData = CharacterBasicList.instance.getListByColor(BlockColorType.BLOCK_COLOR.YELLOW);
        List<CharacterBasicData> blueCharacterBasicData = CharacterBasicList.instance.getListByColor(BlockColorType.BLOCK_COLOR.BLUE);
        allDataList.Add(purpleCharacterBasicData);
        allDataList.Add(greenCharacterBasicData);
        allDataList.Add(redCharacterBasicData);
        allDataList.Add(blueCharacterBasicData);
        allDataList.Add(yellowCharacterBasicData);
    }
}
