/*
 * Trigger kinds for interactive elements; TAP, first at zero, is the default.
 */
using UnityEngine;

public enum InteractiveElementTrigger
{ 
	TAP,
	TIME,
	ONDEMAND,
	SPAM
}
