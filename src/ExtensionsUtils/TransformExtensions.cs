/*
 * Rotates a transform about the z axis so that its positive x axis points at the target in the XY
 * plane.
 */
using UnityEngine;
 
namespace ExtensionsUtils {
    public static class TransformExtensions {
        public static void LookAt2D(this Transform transform, Vector3 target) {
            float angle = Mathf.Atan2(target.y - transform.position.y, target.x - transform.position.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }
}
