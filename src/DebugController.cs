/*
 * Static debug switches, each a property whose getter returns a constant false, so turning one on
 * means editing its getter.
 */
using UnityEngine;

public class DebugController : SceneController
{
	public static bool areMiniGameAreaAttackHelpersActive { get {return false;} }
	public static bool areMiniGameDamageNotifiersActive { get {return false;} }

	public static bool areMiniGameDebugOptionsActive {get{return false;}}

	public static bool USE_CHAMPIONS_ALTERNATE_CONTROLS { get{ return false; } }

	public static bool SHOW_ERROR_WHEN_FINDING_NOT_LOCALIZED_STRING { get{ return false; } }
    
    public static bool showMinigameLevelId { get{ return false; } }
}
