// Stand-in for the Spine animation runtime (spine-runtimes AnimationState): not the runtime, and
// not the real product. Every animation of the blank placeholder lasts AnimationDuration seconds,
// scaled by TimeScale; time advances only in Update. A non-looping entry raises Complete then End
// when it ends; a looping one raises Complete at each loop end and never ends. Nothing is raised
// inside SetAnimation.
using System.Collections.Generic;

namespace Spine
{
    public delegate void TrackDelegate(AnimationState state, int trackIndex);
    public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
    public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);

    public class AnimationState
    {
        /// <summary>How long every placeholder animation lasts, in seconds at TimeScale 1.</summary>
        public const float AnimationDuration = 1f;

        private readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>Speed of all tracks; 0 or below stops time.</summary>
        public float TimeScale = 1f;

        /// <summary>Raised at the end of each play of an animation (each loop, or the single play).</summary>
        public event CompleteDelegate Complete;

        /// <summary>Raised, after Complete, when a non-looping entry has ended and is cleared.</summary>
        public event TrackDelegate End;

#pragma warning disable 0067 // the blank placeholder has no animation events
        /// <summary>Animation events; the blank placeholder has none, so this is never raised.</summary>
        public event EventDelegate Event;
#pragma warning restore 0067

        /// <summary>
        /// Plays <paramref name="animationName"/> on the track from its start. An entry already on
        /// the track is replaced silently (no End for it). Raises nothing.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>Advances every track by delta * TimeScale and raises what ends in that time.</summary>
        public void Update(float delta)
        {
            float step = delta * TimeScale;
            if (step <= 0f || tracks.Count == 0)
                return;

            // Handlers may set or replace entries; only the entries present now advance.
            List<TrackEntry> entries = new List<TrackEntry>(tracks.Values);
            foreach (TrackEntry entry in entries)
            {
                TrackEntry current;
                if (!tracks.TryGetValue(entry.TrackIndex, out current) || current != entry)
                    continue;

                entry.Time += step;

                if (entry.Loop)
                {
                    while (entry.Time >= AnimationDuration * (entry.LoopCount + 1))
                    {
                        entry.LoopCount++;
                        if (Complete != null)
                            Complete(this, entry.TrackIndex, entry.LoopCount);
                        if (!tracks.TryGetValue(entry.TrackIndex, out current) || current != entry)
                            break;
                    }
                }
                else if (entry.Time >= AnimationDuration)
                {
                    tracks.Remove(entry.TrackIndex);
                    entry.LoopCount = 1;
                    if (Complete != null)
                        Complete(this, entry.TrackIndex, entry.LoopCount);
                    if (End != null)
                        End(this, entry.TrackIndex);
                }
            }
        }
    }

    /// <summary>One animation playing on one track.</summary>
    public class TrackEntry
    {
        public TrackEntry(int trackIndex, string animationName, bool loop)
        {
            TrackIndex = trackIndex;
            AnimationName = animationName;
            Loop = loop;
        }

        public int TrackIndex { get; private set; }
        public string AnimationName { get; private set; }
        public bool Loop { get; private set; }

        /// <summary>Seconds of animation time played so far.</summary>
        public float Time { get; internal set; }

        /// <summary>Number of completed plays.</summary>
        public int LoopCount { get; internal set; }
    }
}
