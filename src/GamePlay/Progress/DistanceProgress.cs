/*
 * Sums the distance from update events as a float and exposes it truncated to whole units, so
 * fractional steps still add up over time.
 */
using UnityEngine;


namespace GALDETRO.GamePlay.Progress
{
    public class DistanceProgress : MonoBehaviour
    {
        float distance = 0;

        public int Distance
        {
            get
            {
                return (int)distance;
            }
        }

        public void OnUpdateDistance(GaldetroEventParameter p)
        {
            distance += p.Float;
        }
    }
}
