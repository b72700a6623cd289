/*
 * Adds nothing to ScopeSkillComponent and uses its inherited entity list.
 */
using BridaFen.Common.Singleton;

public class RangeScopeSkillComponent : ScopeSkillComponent
{

}
