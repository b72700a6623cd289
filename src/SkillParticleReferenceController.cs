/*
 * Snaps each paired particle object to its reference transform's position with zero rotation, then
 * activates it. Deactivation only hides the particles and leaves them where they were, so every
 * activation re-places them first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillParticleReferenceController : MonoBehaviour
{
	[System.Serializable]
	public class ParticlePair
	{
		public Transform positionTransform;
		public GameObject particle;	
	}
	
	public List<ParticlePair> particles = new List<ParticlePair>();

	public void ActivateParticles ()
	{
		foreach (ParticlePair pair in particles)
		{
			pair.particle.transform.position = pair.positionTransform.position;
			pair.particle.transform.rotation = Quaternion.Euler(0, 0, 0);
			pair.particle.SetActive(true);
		
		}
	}

	public void DeactivateParticles ()
	{
		foreach (ParticlePair pair in particles)
		{
			pair.particle.SetActive(false);
		}
	}
}
