/*
 * Inspector settings for the particle tester, kept as a singleton: which hero or enemy to load,
 * its level and rarity, the skill index and the opponent distance.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class ParticleTesterParams : DisposableSingleton<ParticleTesterParams> {
	public enum EntityType {
		Hero,
		Enemy
	}

	public string    characterId;
	public EntityType    entityType;

	[Range(0f, 10f)]
    public int skillIndex;

    [Range(1f, 255f)]
    public int level;

    [Range(1, 6)]
    public int rarityLevel;

    [Range(0, 500)]
    public int enemyDistance = 20;

    public bool damageNotifiers;
	public bool areaAttackSkillHelper;

    void Start () {
	
	}
}
