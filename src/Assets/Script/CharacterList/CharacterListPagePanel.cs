/*
 * Builds one color page of the character list. init takes every character of the given color and
 * places a card for each in a two-column grid. Owned characters come first, then unowned ones, and
 * each card receives its data and the canvas transform. CharacterListPanel.makePagePanel calls
 * init once per color.
 */
using UnityEngine;
using WelroTro.Data.PlayerData;
using WelroTro.Data.CharacterData;
using WelroTro.Character.LevelUp;
using WelroTro.Character.GrowUp;
using WelroTro.Character.ListPanel;
using System.Collections.Generic;

public class CharacterListPagePanel : MonoBehaviour {
    [UnityEngine.HideInInspector]
    public BlockColorType.BLOCK_COLOR color;
    public GameObject characterSmallPanelGameObject;
    public Canvas sizeCan;
    public CharacterListPanel pet;
    /// <summary>
    /// Unowned characters are held here during the first loop so they are placed after every owned
    /// card.
    /// </summary>
    List<WelroTro.Data.CharacterData.CharacterBasicData> tempBasicList = new List<WelroTro.Data.CharacterData.CharacterBasicData>();


    public List<CharacterAllData> characterAllDataList;

    private CharactarListPanelSlidingPanel slidingPanel;
    public CharacterListCharacterPanel[] petGameObjects;
    public float Changescreen;
    private UnityEngine.Transform parentTransform;

    public static CharacterListPagePanel Instance = null;

	void Awake() {
        Instance = null;
	}
	void Start () {
	
	}

    /// <summary>
    /// 初始化方法，设定小精灵立绘
    /// </summary>
    /// <param name="color_">颜色</param>
    ///<param name="parentTransform_">父级panel</param>
    public void init(BlockColorType.BLOCK_COLOR color_,Transform parentTransform_)
    {
        this.color = color_;
        this.parentTransform = parentTransform_;
      
        RectTransform rectTransform = GetComponent<RectTransform>();
        List<CharacterBasicData> characterBasicDataList= CharacterBasicList.instance.getListByColor(color);
        // Counts the cards placed across both loops, so the second loop continues the same grid.
        int index = 0;

        for (int i = 0; i < characterBasicDataList.Count; i++)
        {
            CharacterBasicData mBasicData = characterBasicDataList[i];
            PlayerCharacterData characterData = PlayerInfo.instance.characterList.getOneByID(mBasicData.id);

            if (characterData == null)
            {
                tempBasicList.Add(mBasicData);
                continue;
            }


            GameObject tempGameObject = UnityEngine.Object.Instantiate(characterSmallPanelGameObject) as GameObject;
            tempGameObject.transform.SetParent(rectTransform);
            tempGameObject.transform.localScale = new Vector3(1, 1, 1);
            // The column is index%2 and the row is index/2. Index 3 gives
            // x=(-221+525)*ScreenWidthScale and y=378-703=-325. Only x follows the screen scale.
            float ViewPortWidth = (-221 + 525 * (index % 2)) *ScreenManager.ScreenWidthScale;
            float ViewPortHeight = (378 - 703 * (index / 2));
            tempGameObject.transform.localPosition = new Vector3(ViewPortWidth, ViewPortHeight, 0);
            CharacterListCharacterPanel s = tempGameObject.GetComponent<CharacterListCharacterPanel>();
            s.init(mBasicData,parentTransform);

            index++;
        }

        for (int i = 0; i < tempBasicList.Count; i++)
        {
            CharacterBasicData mBasicData = tempBasicList[i];
            GameObject tempGameObject = UnityEngine.Object.Instantiate(characterSmallPanelGameObject) as GameObject;
            CharacterListCharacterPanel s = tempGameObject.GetComponent<CharacterListCharacterPanel>();
            // Unowned cards run init before being parented, while owned cards are parented first.
            s.init(mBasicData,parentTransform);
            tempGameObject.transform.SetParent(rectTransform);
            tempGameObject.transform.localScale = new Vector3(1, 1, 1);
            float ViewPortWidth = (-221 + 525 * (index % 2)) *ScreenManager.ScreenWidthScale;
            float ViewPortHeight = (378 - 703 * (index / 2));
            tempGameObject.transform.localPosition = new Vector3(ViewPortWidth, ViewPortHeight, 0);
            index++;
        }

        
    }

	// Update is called once per frame
	void Update () {
	
	}


    void OnDestroy()
    {
        tempBasicList = null;

        Instance = null;
    }
}
