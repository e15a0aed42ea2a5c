/*
 * Player- or scene-side transforms that a TransformBinder can keep a child at.
 */
namespace GALDETRO.GamePlay
{
	public enum TransformBindingTarget
	{
		PlayerTransform,
		PlayerWeakPoint,
		PowerupBar,
		RoadLine
	}
}
