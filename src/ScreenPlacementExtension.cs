/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchors: the
 * corners, the edge middles or the centre. Every overload forwards to DoScreenPlacement, passing
 * Vector2.zero as the offset when none is given and Camera.main when no camera is given. The
 * anchor is built in screen pixels, converted to world space with the camera, and written to the
 * target's position, so the target keeps its current depth.
 */
using UnityEngine;

public static class ScreenPlacementExtension {

	public static void ScreenPlacement(this GameObject target, ScreenPosition position) 
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera) 
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}

	public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}

	public static void ScreenPlacement(this Transform target, ScreenPosition position) 
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera) 
	{
		DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
	}
	
	public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) 
	{
		DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
	}
	




	/// <summary>
	/// pixelsFromEdge moves the point inward. On x it is measured from the left or right edge, and
	/// from the horizontal middle it shifts right. On y it shifts down from the top edge and the
	/// vertical middle, and up from the bottom edge.
	/// </summary>
	private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera) 
	{
		// a hack to build the edge placement for objects
		Vector3 pos = Vector3.zero;
		// ScreenToWorldPoint takes z as the distance from the camera. A camera at z -10 and a
		// target at z 0 give 10, which keeps the target at its depth. This difference equals that
		// distance only for a camera facing along +z.
		float zdist = -renderingCamera.transform.position.z + target.position.z;
		
		switch(position) {
			
		case ScreenPosition.UpperLeft:
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.UpperMiddle:
			// Screen.width / 2 is integer division: a 1081-pixel-wide screen gives 540.
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.UpperRight:
			// Example: on a 1080x1920 screen, an offset of (20, 30) gives the screen point (1060,
			// 1890).
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.Left:
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.Middle:
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.Right:
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.LowerLeft:
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.LowerMiddle:
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, zdist));
			break;
			
		case ScreenPosition.LowerRight:
			pos = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zdist));
			break;
		}
		
		// A position outside the nine cases leaves pos at zero, which moves the target to the
		// world origin.
		target.transform.position = pos;
		
	}


}
