/*
 * Marker placed on the map for a guide element. Init parents it, resets its scale, tilts it by
 * rootRotation and gives it a random bob phase. Init then calls ShowWithData, which picks
 * background and icon sprites and positions by element type. The target image comes from Resources
 * or an asset bundle according to imageReadType. Update bobs moveObject up and down for the
 * object's lifetime.
 */
using UnityEngine;

///新功能开放界面
public class MapElementGuide : MonoBehaviour {
    public SpriteRenderer bgSprite;
    public SpriteRenderer iconSprite;
    public SpriteRenderer targetSprite;
    public Transform moveObject;
    /// <summary>
    /// Tilt applied to every element in Init.
    /// </summary>
    public static Vector3 rootRotation = new Vector3(20f, 0f, 0f);
    /// <summary>
    /// The per-type arrays are indexed 0 for character, 1 for item and VIP, and 2 for monster.
    /// </summary>
    public static Vector3[] rootPosition = { new Vector3(0f, 0.67f, 0f), new Vector3(0f, 0.67f, 0f), new Vector3(0f, 0.75f, 0f), new Vector3(0f, 0.67f, 0f) };
    public static Vector3[] targetPosition={new Vector3(0f,0.13f,0f),new Vector3(0f,0.06f,0f),new Vector3(0f,0.05f,0f),new Vector3(0f,0.13f,0f)};
    public static Vector3[] iconPosition = { new Vector3(0f, -0.27f,0f), new Vector3(0f, -0.27f, 0f), new Vector3(0f, -0.36f, 0f), new Vector3(0f, -0.27f, 0f) };
    /// <summary>
    /// 0.07 units per second, so a one-second sweep travels about 0.07.
    /// </summary>
    public static Vector3 moveSpeed = new Vector3(0f, 0.07f, 0f);
    public static float moveMaxTime = 1f;

    /// <summary>
    /// +1 moves up and -1 moves down.
    /// </summary>
    private int moveSide=1;
    /// <summary>
    /// Time along the current sweep, kept in step with the position change.
    /// </summary>
    private float moveTime;
    private GuideMapElementData data;
    
    public void Init(GuideMapElementData elementData,Transform ElementeParent) {
        this.data = elementData;
        this.transform.SetParent(ElementeParent);
        this.transform.localScale = Vector3.one;
        this.transform.localEulerAngles = rootRotation;
        // A random start in [0, 1) puts the element partway through its upward sweep, so markers
        // do not bob in unison. With 0.4, it climbs about 0.042, then swings between that peak and
        // about 0.07 below it.
        moveTime = Random.Range(0f, moveMaxTime);
        ShowWithData();
    }

    public void ShowWithData() {
        // Init always sets data first; a null leaves the prefab as is.
        if (data == null) {
            return;
        }
        // A type matching none of the four branches keeps the prefab's sprites and positions.
        if (data.type == GuideMapElementData.GuideMapElementType.GuideMapElementTypeCharacter) {
            bgSprite.sprite = GetSpriteWithAsset("guide_map_element_character_bg");
            iconSprite.sprite = GetSpriteWithAsset("guide_map_element_character_lock");
            targetSprite.transform.localPosition = targetPosition[0];
            iconSprite.transform.localPosition = iconPosition[0];
            this.transform.localPosition = rootPosition[0];
        } else if (data.type == GuideMapElementData.GuideMapElementType.GuideMapElementTypeItem) {
            bgSprite.sprite = GetSpriteWithAsset("guide_map_element_item_bg");
            iconSprite.sprite = GetSpriteWithAsset("guide_map_element_item_lock");
            targetSprite.transform.localPosition = targetPosition[1];
            iconSprite.transform.localPosition = iconPosition[1];
            this.transform.localPosition = rootPosition[1];
        } else if (data.type == GuideMapElementData.GuideMapElementType.GuideMapElementTypeMonster) {
            bgSprite.sprite = GetSpriteWithAsset("guide_map_element_monster_bg");
            iconSprite.sprite = GetSpriteWithAsset("guide_map_element_monster_lock");
            targetSprite.transform.localPosition = targetPosition[2];
            iconSprite.transform.localPosition = iconPosition[2];
            this.transform.localPosition = rootPosition[2];
        } else if (data.type == GuideMapElementData.GuideMapElementType.GuideMapElementTypeVIP) {
            // VIP reuses the item sprites and the item positions.
            bgSprite.sprite = GetSpriteWithAsset("guide_map_element_item_bg");
            iconSprite.sprite = GetSpriteWithAsset("guide_map_element_item_lock");
            targetSprite.transform.localPosition = targetPosition[1];
            iconSprite.transform.localPosition = iconPosition[1];
            this.transform.localPosition = rootPosition[1];
        }


        // Other read types leave the target sprite unchanged.
        if (data.imageReadType == GuideMapElementData.GuideMapElementImageReadType.GuideMapElementImageReadTypeResourceLoad) {
            targetSprite.sprite = Resources.Load<Sprite>(data.imageName);
        } else if (data.imageReadType == GuideMapElementData.GuideMapElementImageReadType.GuideMapElementImageReadTypeAssetLoad) {
            targetSprite.sprite = GetSpriteWithAsset(data.imageName);
        }

        // Added after the type position, so fixY is an offset from it.
        if (data.fixY != 0) {
            targetSprite.transform.localPosition += new Vector3(0, data.fixY,0);
        }

        var collider = bgSprite.gameObject.AddComponent<BoxCollider>() as BoxCollider;
        collider.size = new Vector3(collider.size.x, collider.size.y, collider.size.z);
    }

    //通过assetbundle加载图片
    public Sprite GetSpriteWithAsset(string imageName) {
        // Every name loads from the same "MapElementsGuide" bundle.
        return WelroTro.WelrotroSprite.LoadSprite(imageName, "MapElementsGuide");
    }
    // Update is called once per frame
    void Update() {
        // Position and moveTime change by the same dt and side, so time tracks the distance
        // travelled.
        moveObject.localPosition += moveSpeed * Time.deltaTime * moveSide;
        moveTime += Time.deltaTime * moveSide;
        // The direction flips only after the bound is passed, with no clamping. A long frame
        // overshoots by its extra time times 0.07.
        if (moveTime > moveMaxTime && moveSide == 1) {
            moveSide = -1;
        }
        if (moveTime < 0 && moveSide == -1) {
            moveSide = 1;
        }
    }
}
