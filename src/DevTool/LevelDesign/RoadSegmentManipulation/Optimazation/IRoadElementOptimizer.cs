/*
 * An empty interface: it declares no members for implementers to provide.
 */
namespace GALDETRO.DevTool.LevelDesign.RoadSegmentManipulation.Optimazation
{
    public interface IRoadElementOptimizer
    {
    }
}
