// Stand-in for Spine.Animation (one animation of a skeleton): its name, its length and the events on its timeline.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }

        // Seconds; an animation of length 0 ends on the first frame after it starts.
        public float Duration { get; set; }

        // The animation's events, in time order.
        public List<Event> Events { get; } = new List<Event>();
    }
}
