/*
 * Plays the Spine logo intro "logo in" when ActionOnce is called. When an animation completes on
 * the skeleton, it switches to the looping "logo stop" and enables the button and the text object.
 */
using UnityEngine;

public class LogoContorl : MonoBehaviour
{
    private SkeletonAnimation logoAni;

    public UnityEngine.UI.Button buttons;

    public GameObject text1;

    void Start()
    {
        logoAni = GetComponent<SkeletonAnimation>();
        logoAni.state.Complete += ActionOnceCallBack;
    }

    private void InitLogoAni()
    {
        // Fetches and subscribes lazily in case ActionOnce is called before Start has run.
        if (logoAni == null)
        {
            logoAni = GetComponent<SkeletonAnimation>();
            logoAni.state.Complete += ActionOnceCallBack;
        }
    }

    public void ActionLoop()
    {
        logoAni.loop = true;
        logoAni.AnimationName = "logo stop";
        buttons.enabled = true;
        text1.gameObject.SetActive(true);
    }

    public void ActionOnce()
    {
        InitLogoAni();
        logoAni.AnimationName = "logo in";
    }

    public void ActionOnceCallBack(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        ActionLoop();
    }
}
