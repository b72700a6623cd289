/*
 * Prefab references and the bullet size that character and debris code read for shots, hits and
 * death effects.
 */
using UnityEngine;

public class CharacterParticles : MonoBehaviour 
{
	public GameObject bulletProjectile;
	[Tooltip("How large is the bullet prefab? in unity units")]
	public float bulletProjectileSize;
	public GameObject bulletShotFlash;
	public GameObject bulletHitFlash;
	public GameObject deathParticle;
	public GameObject pulseAsset;
	public GameObject onBulletShotSelfParticle;
}
