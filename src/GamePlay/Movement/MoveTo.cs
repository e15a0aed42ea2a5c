/*
 * Moves a subject from where it stands when StartMoving is called to an end transform's position
 * over a duration, then disables itself and invokes an optional callback. The start is captured
 * once as a fixed position, while the end is read again every frame, so a moving end transform is
 * followed. The component stays idle until StartMoving enables it.
 */
using System;
using UnityEngine;

namespace GALDETRO.GamePlay.Movement
{
    public class MoveTo : MonoBehaviour
    {
		#region Serialized members

        [SerializeField] private Transform subjectTransform = null;

        [SerializeField] private Transform endTransform = null;

		[SerializeField] private float duration = 1f;

        [SerializeField] private bool useZ = false;
        #endregion
    

        private Action callback = null;
        private Vector3 startPosition = Vector3.zero;
        private float timeCounter = 0;
        private bool movingFlag;


        #region Public properties
        public Vector3 StartPosition
        {
            get { return startPosition; }
            set { startPosition = value; }
        }

        public Transform EndTransform
        {

            get { return endTransform; }
            set { endTransform = value; }
        }

        public bool UseZ
        {
            get { return useZ; }
            set { useZ = value; }
        }
        #endregion

        void Awake()
        {
            // Stays disabled until a start, unless StartMoving already ran and set the flag.
            if (!movingFlag)
                this.enabled = false;
            
        }
        
        #region Public methods
        public void StartMoving(Transform subjectTransform, float duration, Action callback)
        {
            this.callback = callback;
            this.duration = duration;
            this.subjectTransform = subjectTransform;
            // The start is a snapshot, so movement of the subject by other code during the run is
            // overwritten by the lerp each frame.
            this.StartPosition = subjectTransform.position;
			this.timeCounter = 0;

            this.enabled = true;
            
            this.movingFlag = true;
        }

        /// <summary>
        /// Uses the serialized subject and duration, with no callback.
        /// </summary>
        public void StartMoving()
        {
            this.StartMoving(subjectTransform, duration, null);
        }
        #endregion

        void Update()
        {
            // The counter moves forward before the position is set. The first Update therefore
            // already moves part of the way, and the end position at t = 1 is written on the same
            // frame that finishes.
            this.timeCounter = Mathf.MoveTowards(timeCounter, duration, Time.deltaTime);

            var startPosition = this.StartPosition;
            var endPosition = this.EndTransform.position;
        
            if (!this.UseZ)
            {
                startPosition.z = this.subjectTransform.position.z;
                endPosition.z = this.subjectTransform.position.z;
            }
		
            this.subjectTransform.position = Vector3.Lerp(startPosition, endPosition, timeCounter / duration);

            if (this.timeCounter == duration)
                this.FinishMoving();
        }

        private void FinishMoving()
        {
            this.movingFlag = false;
            this.enabled = false;

            if (callback != null)
                this.callback();
        }
    }
}
