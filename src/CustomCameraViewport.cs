/*
 * Fits this camera's viewport to the screen-space box between two corner transforms, as seen
 * through sourceCamera, which falls back to Camera.main when unset. It runs in the editor as well
 * as in play. Each LateUpdate projects the box, converts it to a normalized rect, clamps that rect
 * to the screen and assigns it to the camera. When the clamping differs from the previous frame,
 * the camera is moved by the change. OnDrawGizmos outlines the box in yellow.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class CustomCameraViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform corner1;
    public Transform corner2;
    

    private Camera targetCamera;
    
    private Rect previousRect;
    private bool firstUpdate = true;

    void Start()
    {
        targetCamera = this.camera;

        if (sourceCamera == null)
        {
            sourceCamera = Camera.main;
        }
    }
    
    void LateUpdate()
    {
        if (corner1 != null && corner2 != null)
        {
            var minX = Mathf.Min(corner1.position.x, corner2.position.x);
            var maxX = Mathf.Max(corner1.position.x, corner2.position.x);

            var minY = Mathf.Min(corner1.position.y, corner2.position.y);
            var maxY = Mathf.Max(corner1.position.y, corner2.position.y);

            // Top-left and bottom-right corners in world space, both at corner1's depth, whichever
            // way round the two corners are placed.
            var c1 = new Vector3(minX, maxY, corner1.transform.position.z);
            var c2 = new Vector3(maxX, minY, corner1.transform.position.z);

            var c1ScreenPoint = sourceCamera.WorldToScreenPoint(c1);
            var c2ScreenPoint = sourceCamera.WorldToScreenPoint(c2);
            
            // Normalized viewport rect with its origin at the bottom-left: x comes from the left
            // corner and y from the lower corner. It can extend beyond 0..1 when the box leaves
            // the screen.
            var unClampedRect = new Rect(
                c1ScreenPoint.x / Screen.width, 
                c2ScreenPoint.y / Screen.height, 
                (c2ScreenPoint.x - c1ScreenPoint.x)  / Screen.width, 
                (c1ScreenPoint.y - c2ScreenPoint.y) / Screen.height
                );

            c1ScreenPoint.x = Mathf.Clamp(c1ScreenPoint.x, 0, Screen.width);
            c1ScreenPoint.y = Mathf.Clamp(c1ScreenPoint.y, 0, Screen.height);
            c2ScreenPoint.x = Mathf.Clamp(c2ScreenPoint.x, 0, Screen.width);
            c2ScreenPoint.y = Mathf.Clamp(c2ScreenPoint.y, 0, Screen.height);

            var clampedRect = new Rect(
                c1ScreenPoint.x / Screen.width, 
                c2ScreenPoint.y / Screen.height, 
                (c2ScreenPoint.x - c1ScreenPoint.x)  / Screen.width, 
                (c1ScreenPoint.y - c2ScreenPoint.y) / Screen.height
            );

            //only first check real offset, and then fix.
            if(!firstUpdate)
            {
                var clampOffsetNow = CalculateRectOffset(clampedRect, unClampedRect);
                var clampOffsetOld = CalculateRectOffset(targetCamera.rect, previousRect);
                // Change in clamping since the last frame: previousRect holds last frame's
                // unclamped rect and targetCamera.rect holds its clamped one, so only edges that
                // became clipped or unclipped move the camera.
                var delta = clampOffsetNow - clampOffsetOld;
                
                if(delta != Vector3.zero)
                {
                    targetCamera.transform.position += delta;
                }
            }
            firstUpdate = false;

            if(clampedRect != targetCamera.rect)
            {
                targetCamera.rect = clampedRect;
            }

            previousRect = unClampedRect;
        }
    }

    Vector3 CalculateRectOffset(Rect clampedRect, Rect unclampedRect)
    {
        // Adds the left/bottom and right/top edge shifts: clamped x 0 with width 0.3 against
        // unclamped x -0.1 with width 0.4 gives 0.1 + 0 = 0.1, which is then multiplied by
        // width/height for x.
        var xColckwise = clampedRect.x - unclampedRect.x;
        var xAntiColckwise = (clampedRect.x + clampedRect.width) - (unclampedRect.x + unclampedRect.width);
        var yColckwise = clampedRect.y - unclampedRect.y;
        var yAntiColckwise = (clampedRect.y + clampedRect.height) - (unclampedRect.y + unclampedRect.height);
        var ratio = ((float)Screen.width/(float)Screen.height);
        var result = new Vector3((xAntiColckwise + xColckwise) * ratio, yAntiColckwise + yColckwise, 0);
        return result;
    }

    void OnDrawGizmos()
    {
        if (corner1 == null || corner2 == null)
        {
            return;    
        }

        // The outline uses the raw corner x and y values with z at zero.
        var p00 = new Vector3(corner1.position.x, corner1.position.y);
        var p11 = new Vector3(corner2.position.x, corner2.position.y);
        var p01 = new Vector3(corner1.position.x, corner2.position.y);
        var p10 = new Vector3(corner2.position.x, corner1.position.y);
    
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(p00, p01);
        Gizmos.DrawLine(p01, p11);
        Gizmos.DrawLine(p11, p10);
        Gizmos.DrawLine(p10, p00);
    }
}
