/*
 * Shows one activity banner whose button hands its ActivityShopData to ActivityCallback and then
 * destroys the panel.
 */
using UnityEngine;
using WelroTro.Data.Shop;
using UnityEngine.Events;
using WelroTro;
using UnityEngine.UI;

public class ActivityShopPanel : MonoBehaviour
{
    private Image bg;
    private Button btn;
    public ActivityShopData data;
    public delegate void ActivityShopPanelCallBack(ActivityShopData data);
    public ActivityShopPanelCallBack ActivityCallback;

    /// <summary>
    /// Caches the first Image and Button found in this object or its children. Init sets that
    /// image, so it must run after Awake.
    /// </summary>
    private void Awake()
    {
        bg = GetComponentInChildren<Image>();
        btn = GetComponentInChildren<Button>();
        btn.onClick.AddListener(BtnCallBack);
    }

    public void Init(ActivityShopData data)
    {
        this.data = data;
        bg.sprite = WelrotroSprite.LoadSprite(data.Item_ImageFileName,"Activity");
    }

    public void BtnCallBack()
    {
        if (ActivityCallback != null)
        {
            ActivityCallback(data);
        }
        Destroy(gameObject);
    }
}
