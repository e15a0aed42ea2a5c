/*
 * Describes one object's horizontal extent for ArealActivationGlobal. The extent runs from a left
 * edge transform to a right edge transform, each padded outward by an offset scaled by that
 * transform's world x scale. The object also names the GameObject to switch and whether that
 * GameObject is destroyed when it falls behind. LeftX is a stored value that CalculateLeftX must
 * fill before use, while RightX is recomputed on every read. Reset points all three references at
 * this object itself.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.ArealActivation
{
    [DisallowMultipleComponent]
    public class ArealActivationObject : MonoBehaviour
    {
        [SerializeField]
        private Transform activationTransformLeft;
        [SerializeField]
        private Transform activationTransformRight;
        [SerializeField]
        private float offsetLeft = 3.0f;
        [SerializeField]
        private float offsetRight = 3.0f;
        [SerializeField]
        [Space]
        private bool destroyWhenDeactivated = true;
        [SerializeField]
        private GameObject activationObject;
        private float leftX;

        public Transform ActivationTransformLeft
        {
            get
            {
                return activationTransformLeft;
            }
        }

        public Transform ActivationTransformRight
        {
            get
            {
                return activationTransformRight;
            }
            set
            {
                activationTransformRight = value;
            }
        }

        /// <summary>
        /// The offset is multiplied by the edge's world x scale and made positive: an offset of 3
        /// with lossyScale.x −2 gives 6.
        /// </summary>
        public float OffsetLeft
        {
            get
            {
                return Mathf.Abs(offsetLeft * ActivationTransformLeft.lossyScale.x);
            }
        }

        public float OffsetRight
        {
            get
            {
                return Mathf.Abs(offsetRight * ActivationTransformRight.lossyScale.x);
            }
        }

        public bool DestroyWhenDeactivated
        {
            get
            {
                return destroyWhenDeactivated;
            }
        }

        public GameObject ActivationObject
        {
            get
            {
                return activationObject;
            }

            set
            {
                activationObject = value;
            }
        }

        public float LeftX
        {
            get
            {
                return leftX;
            }
            set
            {
                leftX = value;
            }
        }

        public float RightX
        {
            get
            {
                // Example: a right transform at x 10 with an offset of 3 at scale 1 gives RightX
                // 13.
                return ActivationTransformRight.position.x + OffsetRight;
            }
        }

        public bool TransformsDestroyed
        {
            get
            {
                // Unity reports a destroyed transform as null, so this becomes true once either
                // edge transform is destroyed.
                return ActivationTransformRight == null || ActivationTransformLeft == null;
            }
        }

        public void CalculateLeftX()
        {
            // Example: a left transform at x 4 with OffsetLeft 3 gives LeftX 1. The value does not
            // follow the transform until this method is called again.
            leftX = ActivationTransformLeft.position.x - OffsetLeft;

        }

        public void OnDrawGizmosSelected()
        {
            DrawLeft();
            DrawRight();
        }

        void DrawLeft()
        {
            Gizmos.color = Color.yellow;
            // The gizmo lines use the raw serialized offsets, without the scale that OffsetLeft
            // and OffsetRight apply.
            Vector3 left = ActivationTransformLeft.position + Vector3.left * offsetLeft;
            Gizmos.DrawLine(left, ActivationTransformLeft.position);
        }

        void DrawRight()
        {
            Gizmos.color = Color.yellow;
            Vector3 right = ActivationTransformRight.position + Vector3.right * offsetRight;
            Gizmos.DrawLine(ActivationTransformRight.position, right);
        }

        public void OnDrawGizmos()
        {
            CorrectOffset();
        }

        void CorrectOffset()
        {
            offsetLeft = Mathf.Abs(offsetLeft);
            offsetRight = Mathf.Abs(offsetRight);
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset. It points both
        /// edges and the activation object at this GameObject.
        /// </summary>
        public void Reset()
        {
            SetDefault();
        }

        void SetDefault()
        {
            activationTransformLeft = transform;
            activationTransformRight = transform;
            activationObject = gameObject;
        }
    }
}
