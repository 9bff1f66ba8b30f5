// Stand-in for Spine.AnimationState (Spine's animation player): plays one animation on track 0 and raises its events and Complete.
using System.Collections.Generic;

namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

        // Raised when a non-looping animation reaches its end.
        public event CompleteDelegate Complete;

        // Raised for each event on the animation's timeline as the play time passes it.
        public event EventDelegate Event;

        string current = "";
        Animation animation;
        float time;
        bool finished;
        int loopCount;

        // Counts SetAnimation calls, so that a handler that starts another animation stops the old one's events.
        int generation;

        // Starts an animation from its beginning; data is null when the skeleton data does not know it.
        internal void SetAnimation(string animationName, Animation data)
        {
            current = animationName ?? "";
            animation = data;
            time = 0f;
            finished = false;
            loopCount = 0;
            generation++;
        }

        // Moves the play time on by delta seconds.
        internal void Advance(float delta, bool loop)
        {
            if (current.Length == 0 || finished)
            {
                return;
            }
            int gen = generation;
            float duration = animation != null ? animation.Duration : 0f;
            float from = time;
            time += delta;
            if (loop)
            {
                // A looping animation never completes; its events come round once a cycle.
                if (duration <= 0f)
                {
                    return;
                }
                while (time >= duration)
                {
                    if (!RaiseEvents(from, duration, true, gen))
                    {
                        return;
                    }
                    time -= duration;
                    from = 0f;
                    loopCount++;
                }
                RaiseEvents(from, time, false, gen);
                return;
            }
            if (time < duration)
            {
                RaiseEvents(from, time, false, gen);
                return;
            }
            if (!RaiseEvents(from, duration, true, gen))
            {
                return;
            }
            finished = true;
            loopCount++;
            if (Complete != null)
            {
                Complete(this, 0, loopCount);
            }
        }

        // Raises the events timed in [from, to) (or [from, to] at the end); false when a handler started another animation.
        bool RaiseEvents(float from, float to, bool toInclusive, int gen)
        {
            if (animation == null)
            {
                return true;
            }
            foreach (Spine.Event e in new List<Spine.Event>(animation.Events))
            {
                if (gen != generation)
                {
                    return false;
                }
                bool inside = e.Time >= from && (e.Time < to || toInclusive && e.Time <= to);
                if (inside && Event != null)
                {
                    Event(this, 0, e);
                }
            }
            return gen == generation;
        }

        // The name of the animation playing (empty when none), as the game's handlers compare it.
        public override string ToString()
        {
            return current;
        }
    }
}
