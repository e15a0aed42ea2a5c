/*
 * Flies the summoned pet in over two legs driven by MoveBetween callbacks. The background leg goes
 * from summonTransform0 to summonTransform1 over backgroundMovingTime while the pet scales from
 * scaleFrom to scaleTo. Its completion starts the foreground leg from summonTransform2 to
 * summonTransform3. That leg's completion enables the follower, which keeps the pet on
 * summonTransform3, and raises finishSummonEvent. The state advances only when OnPlayerMounted is
 * called.
 */
using GALDETRO.GamePlay.Movement;
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Pet
{
    public class SummonStateController : PetStateController
    {
        [Header("Ref. Transform(s)")]
        [SerializeField]
        private Transform summonTransform0;

        [SerializeField]
        private Transform summonTransform1;

        [SerializeField]
        private Transform summonTransform2;

        [SerializeField]
        private Transform summonTransform3;

        [Header("Events")]
        [SerializeField]
        private UnityEvent finishSummonEvent = new UnityEvent();
        
        [Header("Summon time")]
        [SerializeField]
        private float backgroundMovingTime = 5.0f;

        [SerializeField]
        private float foregroundMovingTime = 2.0f;

        [Header("Scaling")]
        [SerializeField]
        private float scaleFrom = 1.0f;
        
        [SerializeField]
        private float scaleTo = 1.0f;

        [Header("Animation")]
        [SerializeField]
        private float flyAnimationTimeScale = 1.0f;
        
        private ObjectFollowerSimple objectFollowerSimple;
        private MoveBetween moveBetween;

        private Scaler scaler;

        private void CacheComponents()
        {
            objectFollowerSimple = GetComponent<ObjectFollowerSimple>();
            moveBetween = GetComponent<MoveBetween>();
            scaler = GetComponent<Scaler>();
        }

        public override void Initialize()
        {
            CacheComponents();

            // The follower stays off during both legs so it does not pull the pet; FinishSummon
            // turns it on.
            objectFollowerSimple.enabled = false;
            objectFollowerSimple.TargetTransform = summonTransform3;
            objectFollowerSimple.transform = PetGameObject.transform;
        }

        public override void OnActive()
        {
            // Disabled again on each activation, because a finished summon leaves it enabled.
            objectFollowerSimple.enabled = false;

            StartMovingInBackground();

            PetAnimationController.SetAnimation("Fly", true, flyAnimationTimeScale);
        }

        private void StartMovingInBackground()
        {
            moveBetween.StartTransform = summonTransform0;
            moveBetween.EndTransform = summonTransform1;
            moveBetween.StartMoving(
                PetGameObject.transform,
                backgroundMovingTime,
                StartMovingInFrontground
            );
            
            // Scaling shares the background leg's duration, so both end together.
            scaler.StartScaling(PetGameObject.transform, scaleFrom, scaleTo, backgroundMovingTime);
        }

        private void StartMovingInFrontground()
        {
            moveBetween.StartTransform = summonTransform2;
            moveBetween.EndTransform = summonTransform3;
            // FinishSummon is passed as the completion callback, so the follower and the event
            // wait for this second leg.
            moveBetween.StartMoving(
                PetGameObject.transform,
                foregroundMovingTime,
                FinishSummon
            );
        }

        private void FinishSummon()
        {
            objectFollowerSimple.enabled = true;
            finishSummonEvent.Invoke();
        }
        
        /// <summary>
        /// The only way this class leaves the state; it is public and must be called from outside.
        /// </summary>
        public void OnPlayerMounted()
        {
            NextState();
        }
    }
}
