/*
 * Contract for a controller with an Initialize step and an End step.
 */
using UnityEngine;

public interface IEventArenaBaseController 
{
	void Initialize();
	void End();
}
