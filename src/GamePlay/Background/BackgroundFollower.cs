/*
 * Turns the followed transform's horizontal movement into scroll calls: each frame it passes the x
 * change since the last frame, negated, to the assigned scroller.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Background
{
    public class BackgroundFollower : MonoBehaviour
    {
        [SerializeField]
        private HorizontalRepeatedScroller backgroundController;
        [SerializeField]
        private Transform followingTransform;

        private float lastX;

        public HorizontalRepeatedScroller BackgroundController
        {
            get
            {
                return backgroundController;
            }

            set
            {
                backgroundController = value;
            }
        }

        void Awake()
        {
            lastX = followingTransform.position.x;
        }

        void Update()
        {
            // The sign is reversed: moving the transform from x 5 to x 8 gives deltaX −3.
            float deltaX = lastX - followingTransform.position.x;

            if (this.BackgroundController != null)
                this.BackgroundController.Scroll(deltaX);

            // lastX is updated even when no scroller is assigned, so a scroller assigned later
            // does not receive earlier movement.
            lastX = followingTransform.position.x;
        }

    }
}
