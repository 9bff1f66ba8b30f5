/*
 * Opens the character list screen. Awake registers the static instance, shows loading, hides the
 * "DaDiTu 1" object, starts LoadRole and pushes an escape handler. LoadRole builds five color
 * pages 0.05 s apart, activates GameList, counts new characters per color and ends loading.
 * ClickCloseButton destroys parentGameObject. OnDestroy restores the map, pops the escape handler,
 * clears guide step 16 and releases the panel's asset name.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Character.LevelUp;
using WelroTro.Character.GrowUp;
using WelroTro.Character.ListPanel;
using WelroTro.Data.CharacterData;
using WelroTro.Data.PlayerData;
using System.Collections.Generic;
using WelroTro;

public class CharacterListPanel : MonoBehaviour {

    public RectTransform canvasRectTransform;
    public RectTransform growUpCanvasTransform;
    public Canvas growUpCanvas;
    public Canvas canvas;

    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject _playerinfoui;
    public CharacterLevelUpBoard levelUpBoardPrefabs;
    public CharacterGrowUpBoard growUpBoardPrefabs;
    public  GameObject parentGameObject;
    public RectTransform slidingPanelRectTransform;
    public GameObject pagePanelPerfab;

    /// <summary>
    /// 大地图 获取
    /// </summary>
    GameObject acitveFalse;
    
    public GameObject[] GameList;

    #region single
    /// <summary>
    /// Set in Awake and cleared in OnDestroy. Cards read it for the CharacterDetailInfo prefab.
    /// </summary>
    public static CharacterListPanel instance ;

    void Awake() {
        instance = this;
        NetLoading.GetInstance().ShowLoading();
        // The object is hidden while the list is open and shown again in ClickCloseButton and
        // OnDestroy.
        acitveFalse = GameObject.Find("DaDiTu 1");
        if (acitveFalse != null)
            acitveFalse.SetActive(false);
        StartCoroutine(LoadRole());
        // OnDestroy pops a new delegate for the same method.
        KeyManager.GetInstance().PushEscapeDelegate(new KeyManager.AndroidEscapeAction(ClickCloseButton));
    }

    void Start()
    {
        // GameList needs at least six entries, because entry 5 is the target for main guide step
        // 16.
        GuideViewManager.SetGuideObject(GuideSelectObject.GuideSelectObjectType.UIObject, GameList[5], GuideDataManager.GuideType.MainGuide, 16);    
    }

    IEnumerator LoadRole()
    {
        // The creation order differs from the slot order. Slots left to right are PURPLE 0, GREEN
        // 1, RED 2, BLUE 3 and YELLOW 4.
        yield return new WaitForSeconds(0.05f);
        makePagePanel(BlockColorType.BLOCK_COLOR.RED, 2);
        yield return new WaitForSeconds(0.05f);
        makePagePanel(BlockColorType.BLOCK_COLOR.GREEN, 1);
        yield return new WaitForSeconds(0.05f);
        makePagePanel(BlockColorType.BLOCK_COLOR.BLUE, 3);
        yield return new WaitForSeconds(0.05f);
        makePagePanel(BlockColorType.BLOCK_COLOR.PURPLE, 0);
        yield return new WaitForSeconds(0.05f);
        makePagePanel(BlockColorType.BLOCK_COLOR.YELLOW, 4);
        yield return null;
        for (int i = 0; i < GameList.Length; i++)
        {
            GameList[i].SetActive(true);
        }
        // Runs after every page exists so it reaches all cards.
        SetNew();
        NetLoading.GetInstance().EndLoading();
        MainMap_Change.changeInstance.SetMapHide();
    }

    public void SetNew()
    {
        // Counts new characters per color into five buckets indexed by the color value, so color
        // values must lie in 0..4. For example, two new characters of one color give that color's
        // button a count of 2. Every card then refreshes its badges.
        List<PlayerCharacterData> plist = PlayerInfo.instance.characterList.GetShowNewCharacter();
        int[] num = new int[5];
        for (int i = 0; i < plist.Count; i++)
        {
            CharacterBasicData basic = CharacterBasicList.instance.getOneById(plist[i].id);
            num[(int)basic.color] += 1;
        }
        CharacterButtonNew[] news = this.transform.GetComponentsInChildren<CharacterButtonNew>();
        for (int i = 0; i < news.Length; i++)
        {
            news[i].Init(num[(int)news[i].color]);
        }


        CharacterListCharacterPanel[] tr = this.transform.GetComponentsInChildren<CharacterListCharacterPanel>();
        for (int i = 0; i < tr.Length; i++) {
            tr[i].SetNew();
        }
    }

    #endregion

    #region private metod
    void makePagePanel(BlockColorType.BLOCK_COLOR color, int pageNum)
    {
        GameObject tempSlidingPanelGameObject = UnityEngine.Object.Instantiate(pagePanelPerfab) as UnityEngine.GameObject;
        tempSlidingPanelGameObject.transform.SetParent(slidingPanelRectTransform);
        RectTransform pageRectTransform = tempSlidingPanelGameObject.GetComponent<UnityEngine.RectTransform>();
        tempSlidingPanelGameObject.transform.localScale = new Vector3(1, 1, 1);
        // The page x is ScreenWidth * pageNum, so slot 2 with width 720 sits at 1440.
        tempSlidingPanelGameObject.transform.localPosition = new UnityEngine.Vector3(ScreenManager.ScreenWidth * pageNum, -27, 0);
        CharacterListPagePanel thePagePanel = tempSlidingPanelGameObject.GetComponent<CharacterListPagePanel>();
        thePagePanel.init(color,canvas.transform);
    }
    #endregion
	// Update is called once per frame
	void Update () {
	
	}


    #region  get by color
    /// <summary>
    /// Wraps each owned character of the color in a CharacterAllData and returns an empty list when
    /// there are none.
    /// </summary>
    public List<CharacterAllData> getCharacterAllDataListByColor(BlockColorType.BLOCK_COLOR color)
    {
        List<PlayerCharacterData> characterDataList=  PlayerInfo.instance.characterList.getAllByColor(color);
        List<CharacterAllData> characterAllDataList = new List<CharacterAllData>();
        for (int i = 0; i < characterDataList.Count; i++)
        {
            PlayerCharacterData data = characterDataList[i];
            CharacterAllData characterAllData = new CharacterAllData(data);
            characterAllDataList.Add(characterAllData);
        }
        return characterAllDataList;
    }
    #endregion

    #region metod
    public void showCharacterGrowUpBoard(CharacterAllData characterAllData, CharacterLevelUpBoard levelupBoard)
    {
        
        // setSize runs while the board sits under growUpCanvasTransform, and the board then moves
        // under this panel's parent.
        CharacterGrowUpBoard characterGrowUpBoard = UnityEngine.Object.Instantiate(growUpBoardPrefabs)as CharacterGrowUpBoard;
        characterGrowUpBoard.resetShowWithData(characterAllData);
        characterGrowUpBoard.slidingPlan = this;
        characterGrowUpBoard.transform.parent = growUpCanvasTransform;
        characterGrowUpBoard.setSize(canvasRectTransform);
        characterGrowUpBoard.transform.parent = transform.parent;
        characterGrowUpBoard.characterLevelUpBoard = levelupBoard;
    }
    #endregion

    public GameObject CharacterDetailInfo;
    public GameObject CharacterLevelUpShow;
    public GameObject CharacterShop;
    public GameObject CharacterStarUpShow;
    public GameObject CharacterStone;
    

    /// <summary>
    /// Restores the map object and UIinfo straight away, and OnDestroy repeats that restore.
    /// </summary>
    public void ClickCloseButton()
    {
        TalkingDataGA.OnEvent("角色-返回地图按钮",null);
        Destroy(parentGameObject);
        if (acitveFalse != null)
            acitveFalse.SetActive(true);
        MainMap_Change.changeInstance.UIinfo.SetActive(true);
    }

    /// <summary>
    /// Also resets bigmapminyesorno and shows the map.
    /// </summary>
    void OnDestroy()
    {
        KeyManager.GetInstance().PopEscapeDelegate(new KeyManager.AndroidEscapeAction(ClickCloseButton));
        instance = null;
        MainMap_Change.changeInstance.bigmapminyesorno =false;
        if (acitveFalse != null)
            acitveFalse.SetActive(true);
        MainMap_Change.changeInstance.UIinfo.SetActive(true);
        MainMap_Change.changeInstance.SetMapShow();
        GuideViewManager.RemoveGuideObject(GuideDataManager.GuideType.MainGuide, 16);
        AssetResources.instance.RemoveUseAsseteName("common/CharacterListPanel");
    }
}
