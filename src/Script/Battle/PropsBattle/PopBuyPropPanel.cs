/*
 * Popup shown when a battle prop runs short: Init stores the prop and shows its icon under a fixed
 * prompt, and both Close and Sure turn UI input back on through the block manager, then destroy
 * the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class PopBuyPropPanel : MonoBehaviour
{
    private PropData data;
    public Text text;
    public Button CloseBtn;
    public Button SureBtn;
    public GameObject Prop;
    public Image image;
    public Sprite sp1;
    public BlockManager blockManager;

    void Start()
    {
       
    }

    public void Init(PropData data)
    {
        this.data = data;
        text.text = "道具不足是否购买？";
        image.sprite = WelroTro.WelrotroSprite.LoadSprite("Texture/PropIcon/" + data.Item_IconFileName);
    }

    public void Close()
    {
        BlockManager.GetBlockManager().PlayerEventEnable_UI = true;
        Destroy(gameObject);
    }

    public void Sure()
    {
        Close();
    }

    public void OnDestroy()
    {
    }
}
