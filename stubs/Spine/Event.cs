// Stand-in for Spine.Event and Spine.EventData (a named event keyed on an animation's timeline): keeps its values.
namespace Spine
{
    public class Event
    {
        public Event(float time, EventData data)
        {
            Time = time;
            Data = data;
        }

        public EventData Data { get; private set; }

        // Seconds from the start of the animation.
        public float Time { get; private set; }

        public float Float { get; set; }

        public string String { get; set; } = "";
    }

    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
