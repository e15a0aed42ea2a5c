// Stand-in for the Spine animation runtime (spine-unity): not the runtime, and not the real
// product. SkeletonDataAsset is a blank placeholder asset: it holds no skeleton and no animations.
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>A blank placeholder skeleton data asset.</summary>
    public class SkeletonDataAsset : ScriptableObject
    {
    }
}
