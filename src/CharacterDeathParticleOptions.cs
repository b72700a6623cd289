using UnityEngine;

public class CharacterDeathParticleOptions : MonoBehaviour
{
	public bool shouldFollowTransform = false;
	public bool shouldAttachTransform = false;
	public Transform transformProperty = null;

	private CharacterParticles particles = null;

	/// <summary>
	/// Attaching takes precedence over following; both need transformProperty set.
	/// </summary>
	public void ExecuteConfig(GameObject deathParticle)
	{
		// if we need particles to attach to something, attach the particles
		if (shouldAttachTransform && transformProperty != null)
		{
			// Parenting makes the particles move with the transform and get destroyed along with
			// it.
			deathParticle.transform.parent = transformProperty;
		}
		// if we need particles to follow to something, add a follower
		else if (shouldFollowTransform && transformProperty != null)
		{
			var follower = deathParticle.AddComponent<StaticFollower>();
			follower.objectToFollow = transformProperty;
		}
	}
}
