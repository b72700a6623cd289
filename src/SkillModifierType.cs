/// <summary>
/// Skill stat modifiers; HP is zero, and position sets each value.
/// </summary>
public enum SkillModifierType
{
	HP,
	ATTACK_DAMAGE,
	ATTACK_SPEED,
	MOVEMENT_SPEED,
	CREDITS
}
