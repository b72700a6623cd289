/*
 * Attaches an integer star index to a GameObject for other scripts to read.
 */
using UnityEngine;

public class RateStarIndex : MonoBehaviour {
	public int starIndex;
}
