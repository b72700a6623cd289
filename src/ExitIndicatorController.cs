/*
 * Orients an exit marker on the map and plays its particles when an enemy enters the child
 * trigger. Start links the child listener back to this controller.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExitIndicatorController : MonoBehaviour {

	public Transform exitTransformer;
	public List<ParticleSystem> particles;

	void Start()
	{
		//fixed rotation x, face player
		transform.localRotation = Quaternion.Euler(-45f, 0f, 0f);

		ExitIndicatorColliderListener colliderListener = GetComponentInChildren<ExitIndicatorColliderListener>();
		colliderListener.target = this;
	}

	public void PlayParticles()
	{
		foreach(ParticleSystem ps in particles)
		{
			ps.Play();
		}
	}

	public void FaceTowards(Vector2 direction)
	{
		// The y component is scaled by 1/sin(45°) before atan2. Direction (1, 1) becomes (1,
		// 1.414), about 54.7°, which is applied as a Y rotation of -54.7°.
		float rotation = Mathf.Atan2(direction.y / Mathf.Sin(Mathf.PI / 4f), direction.x);
		exitTransformer.localRotation = Quaternion.Euler(0f, -Mathf.Rad2Deg*rotation ,0f);
	}
}

public class ExitIndicatorColliderListener: MonoBehaviour
{
	public ExitIndicatorController target;
    private void OnTriggerEnter(Collider other)
    {
		EntityReference entReferece=other.GetComponent<EntityReference>();
		if(entReferece==null)
		{
			return;
		}	
		if(entReferece.entity.team!=Entity.TEAM.ENEMY)
		{
			return;
		}            
    	target.PlayParticles();
    }
}
