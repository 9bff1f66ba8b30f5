/*
 * Marks one grid cell. It is visible only while its reference count is non-zero, and it sets its
 * scale to 1.3 in Start.
 */
using UnityEngine;

public class GridBombTip : MonoBehaviour {

     public bool isColorTip;
     public BlockData.BlockCategory colorCategory;
    public int x;
    public int y;
    private int count;
    public int referenceCount
    {
        get
        {
            return count;
        }
        set
        {
            // Any non-zero value, including a negative one, keeps the marker active.
            count = value;
            if (count == 0){
                this.gameObject.SetActive(false);
            }
            else{
                this.gameObject.SetActive(true);
            }

        }
    }
    public SpecialBlockBombGrid specialBombGrid;
    public float RotaSpeed = 1f;
    // Use this for initialization
    void Start () {
        this.gameObject.transform.localScale = new Vector3 (1.3f, 1.3f, 1.3f);
    }
    
    // Update is called once per frame
    void Update () {
    
    }
}
