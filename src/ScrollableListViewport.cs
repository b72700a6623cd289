using UnityEngine;

/// <summary>
/// A viewport projection for any scrollable item list with the same distancing we have in montains
/// poins of view. That is, the list rectangle is stretched from the view point to infinite as a 3D trapezoid.
/// This class aproximates the new viewport from a simple trapezoid (passed by two bottom points of the viewport 
/// in world coordinates) to the real viewport in normalizaed coordinates.
/// </summary>
public class ScrollableListViewport : MonoBehaviour {
	
	/// <summary>
	/// Source camera (the camera that determines the final viewport).
	/// </summary>
	public Camera sourceCamera;
	
	/// <summary>
	/// Left bottom corner (in world coordinates) of a trapezoid.
	/// </summary>
	public Transform corner1;
	
	/// <summary>
	/// Right bottom corner (in world coordinates)  of a trapezoid.
	/// </summary>
	public Transform corner2;

	/// <summary>
	/// Attached camera to this, that's the target one that will correspond
	/// to the projected viewport of the scrollable list.
	/// </summary>
	private Camera targetCamera;
	
	private Transform targetCameraTransform;
	
	// Input previous frame rect
	private Rect previousRect;

	private Vector3 corner1pos;
	private Vector3 corner2pos;

	// First frame have different calcs, so no
	private bool firstUpdate = true;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () 
	{		
		// Attached camera of this object
		targetCamera = GetComponent<Camera>();		
		// Needs a Camera on this object; Start fails without one.
		targetCameraTransform = targetCamera.transform;
		
		if (sourceCamera == null)
		{
			sourceCamera = Camera.main;
		}
	}
	
	void LateUpdate () 
	{	
		// Check for both square points defined
		if (corner1 == null || corner2 == null)
		{
			return;
		}
		
		// Only recalculate positioning if corners changed since last update
		if (firstUpdate || corner1.transform.position != corner1pos || corner2.transform.position != corner2pos)
		{
			corner1pos = corner1.transform.position;
			corner2pos = corner2.transform.position;
		}
		else
		{
			return;
		}
		
		// Calculate main rect based on square (we don't use the trapezoid because its deformation is not constant, so there is no any direct relationship between different corners).
		float minx = Mathf.Min(corner1.position.x, corner2.position.x);
		float maxx = Mathf.Max(corner1.position.x, corner2.position.x);
		float miny = Mathf.Min(corner1.position.y, corner2.position.y);
		float maxy = Mathf.Max(corner1.position.y, corner2.position.y);
		
		Vector3 leftTopPosition = new Vector3(minx, maxy, corner1.position.z);
		Vector3 rightBottomPosition = new Vector3(maxx, miny, corner1.position.z);
		
		// Project corners to normalized MainCamera  coordinates (viewport).
		Vector3 leftTop = sourceCamera.WorldToScreenPoint(leftTopPosition);
		Vector3 rightBottom = sourceCamera.WorldToScreenPoint(rightBottomPosition);
		
		// CameraRect to use (maybe is woverflown in some component, we need to check)		
		Rect cameraRect = new Rect(leftTop.x / Screen.width, 
		                           rightBottom.y / Screen.height, 
		                           (rightBottom.x - leftTop.x) / Screen.width, 
		                           (leftTop.y - rightBottom.y) / Screen.height);
		
		
		// Clamp Screen
		leftTop.x = Mathf.Clamp(leftTop.x, 0, Screen.width);
		leftTop.y = Mathf.Clamp(leftTop.y, 0, Screen.height);
		rightBottom.x = Mathf.Clamp(rightBottom.x, 0, Screen.width);
		rightBottom.y = Mathf.Clamp(rightBottom.y, 0, Screen.height);
		
		// CameraRect to use
		Rect newCameraRect = new Rect(leftTop.x / Screen.width, 
		                              rightBottom.y / Screen.height, 
		                              (rightBottom.x - leftTop.x) / Screen.width, 
		                              (leftTop.y - rightBottom.y) / Screen.height);
		
		// The ammount of to move camera is relative to the x shift in screen coordinates.
		Vector3 position = CalculateRectOffset(newCameraRect, cameraRect);	// This is the necessary translation in X and Y we should move the list (clamped or not)
		
		Vector3 lastPosition = Vector3.zero;
		if (!firstUpdate)
		{
			// Subtracts the offset already applied last time so that only the change is added to
			// the camera.
			lastPosition = CalculateRectOffset(targetCamera.rect, previousRect);
		}
		// Camera offset
		Vector3 offset = position - lastPosition;
		
		// Move camera position to preserve the same horizontal amount
		// of viewport offset than CamPanIn had.
		if (offset != Vector3.zero)
		{
			targetCameraTransform.position += offset; // Not used CameraTarget.position for easier snap pixelation.
		}
		
		firstUpdate = false;
		
		
		// We change ortographic size to aproximate a bit as possible to desired maximumbounds of factor one,
		// that's MainCameraOrthographicSize is the maximum one, unless camera is not going to be overflow (in that case size changes)
		float newSize = newCameraRect.height;
		
		// Change camera
		if (newCameraRect != targetCamera.rect)
			targetCamera.rect = newCameraRect;
		if (targetCamera.orthographicSize != newSize)
			targetCamera.orthographicSize = newSize;
		
		// Keeps the unclamped rect for the next offset calculation.
		previousRect = cameraRect;
	}
	
	/// <summary>
	/// Calculates the rect offset.
	/// </summary>
	/// <returns>
	/// The rect offset.
	/// </returns>
	/// <param name='clampedRect'>
	/// Clamped rect.
	/// </param>
	/// <param name='unclampedRect'>
	/// Unclamped rect.
	/// </param>
	private Vector3 CalculateRectOffset(Rect clampedRect, Rect unclampedRect)
	{		
		// Get position in clamped viewport because is the two faces we want to keep steady.
		float x1 = clampedRect.x - unclampedRect.x;
		// Sums how much the clamping moved each edge; with only the left edge moved by 0.1, x is
		// 0.1 times the screen aspect.
		float x2 = clampedRect.x + clampedRect.width - (unclampedRect.x + unclampedRect.width);
		float y1 = clampedRect.y - unclampedRect.y;
		float y2 = clampedRect.y + clampedRect.height - (unclampedRect.y + unclampedRect.height);
		
		// We convert NormalizedXY positions to natural pixel-aligned movement in camera coordinates.	
		// Camera.main.orthographicSize is the ViewportHeight in camera coordinates, as semi-vertical camera
		// If we multiply be aspecto we get the X-semi camera distance, so
		float f = (float)Screen.width / (float)Screen.height;
		// UNITYBUG: Huge precision error bellow 1/65536 (don't now why...)
		return new Vector3((x2 + x1) * f , y2 + y1, 0);
	}
	/// <summary>
	/// Checks if the local rect is insed the camera viewport. It uses the center of the rect to
	/// determine it.
	/// </summary>
	/// <returns>
	/// True if inside, false otherwise.
	/// </returns>
	/// <param name='rect'>
	/// Local Rect object to check.
	/// </param>
	/// <param name='desiredOffsetPercent'>
	/// Desired offset to consider an object inside the camera viewpoit. [1 corresponds to exactly inside, greater than one the footprint of the object should considerably inside].
	/// </param>
	public bool CheckIfInsideCameraViewPort(Rect rect, float desiredOffsetPercent = 1)
	{
		// Without a target camera everything counts as inside; a disabled or inactive camera
		// counts as outside.
		if (targetCamera == null)
		{
			return true;
		}
		
		if (!targetCamera.enabled || !targetCamera.gameObject.activeSelf)
		{
			return false;
		}
		
		Vector3 center = rect.center;
		Vector3 pos = targetCamera.WorldToViewportPoint(center);
		
		// Check if object is outside camera
		float halfXMargin = rect.width * desiredOffsetPercent * 0.5f;
		float halfYMargin = rect.height * desiredOffsetPercent * 0.5f;
		
		float minX = 0 - halfXMargin;
		float maxX = 1 + halfXMargin;
		float minY = 0 - halfYMargin;
		float maxY = 1 + halfYMargin;
		
		bool inside = pos.x > minX && pos.x < maxX && pos.y > minY && pos.y < maxY;
		
		return inside;
	}
	
	/// <summary>
	/// Draw helper rect for Scene debug.
	/// </summary>
	private void OnDrawGizmos()
	{
		if ((corner1 == null) || (corner2 == null))
		{
			return;
		}
		
		Vector3 p1 = new Vector3(corner1.position.x, corner1.position.y, 0);
		Vector3 p2 = new Vector3(corner2.position.x, corner2.position.y, 0);
		Vector3 p3 = new Vector3(corner1.position.x, corner2.position.y, 0);
		Vector3 p4 = new Vector3(corner2.position.x, corner1.position.y, 0);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawLine(p1, p3);
		Gizmos.DrawLine(p3, p2);
		Gizmos.DrawLine(p2, p4);
		Gizmos.DrawLine(p4, p1);
	}
	
}
