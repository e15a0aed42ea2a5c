/*
 * Speeds up a LinearMover each frame by adding a gravity vector, scaled by frame time, to the
 * mover's velocity. The LinearMover then turns that velocity into motion in its own Update. When
 * no mover is assigned in the Inspector, Awake falls back to a LinearMover on the same GameObject,
 * and Update does nothing while the target is still null.
 */
using UnityEngine;


namespace GALDETRO.GamePlay.Movement
{
    public class Gravity : MonoBehaviour
    {
        #region Serilized members

        [SerializeField] [Tooltip("Set to none in Editor to use the targetLinearMover of this gameObject")]
        private LinearMover targetLinearMover = null;

        [SerializeField] private FlexibleVector3 gravityVector = new Vector3(0, -10f, 0);
        #endregion


        #region Public properties

        public FlexibleVector3 GravityVector
        {
            get { return gravityVector; }
            set { gravityVector = value; }
        }

        public LinearMover TargetLinearMover
        {
            get { return targetLinearMover; }
            set { targetLinearMover = value; }
        }
        #endregion


        #region Unity events

        void Awake()
        {
            this.GetDefaultTargetLinearMover();
        }

        #endregion


        #region Private methods

        private void GetDefaultTargetLinearMover()
        {
            if (this.targetLinearMover == null)
                this.targetLinearMover = this.GetComponent<LinearMover>();
        }

        private void ApplyGravityToLinearMover()
        {
            // Adds gravity times deltaTime to the velocity's OriginalVector; with the default (0,
            // -10, 0) and a 0.02 s frame, the downward speed grows by 0.2 each frame.
            this.TargetLinearMover.Velocity.OriginalVector += this.GravityVector.EffectiveVector * Time.deltaTime;
        }

        void Update()
        {
            if (this.targetLinearMover != null)
                this.ApplyGravityToLinearMover();
        }

        #endregion

    }
}
