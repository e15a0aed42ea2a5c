// Stand-in for the Spine animation runtime (spine-unity): not the runtime, and not the real
// product. SkeletonRenderer and SkeletonAnimation hold only what the game's scripts use: the data
// asset field, the animation state, Reset() and an Update that advances the state.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>Base of SkeletonAnimation; holds the skeleton data asset. Draws nothing.</summary>
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
    }

    /// <summary>Plays placeholder animations on <see cref="state"/>, advanced on every Update.</summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        /// <summary>The animation state; set here so it exists before Awake.</summary>
        public Spine.AnimationState state = new Spine.AnimationState();

        /// <summary>Replaces <see cref="state"/> with a fresh one: no tracks, no listeners, TimeScale 1.</summary>
        public void Reset()
        {
            state = new Spine.AnimationState();
        }

        /// <summary>Advances the state by Time.deltaTime (so it stops while the game is paused).</summary>
        public void Update()
        {
            if (state != null)
                state.Update(Time.deltaTime);
        }
    }
}
