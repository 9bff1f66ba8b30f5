using UnityEngine;

/// <summary>
/// 滚动和固定界面中cell的界面，用于index变化时的回调
/// </summary>
public class ScrollCell : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    private int lastIndex = 0;
    /// <summary>
    /// Override point called with the new cell index; the base version only logs it.
    /// </summary>
    public virtual void IndexChange(int indexCell_)
    {
        WelrotroLog.Debug("indexCell_ :" + indexCell_);
    }
}
