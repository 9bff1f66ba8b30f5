// Stand-in for Spine.Unity.SkeletonAnimation (the skeleton animation component): plays AnimationName on its state on the component's own frames.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        // The skeleton's art is not here: one blank asset stands for every skeleton's, so its data (blank until
        // given animations) is shared by all of them.
        static SkeletonDataAsset blankAsset;

        public SkeletonDataAsset skeletonDataAsset = BlankAsset();

        public bool loop;

        public float timeScale = 1f;

        string animationName;
        AnimationState animationState;

        // The component the state was made for; a copy made by Instantiate makes its own.
        int stateOwner;

        // The frame the animation was set on; it starts to play on the next one.
        int startFrame;

        public AnimationState state
        {
            get
            {
                if (animationState == null || stateOwner != GetInstanceID())
                {
                    NewState();
                }
                return animationState;
            }
        }

        // Setting another name starts that animation from its beginning; the name playing already goes on.
        public string AnimationName
        {
            get { return animationName; }
            set
            {
                AnimationState s = state;
                if (value == animationName)
                {
                    return;
                }
                animationName = value;
                Play(s);
            }
        }

        // A fresh state (its handlers are gone) that plays the current animation from its beginning.
        public void Reset()
        {
            NewState();
        }

        // Moves the animation on by that many seconds (times timeScale).
        public void Update(float deltaTime)
        {
            state.Advance(deltaTime * timeScale, loop);
        }

        void LateUpdate()
        {
            AnimationState s = state;
            if (Time.frameCount > startFrame)
            {
                s.Advance(Time.deltaTime * timeScale, loop);
            }
        }

        public static SkeletonDataAsset BlankAsset()
        {
            if (blankAsset == null)
            {
                blankAsset = (SkeletonDataAsset)Resources.Placeholder(typeof(SkeletonDataAsset), "SkeletonDataAsset");
            }
            return blankAsset;
        }

        void NewState()
        {
            animationState = new AnimationState();
            stateOwner = GetInstanceID();
            Play(animationState);
        }

        void Play(AnimationState s)
        {
            Animation data = null;
            if (!string.IsNullOrEmpty(animationName) && skeletonDataAsset != null)
            {
                data = skeletonDataAsset.GetSkeletonData(false).FindAnimation(animationName);
            }
            s.SetAnimation(animationName, data);
            startFrame = Time.frameCount;
        }
    }
}

// Most of the game's files name SkeletonAnimation without a namespace: this global name is the same component.
public class SkeletonAnimation : Spine.Unity.SkeletonAnimation
{
}
