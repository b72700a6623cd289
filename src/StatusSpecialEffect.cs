/// <summary>
/// The visual a status shows around the character: an aura (armor, damage, speed), a bounty mark
/// or a damage-over-time effect.
/// </summary>
public enum StatusSpecialEffect
{
	/// <summary>
	/// NONE is 0, so a status with no special effect shows none.
	/// </summary>
	NONE,
	AURA_ARMOR,
	AURA_DAMAGE,
	AURA_SPEED,
	BOUNTY,
	DOT,
	DOT2
}
