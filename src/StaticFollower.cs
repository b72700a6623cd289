/*
 * Copies the target's world position onto this object every frame, edit mode included, leaving
 * rotation untouched.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StaticFollower : MonoBehaviour
{
    public Transform objectToFollow;

	void Update()
	{
        if (objectToFollow == null)
        {
            return;
        }

        transform.position = objectToFollow.position;
	}
}
