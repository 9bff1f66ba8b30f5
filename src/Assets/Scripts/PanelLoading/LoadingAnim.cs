using UnityEngine;

/// <summary>
/// 扭扭
/// </summary>
public class LoadingAnim : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void SetLoadingAnim(bool isDown) {
        SkeletonAnimation[] loadSKArray = transform.GetComponentsInChildren<SkeletonAnimation>();
        for (int i = 0; i < loadSKArray.Length; i++) {
            if (!isDown) {
                continue;
            }
        }
    }

}
