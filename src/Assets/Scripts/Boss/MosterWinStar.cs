/*
 * Plays the end-of-level star animation on three skeletons for the star count read from
 * maplevelwin, then reports back to it. For 1 to 3 stars it picks matching animation names, plays
 * a sound and waits for a staranimfinish event on the second skeleton before setting isStarFinish.
 * For 0 stars it sets the flag at once. In every case, completion of the second skeleton calls
 * StarAniOver.
 */
using UnityEngine;
using LitJson;
using Spine;
using WelroTro;

public class MosterWinStar : MonoBehaviour {
    [HideInInspector]
    public int startnumber = 0;

    public SkeletonAnimation[] WinstarList;
    public MapLevelWin maplevelwin;

    [HideInInspector]
    public int level;
    private int starCount = 0;
    // Use this for initialization
    void Start()
    {
        startnumber = maplevelwin.levelStar;
        level = maplevelwin.levelID;
        PlayerAnimation();
    }
	
	// Update is called once per frame
    void Update()
    {
	    
    }

    /// <summary>
    /// WinstarList needs at least three entries. A count outside 0 to 3 sets no animation and
    /// leaves isStarFinish unset.
    /// </summary>
    private void PlayerAnimation()
    {
        if (startnumber == 1)
        {
            WinstarList[0].AnimationName = "1STAR";
            WinstarList[1].AnimationName = "1STAR1";
            WinstarList[2].AnimationName = "1STAR1";
            WinstarList[1].state.Event +=EventDelegate;
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Stars1");
        }
        if (startnumber == 2)
        {
            WinstarList[0].AnimationName = "2STAR";
            WinstarList[1].AnimationName = "2STAR1";
            WinstarList[2].AnimationName = "2STAR1";
            WinstarList[1].state.Event += EventDelegate;
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Stars2");
        }
        if (startnumber == 3)
        {
            WinstarList[0].AnimationName = "3STAR";
            WinstarList[1].AnimationName = "3STAR1";
            WinstarList[2].AnimationName = "3STAR1";
            WinstarList[1].state.Event +=EventDelegate;
  			WinstarList[1].state.Event +=EventDelegate1;
            WelrotroAudioSource.GetInstance().PlaySoundOnName("UI_OutMatch_Stars3");
        }
        if (startnumber == 0)
        {
            WinstarList[1].AnimationName = "animation";
            WinstarList[2].AnimationName = "animation";
            WinstarList[0].AnimationName = "animation";
            maplevelwin.isStarFinish = true;
        }
        
        WinstarList[1].state.Complete += CompleteDelegate;
    }
    public void EventDelegate(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // The event name is compared lower-cased, so any capitalization of staranimfinish matches.
        // Other events are ignored.
        if (e.String.ToLower().Equals("staranimfinish"))
        {
            maplevelwin.isStarFinish = true;
        }
    }

    public void EventDelegate1(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

    }

    public void CompleteDelegate(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        maplevelwin.StarAniOver();
    }

  
}
