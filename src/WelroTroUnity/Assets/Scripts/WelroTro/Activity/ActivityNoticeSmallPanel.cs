/*
 * Displays an image-only notice. Init applies the sprite, starts LoadSpriteAndShow and logs a
 * page-view event. The coroutine counts the image bundle, waits for it to load, applies the sprite
 * again and reveals the background. OnDestroy releases the same bundle name.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using WelroTro;

public class ActivityNoticeSmallPanel : MonoBehaviour {
    private Image bg;
    private Button btn;
    private Text btnText;

    public ActivityNotice data;
    private string _name;

    private void Awake() {
        // The first Image on this object or its children serves as the background, hidden until
        // the bundle is ready.
        this.bg = base.GetComponentInChildren<Image>();
        this.bg.gameObject.SetActive(false);
    }

    private void OnDestroy() {
        AssetResources.instance.RemoveUseAsseteName(_name);
    }

    public void Init(ActivityNotice data) {
        this.data = data;
        this.bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
        StartCoroutine(LoadSpriteAndShow());
        TalkDataManager.getInstance().TalkData(data.Activity_Name, TalkDataManager.ShowActivityPage, 1);
    }

    private IEnumerator LoadSpriteAndShow() {
        _name = "activity/" + data.Activity_ImageFileName;
        // Pairs with RemoveUseAsseteName in OnDestroy, which receives the same _name.
        AssetResources.instance.AddAssetName(_name);
        AssetResources.instance.LoadAssetBundleByName(_name);// 保险
        while (!AssetResources.instance.IsRequestDone(_name)) {
            yield return 0;
        }
        if (this.bg != null) {
            this.bg.sprite = WelrotroSprite.LoadSprite(data.Activity_ImageFileName, "ActivityBg");
            this.bg.gameObject.SetActive(true);
        }
    }
}
