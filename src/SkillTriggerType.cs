/// <summary>
/// When a skill fires.
/// </summary>
public enum SkillTriggerType
{
	MANUAL,
	ONHIT,
	BEGIN_MISSION,
	END_MISSION,
	HP_BASED,
	TIME_BASED,
	ONSPAWN,
	ONBATTLE
}
