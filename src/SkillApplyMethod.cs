using UnityEngine;

/// <summary>
/// Used to set the method that a skill must be applied in the UI Scene
/// </summary>
public enum SkillApplyMethod 
{
	/// <summary>
	/// AUTO is 0 and the default; values 0 to 3 follow declaration order, and reordering renumbers
	/// them.
	/// </summary>
	AUTO, 			//Applied when player tap the skill in the BottomPanel of the scene 
	INSTANT,		//Applied instantly when dropped in the playing area (On every tap and drag)
	DOUBLE_TAP,		//Applied when the player tap this skill over the playing area twice (not checking if dropped in the correct place)
	DRAGGABLE		//Applied when the player drag the instantiated skill and drop it in the correct spot. (Not targetting necessarily)
}
