/*
 * Steers the coins-dash transform up or down during a dash according to where the player presses.
 * A touch or a held left mouse button above the camera's recorded height moves it toward MaxY, and
 * one at or below moves it toward MinY, at dashingSpeed units per second. Input sources are tried
 * in the order keyboard, touch, mouse, and the first that reports handling skips the rest.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Pet.Dashing
{
    public class VertialSplitDashing : CoinsDashTransformController 
    {
		#region Serialized members
		[SerializeField] [Space] private float dashingSpeed = 5;
		#endregion

        private float referenceCameraPositionY;

        #region Protected methods
        protected override void OnInitialization()
        {
            // The camera height is captured once at initialization, so the split line stays where
            // the camera was then even if the camera moves later.
            referenceCameraPositionY = ReferenceCamera.transform.position.y;
        }


        #endregion



        #region Unity events
        void Update()
        {
            UpdateInput();
        }
        #endregion


        #region Private methods

        private void UpdateInput()
        {
            // Each handler returns true when it consumed input this frame; the keyboard handler
            // always returns false, so touch is tried next.
            if (this.UpdateKeyboard())
                return;

            if (this.UpdateTouch())
                return;

            if (this.UpdateMouse())
                return;
        }
        
        private bool UpdateKeyboard()
        {
            return false;
        }
        
        private bool UpdateTouch()
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is read, and only the y of its world point is used.
                var touchWorldPosition = this.ReferenceCamera.ScreenToWorldPoint(Input.touches[0].position);
                
                if (touchWorldPosition.y > referenceCameraPositionY)
                    MoveUp(dashingSpeed * Time.deltaTime);
                else
                    MoveDown(dashingSpeed * Time.deltaTime);

                return true;
            }

            return false;
        }
        
        private bool UpdateMouse()
        {
            if (Input.GetMouseButton(0))
            {
                var mouseWorldPosition = this.ReferenceCamera.ScreenToWorldPoint(Input.mousePosition);
                
                if (mouseWorldPosition.y > this.referenceCameraPositionY)
                    MoveUp(dashingSpeed * Time.deltaTime);
                else
                    MoveDown(dashingSpeed * Time.deltaTime);

                // Returning true means a held mouse button is ignored on frames where a touch was
                // already handled.
                return true;
            }

            return false;
        }
        #endregion

        public void OnDrawGizmos()
        {
            // In the editor, gizmo drawing forces the speed positive; MoveTowards with a negative
            // step would move away from the band limit instead.
            dashingSpeed = Mathf.Abs(dashingSpeed);

        }
    }
}
