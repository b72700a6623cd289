/*
 * Marker that holds the Resources name of the font PrefabInflator assigns to its label.
 */
using UnityEngine;

public class PrefabFont : MonoBehaviour
{
	public string savedName;
}
