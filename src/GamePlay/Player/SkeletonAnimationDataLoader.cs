/*
 * On Awake, gives the SkeletonAnimation the current prototype's skeleton data. LoadAnimationData
 * is public, so other code can swap the skeleton later.
 */
using Spine.Unity;
using UnityEngine;

namespace GALDETRO.GamePlay.Player
{
    [RequireComponent(typeof(SkeletonAnimation))]
    public class SkeletonAnimationDataLoader : MonoBehaviour
    {
        private void Awake()
        {
            LoadAnimationData(GameSetting.CurrentSetting.PlayerPrototype.SkeletonDataAsset);
        }

        public void LoadAnimationData(SkeletonDataAsset skeletonDataAsset)
        {
            SkeletonAnimation skeletonAnimation = GetComponent<SkeletonAnimation>();
            skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
            // Reset rebuilds the skeleton from the newly assigned asset; assigning the field alone
            // does not replace the skeleton already built.
            skeletonAnimation.Reset();
        }
    }
}
