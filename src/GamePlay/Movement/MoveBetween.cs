/*
 * Moves a subject transform in a straight line from a start transform's position to an end
 * transform's position over a set duration. When done, it reports through an optional callback and
 * a serialized UnityEvent. A StartMoving call sets up the run, places the subject at the start and
 * enables the component. Update then lerps by elapsed time over duration each frame, and the
 * component disables itself once the counter has reached the duration. The start and end
 * transforms are read again every frame, so moving either one mid-run changes the path.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace GALDETRO.GamePlay.Movement
{
    /// <summary>
    /// Moves a transform from StartTransform to EndTransform at apecific time.
    /// </summary>
    public class MoveBetween :MonoBehaviour
    {
        
        #region Serialized members

        [SerializeField] private Transform subjectTransform;
    
        [SerializeField] private Transform startTransform;

        [SerializeField] private Transform endTransform; 

        /// <summary>
        /// The Range attribute limits only the Inspector value; a duration passed to StartMoving
        /// replaces it directly.
        /// </summary>
        [SerializeField] [Range(0.001f, 30f)] private float duration = 2f;
		
        /// <summary>
        /// When false, the subject keeps its current z and only x and y are interpolated.
        /// </summary>
        [SerializeField] [Space] private bool useZ;
        #endregion

        private Action callback = null;

        private float timeCounter;

        private bool movingFlag;

        #region Public properties
        
        [Space]
        [SerializeField]
        private UnityEvent FinishEvent = new UnityEvent();

        public Transform StartTransform
        {
            get { return startTransform; }
            set { startTransform = value; }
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
        
        #region Public methods
        public void StartMoving(Transform subjectTransform, float duration, Action callback)
        {
            this.callback = callback;
            this.duration = duration;
            this.subjectTransform = subjectTransform;
            this.timeCounter = 0;

            this.UpdateSubjectTransformPosition();

            this.enabled = true;

            movingFlag = true;
        }

    	public void StartMoving()
        {
			// Falls back to this GameObject's own transform when no subject is assigned; the other
			// overloads without a subject make the same choice.
			var selectedSubject =  subjectTransform == null ? transform : subjectTransform;
			this.StartMoving(selectedSubject, duration, null);
        }

		public void StartMoving(float duration)
	    {
			var selectedSubject =  subjectTransform == null ? transform : subjectTransform;
			this.StartMoving(selectedSubject, duration, null);
	    }
		
		public void StartMoving(float duration, Action callback)
        {
			var selectedSubject =  subjectTransform == null ? transform : subjectTransform;
			this.StartMoving(selectedSubject, duration, callback);
        }
        
        #endregion

        #region Unity events

        void Awake()
        {
            // Keeps Update from moving anything before a start; if StartMoving already ran before
            // Awake, the flag leaves the component enabled.
            if (!movingFlag)
                this.enabled = false;
        }

        void Update()
        {
            // This check runs before moving. On the frame after the counter reaches the duration,
            // FinishMoving disables the component and fires the callbacks, and this same Update
            // then still writes the end position at t = 1.
            if (timeCounter == duration)
                this.FinishMoving();

            this.UpdateSubjectTransformPosition();

            this.UpdateTimeCounter();
        }

        #endregion
     


        #region Private methods

        private void UpdateTimeCounter()
        {
            // MoveTowards stops exactly at duration and never overshoots, which keeps the exact
            // equality check in Update reachable; for example, duration 2, counter 1.99 and a 0.02
            // s frame give 2, not 2.01.
            timeCounter = Mathf.MoveTowards(timeCounter, duration, Time.deltaTime);
        }

        private void UpdateSubjectTransformPosition()
        {
            Vector3 startPosition = StartTransform.position;
            Vector3 endPosition = EndTransform.position;
        
            if (!UseZ)
            {
                // Copying the subject's own z into both endpoints makes the lerp leave z
                // unchanged.
                startPosition.z = subjectTransform.position.z;
                endPosition.z = subjectTransform.position.z;
            }
		
            // timeCounter / duration runs from 0 to 1, so t = 0 gives the start position and t = 1
            // the end.
            subjectTransform.position = Vector3.Lerp(startPosition, endPosition, timeCounter / duration);
        }

        private void FinishMoving()
        {
            this.movingFlag = false;
            this.enabled = false;

            if (callback != null)
                this.callback();

			// The UnityEvent fires after the code callback, so Inspector listeners run after it.
			FinishEvent.Invoke();
        }
        #endregion
    }
}
