using UnityEngine;

/// <summary>
/// The burst of event points dropped by an arena enemy; Init plays every particle system in it
/// from the start.
/// </summary>
public class EPDropParticlesBehaviour : MonoBehaviour
{
	public void Init()
	{
		foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true))
		{
			particles.gameObject.SetActive(true);
			particles.Play();
		}
	}
}
