using UnityEngine;

/// <summary>
/// 活动文字滚动，类似跑马灯
/// </summary>
public class ActivityTextMove : MonoBehaviour {

    #region Unity游戏周期
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    #endregion
}
