/*
 * Stretches this object vertically between two points: every frame it moves its y position to the
 * midpoint and sets its local y scale to the distance between them. A quad one unit tall therefore
 * spans from the lower point to the higher one.
 */
using UnityEngine;

namespace GALDETRO.GamePlay.Junk
{
    public class VerticalQuadRope : MonoBehaviour
    {
        [SerializeField] Transform higherPoint;
        [SerializeField] Transform lowerPoint;



        private void Update()
        {
            UpdateTheRope();
        }

        void UpdateTheRope()
        {
            // For example, with the higher point at y = 5 and the lower at y = 1, the length is 4
            // and the centre is 3. The length turns negative if the points swap places.
            float length = higherPoint.position.y - lowerPoint.position.y;
            float heightPos = lowerPoint.position.y + length / 2f;

            Vector3 tempPos = this.transform.position;
            tempPos.y = heightPos;
            this.transform.position = tempPos;

            Vector3 scale = this.transform.localScale;
            scale.y = length;
            this.transform.localScale = scale;
        }

        public void OnDrawGizmos()
        {
            // Running in the gizmo pass keeps the rope fitted while editing; the null check covers
            // points that are not yet assigned.
            if(higherPoint != null && lowerPoint != null)
            {
                UpdateTheRope();
            }
        }
    }
}
