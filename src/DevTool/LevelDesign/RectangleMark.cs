/*
 * Draws a magenta wire rectangle in the Scene view around this object's position. It is shown at
 * all times or only while the object is selected, depending on showWhenNotSelected.
 */
using UnityEngine;

namespace GALDETRO.DevTool.LevelDesign
{
    /// <summary>
    /// A watermark that displays a rectangle at an gameobject's position.
    /// </summary>
    public class RectangleMark : MonoBehaviour
    {

        [SerializeField]
        private Vector3 size = Vector3.one;

        [SerializeField]
        private Vector3 offset = Vector3.zero;

        [SerializeField]
        private bool showWhenNotSelected = true;

        public Vector3 Size
        {
            get
            {
                return size;
            }

            set
            {
                size = value;
            }
        }

        public void OnDrawGizmos()
        {
            if (showWhenNotSelected)
                DrawMark();
        }

        public void OnDrawGizmosSelected()
        {
            DrawMark();
        }

        void DrawMark()
        {
            Gizmos.color = Color.magenta;
            Vector3 size = this.size;

            Vector3 offset = this.offset;

            // The box is flattened in z and scaled by the world scale in x and y. The offset takes
            // only the sign of the scale, so it flips when the object is mirrored but is not
            // stretched: offset (1,0) with a lossyScale x of −3 centres the box one unit to the
            // left.
            size.z = 0.01f;
            size.x = size.x * transform.lossyScale.x;
            size.y = size.y * transform.lossyScale.y;

            offset.x *= Mathf.Sign(transform.lossyScale.x);
            offset.y *= Mathf.Sign(transform.lossyScale.y);

            Gizmos.DrawWireCube(transform.position + offset, size);
        }
    }
}
