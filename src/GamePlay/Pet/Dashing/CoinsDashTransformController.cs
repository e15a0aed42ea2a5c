/*
 * Base for components that move a coins-dash transform vertically during a dash, within a band
 * around its first recorded height. Whichever of Awake or StartDashing comes first records the
 * transform's y, derives MinY and MaxY from the offsets, and calls the OnInitialization hook once.
 * StartDashing enables the subclass's Update and calls OnStartDashing. StopDashing puts the
 * transform back at the recorded y, disables the component and calls OnStopDashing. Subclasses
 * move the transform through MoveUp and MoveDown, which approach the band limits without passing
 * them.
 */
using UnityEngine;


namespace GALDETRO.GamePlay.Pet.Dashing
{
    public abstract class CoinsDashTransformController : MonoBehaviour
    {
        #region Serialized members
        [SerializeField] private Camera referenceCamera;

        [SerializeField] private Transform coinsDashTransform;


        [SerializeField] private float maxOffsetY = 3;

        [SerializeField] private float minOffsetY = -3;
        #endregion

        /// <summary>
        /// Set by StartDashing, so an Awake that runs after a start leaves the component enabled.
        /// </summary>
        private bool dashingFlag;
        private bool isInitialized;
        /// <summary>
        /// Recorded once, since isInitialized is never reset, so StopDashing returns to the height
        /// seen at first initialization rather than to where a later dash began.
        /// </summary>
        private float savedCoinsDashPositionY;


        #region Protected properties
        protected Camera ReferenceCamera
        {
            get { return referenceCamera; }
            private set { referenceCamera = value; }
        }

        protected Transform CoinsDashTransform
        {
            get { return coinsDashTransform; }
            private set { coinsDashTransform = value; }
        }

        protected float MaxOffsetY
        {
            get { return maxOffsetY; }
            private set { maxOffsetY = value; }
        }

        protected float MinOffsetY
        {
            get { return minOffsetY; }
            private set { minOffsetY = value; }
        }

        protected float MaxY { get; private set; }

        protected float MinY { get; private set; }
        #endregion


        #region Unity events
        void Awake()
        {
            if (!this.dashingFlag)
                this.enabled = false;

            // Initializes even while disabled, so the band is taken from the transform's scene
            // height before any dash moves it.
            Initialize();
        }

        #endregion


        #region Public methods
        public void StartDashing()
        {
            Initialize();

            this.dashingFlag = true;

            this.enabled = true;

            // The hook runs after the component is enabled, so a subclass sees itself as active
            // there.
            this.OnStartDashing();
        }

        public void StopDashing()
        {
            // Restoring before disabling returns the transform to its recorded height even if the
            // dash left it at a band limit.
            this.RestoreCoinsDashPosition();

            this.dashingFlag = false;

            this.enabled = false;
            
            this.OnStopDashing();
        }
        #endregion


        #region Protected methods

        protected virtual void OnStartDashing()
        {
            
        }
        
        protected virtual void OnStopDashing()
        {
            
        }

        protected virtual void OnInitialization()
        {
            
        }

        protected void MoveUp(float maxDelta)
        {
            var currentPosition = coinsDashTransform.position;
            // MoveTowards rises by at most maxDelta and stops exactly at MaxY; for example, y =
            // 2.5, MaxY = 3 and maxDelta 1 give 3.
            currentPosition.y = Mathf.MoveTowards(currentPosition.y, MaxY, maxDelta);
            coinsDashTransform.position = currentPosition;
        }

        protected void MoveDown(float maxDelta)
        {
            var currentPosition = coinsDashTransform.position;
            // The same rule downward: y falls by at most maxDelta and stops exactly at MinY.
            currentPosition.y = Mathf.MoveTowards(currentPosition.y, MinY, maxDelta);
            coinsDashTransform.position = currentPosition;
        }
        #endregion


        #region Private methods
        private void Initialize()
        {
            // Makes the setup run once, whether Awake or StartDashing reaches it first.
            if (this.isInitialized)
                return;

            this.SaveInitialCoinsDashPosition();

            this.CalculateMinMaxY();

            this.OnInitialization();

            this.isInitialized = true;
        }

        private void SaveInitialCoinsDashPosition()
        {
            this.savedCoinsDashPositionY = this.coinsDashTransform.position.y;
        }

        private void RestoreCoinsDashPosition()
        {
            var currentPosition = this.coinsDashTransform.position;
            currentPosition.y = this.savedCoinsDashPositionY;

            this.coinsDashTransform.position = currentPosition;
        }

        private void CalculateMinMaxY()
        {
            // For example, a recorded y of 1 with the default offsets -3 and 3 gives MinY -2 and
            // MaxY 4. The offsets are read only here, so changing them later does not move the
            // band.
            MinY = coinsDashTransform.position.y + minOffsetY;
            MaxY = coinsDashTransform.position.y + maxOffsetY;
        }
        #endregion
    }
}
