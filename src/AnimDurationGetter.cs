/*
 * Holds a spawn animation duration and a total animation duration that stays -1 until something
 * assigns it.
 */
using UnityEngine;
using ExtensionsUtils;

public class AnimDurationGetter : MonoBehaviour {

    private float totalAnimDuration = -1;
    public float spawnAnimDuration = 1f;

    public float TotalAnimDuration {
        get { return totalAnimDuration; }
        set { totalAnimDuration = value; }
    }
}
