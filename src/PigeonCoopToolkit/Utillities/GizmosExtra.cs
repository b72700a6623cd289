/*
 * Gizmo helpers that draw a circle as a polygon of line segments, and a line ending in a
 * two-stroke arrowhead.
 */
using UnityEngine;

namespace PigeonCoopToolkit.Utillities
{
    public static class GizmosExtra
    {
        public static void GizmosDrawCircle(Vector3 position, Vector3 up, float size, int divisions)
        {
            // The start vector is up times size, rotated 90° about x, so up (0,1,0) starts at
            // (0,0,size). Each step then turns it by 360 / divisions about up; with 4 divisions
            // this draws a square.
            Vector3 xDir = Quaternion.Euler(90, 0, 0) * (up * size);
            for (int i = 0; i < divisions; i++)
            {
                Vector3 xDir2 = Quaternion.AngleAxis(360f / divisions, up) * xDir;
                Gizmos.DrawLine(position + xDir, position + xDir2); 
                xDir = xDir2;
            }
        }

        public static void GizmosDrawArrow(Vector3 from, Vector3 to, float arrowSize)
        {
            Gizmos.DrawLine(from, to);
            Vector3 arrowDir = to - from;
            arrowDir = arrowDir.normalized * arrowSize;
            // The two strokes are the reversed direction turned ±45° about z, so the arrowhead
            // lies in the xy plane.
            Gizmos.DrawLine(to, to - Quaternion.Euler(0, 0, 45) * arrowDir);
            Gizmos.DrawLine(to, to - Quaternion.Euler(0, 0, -45) * arrowDir);
        }
    }
}
