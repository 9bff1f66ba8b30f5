/*
 * Turns taps or clicks on 3D map objects tagged Customs into level starts. Each frame, unless a
 * checkpoint dialog is flagged, ClickButton raycasts while the pointer is held, remembers the
 * first Customs object hit with its name parsed as a level number, and cancels if the ray leaves
 * it. On release, levels 1 and 2 load the battle scene asset bundle; any other number opens the
 * new checkpoint dialog for that level.
 */
using UnityEngine;
using System.Collections;
using WelroTro.Data.Customs;
using WelroTro.Data.Level;

public class Test3dMap_main : MonoBehaviour
{

    [HideInInspector]
    public BigMap_M_N[] Big_Map;
    public GameObject[] map;
    /// <summary>
    /// Static, so it stays set across instances and scene loads until something clears it; Start
    /// resets it to false.
    /// </summary>
    public static bool hasNewCheckpointDialog = false;
    GameObject CheckpointDialogPrefabs;
	public LevelManagerData levelManager;

    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {

		hasNewCheckpointDialog = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!hasNewCheckpointDialog)
        {
            ClickButton();
        }
    }

    /// <summary>
    /// Press-tracking state: the object first pressed and its parsed number, whether the press
    /// still counts as a click, and whether a press is in progress.
    /// </summary>
    GameObject buttonDown;
    int hitGameObject;
    int buttonNumber;
    bool isButtouOnClick;
    bool touchIn;

    void ClickButton()
    {
        if (Input.GetMouseButton(0) || Input.touchCount > 0)
        {
            if (Camera.main == null)
            {
                return;
            }
            Ray ray;
            // With exactly one touch the ray uses that touch's position plus its last delta;
            // otherwise, including two or more touches, it uses Input.mousePosition.
            if (Input.touchCount == 1)
            {
                Vector2 pos = Input.GetTouch(0).position + Input.GetTouch(0).deltaPosition;
                Vector3 posThree = new Vector3(pos.x, pos.y, 0);
                ray = Camera.main.ScreenPointToRay(posThree);
            }
            else
            {
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            }
            touchIn = true;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider.gameObject.tag.Equals("Customs"))
                {
                    if (buttonDown == null)
                    {
                        buttonDown = hit.collider.gameObject;
                        // int.Parse throws on a name that is not a whole number, so Customs
                        // objects must be named by their level number.
                        buttonNumber = int.Parse(hit.collider.gameObject.name);
                        if (buttonDown != null)
                        {
                            isButtouOnClick = true;
                        }
                    }
                    else if (hit.collider.gameObject != buttonDown)
                    {
                        // Once cancelled, the click stays cancelled for the rest of the press,
                        // because buttonDown is only cleared on release.
                        isButtouOnClick = false;
                    }
                }
                else
                {
                    isButtouOnClick = false;
                }
            }
            else
            {
                isButtouOnClick = false;
            }

        }
        // Release is seen on the first frame with no mouse button and no touches after a press;
        // touchIn makes it fire once.
        if (!Input.GetMouseButton(0) && touchIn && Input.touchCount == 0)
        {
            touchIn = false;
            if(isButtouOnClick)
            {
                if(buttonNumber == 1)
                {
                    CustomsDataList.GetInstance().ReadLevelData(1);
                    StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));
                }
                else if(buttonNumber == 2)
                {
                    CustomsDataList.GetInstance().ReadLevelData(2);
					StartCoroutine(LoadResutBattleScenceAsset("common/BattleScene", "BattleScene"));
                }
                else{
                    CustomsDataList.GetInstance().ReadLevelData(buttonNumber);
					LevelData levelData = CustomsDataList.GetInstance().levelData;
					levelManager = levelData.levelManager;

                    // Setting the flag stops ClickButton from running until it is cleared again.
                    hasNewCheckpointDialog = true;
                    CheckpointDialogPrefabs = Resources.Load("GameDialog/NewCheckpointDialogPrefabs") as GameObject;
                    GameObject obj = Instantiate(CheckpointDialogPrefabs) as GameObject;
                    obj.transform.parent = GameObject.Find("Canvas").transform;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = new Vector3(1f, 1f, 1f);
					obj.GetComponent<NewCheckpointDialog>().Checkpoint(levelData, CustomsDataList.LEVEL_TYPE.LEVEL);
                    isButtouOnClick = false;
                }
            }
            buttonDown = null;
        }
    }
    IEnumerator LoadResutBattleScenceAsset(string assetName, string prefabName)
    {
        AssetResources.instance.AddAssetName(assetName);
        AssetResources.instance.LoadAssetBundleByName(assetName);
        while (!AssetResources.instance.IsRequestDone(assetName))
        {
            yield return 0;
        }
        GameObject copy = AssetResources.instance.GetContentsByMainAssete<GameObject>(assetName, prefabName);
        GameObject CopyLevel = Instantiate(copy) as GameObject;
        MainMap_Change.ClosUIWindow(CopyLevel);
        isButtouOnClick = false;
    }
    int now;
    int mapID;
    [HideInInspector]
    public BigMap_M_N map0;
    [HideInInspector]
    public BigMap_M_N map1;
    void BeginGame()
    {
        // Shows the map at mapID and hides the next one, so Big_Map needs at least mapID + 2
        // entries.
        now = mapID;
        map0 = Big_Map[mapID]; map0.gameObject.SetActive(true); map0.transform.parent = transform;
        map1 = Big_Map[mapID + 1]; map1.gameObject.SetActive(false); map1.transform.parent = transform;
    }
}
