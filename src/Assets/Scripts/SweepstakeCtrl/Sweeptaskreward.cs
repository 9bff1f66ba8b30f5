/*
 * Shows a reward entry. Spardes stores a prop id and starts a coroutine that requests the
 * ShareWeiBoImages bundle and waits for it. The coroutine then sets the background from that
 * bundle and the icon from the prop's icon file.
 */
using UnityEngine;
using System.Collections;
using WelroTro;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class Sweeptaskreward : MonoBehaviour {
    public Image bg;
    public Image icon;
    int s;
	public void Spardes(int i)
    {
        // Stored in a field because the coroutine reads it only after the bundle request
        // completes.
        s = i;
        StartCoroutine(LoadSprite());
    }

    private IEnumerator LoadSprite()
    {
        AssetResources.instance.AddAssetName("shareWeiBo/ShareWeiBoImages");
        AssetResources.instance.LoadAssetBundleByName("shareWeiBo/ShareWeiBoImages");
        // Polls once per frame with no time limit, so neither sprite is set until the request is
        // done.
        while (!AssetResources.instance.IsRequestDone("shareWeiBo/ShareWeiBoImages")) {
            yield return 0;
        }
        bg.sprite = WelrotroAssetBundleManager.GetContents<Sprite>("ShareWeiBoImages", "Showweibo");
        icon.sprite = WelrotroSprite.LoadSprite("Texture/PropIcon/" + PropDataList.GetInstance().GetPropdata(s).Item_IconFileName);
    }
}
