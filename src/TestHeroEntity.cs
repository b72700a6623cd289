/*
 * Minimal player hero with fixed stats and no asset, sounds or interaction data. Its own Update is
 * empty, targets are assigned by hand through SetTarget, and both range checks accept any
 * character. Initialize puts it on the player team. Die plays the death particle and animation,
 * then returns to idle instead of removing the hero, so it can be reused after dying.
 */
using UnityEngine;

public class TestHeroEntity : HeroEntity
{
    /// <summary>
    /// No data model backs this hero.
    /// </summary>
    public override IInteracterDM interacterDM => null;

    protected override float normalAttackBulletSpeed => 400f;

    public override float accuracy => ClientDataModel.current.entitiesControlVarsDM.defaultAccuracy;

    public override float armorPenetration => 0f;

    public override float shieldPenetration => 0f;

    public override AttackSoundDM onStartNormalAttackSoundDM => null;

    public override AttackSoundDM onStartSpecialAttackSoundDM => null;

    public override AttackSoundDM onFireNormalAttackSoundDM => null;

    public override AttackSoundDM onFireSpecialAttackSoundDM => null;

    public override AttackSoundDM onHitNormalAttackSoundDM => null;

    protected override float specialAttackBulletSpeed => 400f;

    protected override string assetName => null;

    /// <summary>
    /// No asset bundle is loaded.
    /// </summary>
    protected override int bundleId => -1;

    public override float detectionRange => 1000f;
    /// <summary>
    /// Zero speed keeps the hero in place.
    /// </summary>
    public override float movementSpeed => 0f;
    public override float attackSpeed => 1f;
    public override float hpRegenerationRate => 0f;
    public override float armor => 0f;
    public override int shield => 0;
    /// <summary>
    /// The remaining stats are fixed: 100 hp, no armor, shield, dodge, criticals or damage, and one
    /// attack per unit of attack speed.
    /// </summary>
    public override float dodge => 0;
    public override float criticalChance => 0f;
    public override float criticalDamage => 0f;
    public override Collider tapCollider => null;
    public override bool useAutoAttack => true;
    public override float disengageTime => 0f;
    public override int maxHp => 100;
    public override int attackDamage => 0;

    public void Initialize()
    {
        // Team must be set before enemies or targeting code treat this hero as a player unit.
        this.team = TEAM.PLAYER;
    }

    /// <summary>
    /// Overridden with an empty body, so the base per-frame logic does not run.
    /// </summary>
    protected override void Update()
    {
    }

    public void SetTarget(EnemyEntity enemy)
    {
        // Writes the targetCharacter member directly; no range or visibility check is made first.
        targetCharacter = enemy;
    }

    public override bool IsInInteractRange(CharacterEntity targetCharacter)
    {
        return true;
    }

    public override bool IsInVisibilityRange(CharacterEntity targetCharacter)
    {
        return true;
    }

    /// <summary>
    /// Does not call the base Die: after the death animation ends, idle is played again and the
    /// hero stays in the scene.
    /// </summary>
    public override void Die(bool playDeathAnimation = true)
    {
        PlayDeathParticle();
        base.PlayAnimation(BaseAssetController.AnimationId.death, (bool didAnimationFinish) =>
        {
            base.PlayAnimation(BaseAssetController.AnimationId.idle, null, null, maxMovementSpeedValue, false);
        }, null, maxMovementSpeedValue, false);
    }
}
