/*
 * Plays the executioner's animation and runs the interaction, along with extra skill particles,
 * when the animation's "execute" event fires. The coroutine then waits for the interaction to
 * complete if it asks for that, and finally for the animation callback.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Makes the InteracterEntity play an Animation and execute the interaction after a specifc time or animation callback
/// </summary>
public class AnimationAction : InteractAction
{
	#region Public Members
	public BaseAssetController.AnimationId animationId;
	#endregion

	public override IEnumerator ExecuteCoroutine(InteractTarget target, InteractExecution interactExecution)
	{
		bool waiting = true;
		// Caps the animation length in seconds: an attackSpeed of 2 gives 0.5.
		float maxDuration = 1f / executioner.attackSpeed;
		SWAnimationEvent eventInfo = new SWAnimationEvent() { 
			eventName = "execute", 
			cb = () => {
				interactExecution.Execute(target, executioner);
				executioner.assetController.ActivateAditionalSkillParticles();
			}
		};

		executioner.PlayAnimation(animationId, (bool animationDidFinished) => {
			waiting = false;
		}, eventInfo, maxDuration);
		if (interactExecution.ShouldWaitForExecution())
		{
			bool waitingToExecute = true;
			// The first completion swaps in a handler that turns the particles off on the
			// following completion, then releases the wait.
			interactExecution.onComplete	= () => {
				interactExecution.onComplete = () => {
					if(executioner != null)
						executioner.assetController.DeactivateAditionalSkillParticles();
				};
				waitingToExecute = false;
			};
			while (waitingToExecute)
			{
				yield return null;
			}
		}
		while (waiting)
		{
			yield return null;
		}
	}
}
