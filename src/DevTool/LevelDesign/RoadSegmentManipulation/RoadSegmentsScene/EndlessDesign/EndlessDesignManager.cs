/*
 * An empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using GALDETRO.GamePlay.RoadLine;

namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation.RoadSegmentsScene.EndlessDesign
{
    public class EndlessDesignManager : MonoBehaviour
    {
    }
}
