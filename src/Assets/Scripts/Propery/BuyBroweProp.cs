/*
 * Purchase prompt shown when a prop slot with no stock is tapped: UsePropPrefabs.buy instantiates
 * it and calls accept with the prop's data, the slot object and the block manager. Either button
 * destroys the prompt, and the confirm button first calls check on the slot so it shows one unit.
 * Every exit clears the static UsePropPrefabs.my list, which lets buy open another prompt later.
 */
using UnityEngine;
using System.Runtime;
using WelroTro.Data.PlayerData;
using UnityEngine.UI;
using WelroTro;
public class BuyBroweProp : MonoBehaviour
{
    public PropBattleData data;
    public Text text;
    public GameObject CloseBtn;
    public GameObject SureBtn;
    public GameObject Prop;
    public Image image;
    public Sprite sp1;
    public BlockManager manager;
    void Start()
    {
        WelrotroAssetBundleManager.LoadAssetBunld("PublicTexture");
        // Start runs after accept has already set manager, so board UI input is blocked while the
        // prompt is open.
        if (manager != null)
        {
            manager.PlayerEventEnable_UI = false;
        }
    }
    
    public void accept(PropBattleData da, GameObject a,BlockManager b)
    {
        data = da;
        Prop = a;
        manager = b;
        text.text = "道具不足是否购买？";
        this.image.sprite = WelrotroSprite.LoadSprite("Props_Icon_"+data.ItemData.Item_ID, "PublicTexture"); 
     }
    public void ButtonOnClick(GameObject obj)
    {
        if (CloseBtn.name.Equals(obj.name))
        {
            if (manager != null)
            {
                manager.PlayerEventEnable_UI = false;
            }
            UsePropPrefabs.my.Clear();
            Destroy(gameObject);
        }
        // The clicked object is matched to a button by name, so the two buttons need different
        // names.
        if (SureBtn.name.Equals(obj.name))
        {
            UsePropPrefabs PropScript = Prop.GetComponent<UsePropPrefabs>();
            PropScript.check(data);
            UsePropPrefabs.my.Clear();
            if (manager != null)
            {
                manager.PlayerEventEnable_UI = false;
            }
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Clearing here as well covers the prompt being destroyed by any other path.
    /// </summary>
    public void OnDestroy()
    {
        UsePropPrefabs.my.Clear();
    }
}
