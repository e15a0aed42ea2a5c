/*
 * Moves a transform each frame by a velocity plus the sum of any registered boosts, in world or
 * local space. Awake falls back to this GameObject's own Transform when none is assigned. Update
 * applies the boosted velocity scaled by frame time, and does nothing while the subject is null.
 * Other components add and remove LinearBoost objects at runtime and can also change Velocity, as
 * Gravity does.
 */
using System.Collections.Generic;
using UnityEngine;


namespace GALDETRO.GamePlay.Movement
{
    [DisallowMultipleComponent]
    public class LinearMover : MonoBehaviour
    {
    
        #region Serialized members
        [SerializeField] [Tooltip("Set to none in Editor to move the gameObject")]
        private Transform subjectTransform = null;

        [SerializeField] private FlexibleVector3 velocity = new Vector3(5f, 0, 0);

        [SerializeField] [Tooltip("Move in world space or local space")]
        private bool moveInWorldSpace = true;

        #endregion
         
        /// <summary>
        /// Boosts are held by reference, so changing a boost's BoostVector after adding it changes
        /// the motion at once. The list is not serialized and starts empty.
        /// </summary>
        private List<LinearBoost> linearBoosts = new List<LinearBoost>();

        #region Public propoerties
        public FlexibleVector3 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Transform SubjectTransform
        {
            get { return subjectTransform; }
            set { subjectTransform = value; }
        }

        public bool MoveInWorldSpace
        {
            get { return moveInWorldSpace; }
            set { moveInWorldSpace = value; }
        }
        #endregion
    
    
        #region Unity events

        void Awake()
        {
            this.GetDefaultTargetTransform();      
        }

        #endregion
        

        #region Private methods
        private void GetDefaultTargetTransform()
        {
            if (this.SubjectTransform == null)
                this.SubjectTransform = this.GetComponent<Transform>();
        }

        private void MoveTargetInWorldSpace()
        {
            this.SubjectTransform.position += this.GetBoostedVelocity() * Time.deltaTime;
        }

        private void MoveTargetInLocalSpace()
        {
            this.SubjectTransform.localPosition += this.GetBoostedVelocity() * Time.deltaTime;
        }

        private Vector3 GetBoostedVelocity()
        {
            // Starts from the velocity's effective vector and adds every boost in list order; for
            // example, velocity (5,0,0) with boosts (2,0,0) and (0,1,0) gives (7,1,0).
            var boostedVelocity = this.Velocity.EffectiveVector;

            for (int i = 0; i < this.linearBoosts.Count; i++)
                boostedVelocity += linearBoosts[i].BoostVector;

            return boostedVelocity;
        }
        #endregion
 
        #region Unity events
        void Update()
        {
            if (this.SubjectTransform != null)
                if (this.MoveInWorldSpace)
                    this.MoveTargetInWorldSpace();
                else
                    this.MoveTargetInLocalSpace();
        }
        #endregion

        #region Public methods

        public void AddLinearBoost(LinearBoost linearBoost)
        {
            // Duplicates are allowed, so adding the same boost twice counts it twice.
            this.linearBoosts.Add(linearBoost);
        }

        public void RemoveLinearBoost(LinearBoost linearBoost)
        {
            // List.Remove drops only the first matching reference, so a boost added twice needs
            // two removals. Removing one that was never added does nothing.
            this.linearBoosts.Remove(linearBoost);
        }

        #endregion
     
    }
}
