/*
 * Plays a one-time clear animation on this object's Spine skeleton, with a dimming image and a win
 * sound. When the animation completes it hides both and invokes the caller's callback.
 */
using UnityEngine;
using WelroTro;
using UnityEngine.UI;
using Spine;

public class BattleClearEffect : MonoBehaviour {

    public Image menghei;
    System.Action complteFunction;
    private int showCount;
	
    public void ShowClearEffect(System.Action _action)
    {
        // showCount is only ever incremented, so every call after the first returns without
        // playing or storing the new callback.
        if (showCount != 0)
        {
            return;
        }
        complteFunction = _action;
        gameObject.SetActive(true);
        SkeletonAnimation targetSpine = GetComponent<SkeletonAnimation>();
        menghei.gameObject.SetActive(true);
        targetSpine.AnimationName = "animation";
        targetSpine.state.Complete += CompleteDelegate;
        showCount++;
        //播放过关胜利金币入账音效
        WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_Balance_Win");
        

    }
    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        menghei.gameObject.SetActive(false);
        gameObject.SetActive(false);
        if (complteFunction != null)
        {
            complteFunction();
        }
    }
}
