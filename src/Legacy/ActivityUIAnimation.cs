/*
 * Provides an AnimationDoOver method that does nothing when called.
 */
using UnityEngine;

/// <summary>
/// 活动动画,高级活动显示
/// </summary>
public class ActivityUIAnimation : MonoBehaviour {
    public void AnimationDoOver() { 
        
    }
}
