/*
 * Switches registered objects on and off by their x position relative to a moving reference
 * transform. Each frame the window from reference − offsetLeft to reference + offsetRight is
 * recomputed, and each object sits in one of two lists. In the waiting-to-activate list it stays
 * inactive until its left edge enters the window; in the waiting-to-deactivate list it stays
 * active until its right edge falls behind the window's left bound. An object that falls behind is
 * disabled or destroyed and dropped from its list. Entries whose component or edge transforms were
 * destroyed are pruned.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GALDETRO.GamePlay.ArealActivation
{
    /// <summary>
    /// Issue: High speed moving with high frame rate may cause the whole game object to skip the activation area and forever stay inactive.
    /// </summary>
    public class ArealActivationGlobal : MonoBehaviour
    {
        private static ArealActivationGlobal current;

        /// <summary>
        /// Its x position is the centre of the activation window.
        /// </summary>
        [SerializeField]
        private Transform referenceTransform;
        [SerializeField]
        private float offsetLeft = 7.0f; 
        [SerializeField]
        private float offsetRight = 7.0f; 
        
        private float referenceLeft;
        private float referenceRight;

        private List<ArealActivationObject> waitToDeactivateObjects = new List<ArealActivationObject>();
        private List<ArealActivationObject> waitToActivateObjects = new List<ArealActivationObject>();

        public static ArealActivationGlobal Current
        {
            get
            {
                return current;
            }
            set
            {
                current = value;
            }
        }

        void Awake()
        {
            Current = this;
            // Computing the window here lets objects registered before the first Update be tested
            // against real bounds.
            CalculateReferenceLeftAndRight();
        }

        public void AddNewActivationObjects(List<ArealActivationObject> activationObjects)
        {
            foreach (ArealActivationObject activationObject in activationObjects)
            {
                AddNewActivationObject(activationObject);
            }
        }

        public void AddNewActivationObject(ArealActivationObject activationObject)
        {
            // LeftX is cached only here, at registration, so later checks use the left edge's
            // position at the time the object was added. RightX, by contrast, is read live.
            activationObject.CalculateLeftX();

            // Activation is tested first, so an object whose left edge is inside the window is
            // switched on at once. With reference x 10 and both offsets 7 the window is (3, 17):
            // LeftX 5 activates, LeftX 20 waits, and an object with RightX 2 is removed
            // immediately.
            if (ShouldActivate(activationObject))
            {
                AddNewObjectToWaitToDeactivateList(activationObject);
                return;
            }

            if (ShouldDeactivate(activationObject))
            {
                DeactivateOrDestroyObject(activationObject);
                return;
            }

            AddNewObjectToWaitToActivateList(activationObject);
        }

        void Update()
        {
            // The window is refreshed before both lists are checked, so both use this frame's
            // reference position.
            CalculateReferenceLeftAndRight();
            UpdateWaitToActivateList();
            UpdateWaitToDeactivateList();
        }

        void UpdateWaitToActivateList()
        {
            // Iterating backwards lets RemoveAt drop entries without skipping the one after.
            for (int i = waitToActivateObjects.Count - 1; i >= 0; i--)
            {
                ArealActivationObject arealActivationObject = waitToActivateObjects[i];

                // Unity's null check also catches a component that has been destroyed.
                if (arealActivationObject == null)
                {
                    waitToActivateObjects.RemoveAt(i);
                    continue;
                }

                if (arealActivationObject.TransformsDestroyed)
                {
                    waitToActivateObjects.RemoveAt(i);
                    continue;
                }

                if (ShouldActivate(arealActivationObject))
                {
                    AddNewObjectToWaitToDeactivateList(arealActivationObject);
                    waitToActivateObjects.RemoveAt(i);
                    continue;
                }

                // An object can go from waiting straight to removed without ever being switched
                // on, if its right edge passes the left bound while its cached left edge never lay
                // strictly inside the window.
                if (ShouldDeactivate(arealActivationObject))
                {
                    DeactivateOrDestroyObject(arealActivationObject);
                    waitToActivateObjects.RemoveAt(i);
                    continue;
                }
            }
        }

        void UpdateWaitToDeactivateList()
        {
            for (int i = waitToDeactivateObjects.Count - 1; i >= 0; i--)
            {
                ArealActivationObject arealActivationObject = waitToDeactivateObjects[i];

                if (arealActivationObject == null)
                {
                    waitToDeactivateObjects.RemoveAt(i);
                    continue;
                }

                if (arealActivationObject.TransformsDestroyed)
                {
                    waitToDeactivateObjects.RemoveAt(i);
                    continue;
                }

                // Objects in this list are only checked for leaving. Once removed, they are in
                // neither list and are not tracked again.
                if (ShouldDeactivate(arealActivationObject))
                {
                    DeactivateOrDestroyObject(arealActivationObject);
                    waitToDeactivateObjects.RemoveAt(i);
                    continue;
                }
            }
        }

        /// <summary>
        /// Both helpers set the active state as the object enters a list, so list membership
        /// matches the object's current state.
        /// </summary>
        void AddNewObjectToWaitToDeactivateList(ArealActivationObject activationObject)
        {
            activationObject.ActivationObject.SetActive(true);
            waitToDeactivateObjects.Add(activationObject);
        }

        void AddNewObjectToWaitToActivateList(ArealActivationObject activationObject)
        {
            activationObject.ActivationObject.SetActive(false);
            waitToActivateObjects.Add(activationObject);
        }

        /// <summary>
        /// With DestroyWhenDeactivated the whole activation GameObject is destroyed; otherwise it
        /// is only disabled.
        /// </summary>
        void DeactivateOrDestroyObject(ArealActivationObject activationObject)
        {
            if (activationObject.DestroyWhenDeactivated)
                Destroy(activationObject.ActivationObject);
            else
                activationObject.ActivationObject.SetActive(false);
        }

        /// <summary>
        /// Both bounds are strict, so a left edge exactly on either bound does not activate.
        /// </summary>
        bool ShouldActivate(ArealActivationObject activationObject)
        {
            float objectLeftX = activationObject.LeftX;
            return objectLeftX > referenceLeft && objectLeftX < referenceRight;
        }

        bool ShouldDeactivate(ArealActivationObject activationObject)
        {
            return activationObject.RightX < referenceLeft;
        }

        void CalculateReferenceLeftAndRight()
        {
            float referenceX = referenceTransform.position.x;
            referenceLeft = referenceX - offsetLeft;
            referenceRight = referenceX + offsetRight;
        }

        /// <summary>
        /// Shows the activation window in the editor as a yellow line.
        /// </summary>
        public void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            Vector3 left = referenceTransform.position + Vector3.left * offsetLeft;
            Vector3 right = referenceTransform.position + Vector3.right * offsetRight;
            Gizmos.DrawLine(left, right);
        }

        /// <summary>
        /// Runs on every gizmo pass and turns negative Inspector offsets positive, so the window
        /// cannot be inverted while editing.
        /// </summary>
        public void OnDrawGizmos()
        {
            CorrectOffset();
        }

        void CorrectOffset()
        {
            offsetLeft = Mathf.Abs(offsetLeft);
            offsetRight = Mathf.Abs(offsetRight);
        }

    }
}
