/*
 * Marker that holds the Resources name of the material PrefabInflator puts on its renderer.
 */
using UnityEngine;

public class PrefabMaterial : MonoBehaviour
{
	public string savedName;
}
