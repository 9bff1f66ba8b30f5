/*
 * Shows a prop icon. Addinstance loads the sprite named by the prop's icon file from Resources and
 * adjusts scale and position for some Item_ID values. It then sizes the image to its sprite.
 * destorythis removes the object.
 */
using UnityEngine;
using UnityEngine.UI;
using WelroTro.Data.PlayerData;

public class State : MonoBehaviour {
    public Image bg;
    public Image UI;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void destorythis()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public void Addinstance(PropData data)
    {
        // Resources.Load returns null when no sprite exists at that path, which leaves the image
        // without a sprite.
        this.UI.sprite = Resources.Load<Sprite>("Texture/PropIcon/" + data.Item_IconFileName);
        // Each block tests a different id, so at most one applies. Ids 17, 16, 13 and 3 get scale
        // 0.8 and a shifted position, id 2 gets only the scale, and ids 6, 11 and 1 get only a
        // position. Any other id keeps the transform it already had.
        if (data.Item_ID == 17) {
            this.UI.gameObject.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
            this.UI.gameObject.transform.localPosition = new Vector3(2,0,0);
        }
        if (data.Item_ID == 2) {
            this.UI.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }
        if (data.Item_ID == 16) {
            this.UI.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            this.UI.gameObject.transform.localPosition = new Vector3(2, 0, 0);
        }
        if (data.Item_ID == 13)
        {
            // Id 13 replaces the sprite loaded above with a fixed icon.
            this.UI.sprite = Resources.Load<Sprite>("Texture/PropIcon/Props_Icon_Stamina5");
            this.UI.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            this.UI.gameObject.transform.localPosition = new Vector3(2, -2, 0);
        }
        if (data.Item_ID == 3) {
            this.UI.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            this.UI.gameObject.transform.localPosition = new Vector3(5, 0, 0);
        }
        if (data.Item_ID == 6) {
            this.UI.gameObject.transform.localPosition = new Vector3(0, 2, 0);
        }
        if (data.Item_ID == 11) {
            this.UI.gameObject.transform.localPosition = new Vector3(1, 0, 0);
        }
        if (data.Item_ID == 1)
        {
            this.UI.gameObject.transform.localPosition = new Vector3(1, 0, 0);
        }
        // Runs after any sprite swap, so it sizes to the final sprite. It sets the rect's size,
        // not localScale, so the 0.8 scaling still applies.
        this.UI.SetNativeSize();
    }
}
