// Stand-in for Spine.SkeletonData (a skeleton's setup: size and animations): keeps what it is given; a blank one knows no animations.
using System.Collections.Generic;

namespace Spine
{
    public class SkeletonData
    {
        public float Width { get; set; }

        public float Height { get; set; }

        public List<Animation> Animations { get; } = new List<Animation>();

        // The animation of that name, or null.
        public Animation FindAnimation(string animationName)
        {
            foreach (Animation a in Animations)
            {
                if (a.Name == animationName)
                {
                    return a;
                }
            }
            return null;
        }
    }
}

// Some of the game's files name SkeletonData without "using Spine;": this global name is the same data.
public class SkeletonData : Spine.SkeletonData
{
}
