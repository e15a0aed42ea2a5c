/*
 * Snaps this GameObject to the follower's effective target position every frame, and CorrectNow
 * lets other code trigger the same snap. Awake disables the component and throws when no target is
 * set.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    public class ObjectFollowerSimple : ObjectFollower 
    {

        private void Awake()
        {
            if (TargetTransform == null)
            {
                enabled = false;
                throw new GaldetroException();
            }
        }

        void Update()
        {
            this.CorrectNow();
        }
        
        public void CorrectNow()
        {
            this.transform.position = GetEffectiveTargetPosition();
        }


    }
}
