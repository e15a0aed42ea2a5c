// Stand-in for the Spine animation runtime (spine-runtimes Event / EventData): not the runtime,
// and not the real product. Plain data: an animation event and its name.
namespace Spine
{
    /// <summary>The data of a named animation event.</summary>
    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>An animation event as raised through AnimationState.Event.</summary>
    public class Event
    {
        public Event(EventData data)
        {
            Data = data;
        }

        public EventData Data { get; private set; }
    }
}
