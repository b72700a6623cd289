using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

/// <summary>
/// Follows navmesh paths to the target, attacking once in interact range and on path colliders.
/// </summary>
public class PathfinderWalkBehaviour : BaseWalkBehaviour
{
	/// <summary>
	/// Paths are recomputed at most about three times per second.
	/// </summary>
	protected const float TIME_BETWEEN_PATH_UPDATES_SECS = 0.35f;

	public List<Vector2> currentPath = null;

	protected float lastPathUpdateTime = 0f;

	public PathfinderWalkBehaviour(EnemyEntity _self) : base(_self)
	{
		var walkModule = self.walkModule as PathfindingWalkingModule;
		walkModule.SetPathfinderWalkBehaviour(this);
	}

	public override void UpdateBehaviour()
	{
		UpdatePath();

		// Standing inside range is not enough; the unit must also be on the path colliders to
		// attack.
		if (self.targetCharacter != null && self.IsInInteractRange(self.targetCharacter) && DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(self.position2D))
		{
			if (self.canAttack)
			{
				self.Attack();
			}
			else
			{
				self.PlayAnimation(BaseAssetController.AnimationId.idle);
			}
		}
		else if (currentPath != null)
		{
			self.PlayAnimation(BaseAssetController.AnimationId.run);
			self.UpdateWalking(true);
		}
		else
		{
			self.PlayAnimation(BaseAssetController.AnimationId.idle);
		}
	}

	public void UpdateEscape()
	{
		if (currentPath != null)
		{
			if (currentPath.Count > 0)
			{
				self.PlayAnimation(BaseAssetController.AnimationId.run);
				self.UpdateWalking(true);
			}
			else
			{
				currentPath = null;
			}
		}

		// A finished or missing path makes the unit escape.
		if (currentPath == null)
		{
			self.Escape(true);
		}
	}

	protected void UpdatePath()
	{
		if (self.targetCharacter == null)
		{
			currentPath = null;
			return;
		}

		if (currentPath != null && currentPath.Count == 0)
		{
			//Recalculate path immediatly
			currentPath = null;
		}

		//Dont update path too often
		if (lastPathUpdateTime + TIME_BETWEEN_PATH_UPDATES_SECS > Singleton<MiniGameRealTime>.instance.time)
			return;
		lastPathUpdateTime = Singleton<MiniGameRealTime>.instance.time;

		//Dont update path when target is near
		if (self.IsInInteractRange(self.targetCharacter) && DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(self.position2D))
			return;

		// The path is dropped when its last point no longer matches the target's position, so a
		// moved target forces a new path.
		if ((currentPath != null && currentPath[currentPath.Count - 1] != self.targetCharacter.position2D)) {
			currentPath = null;
		}

		if (currentPath != null)
			return;

		//Calculate path (this computation is not time limited)
		SetPath(self.targetCharacter.position2D);

		//If the path is still null then we are stuck in the position
		//We need to recalculate the position
		if (currentPath == null)
		{
			//Try Recalculate position
			if (self.targetCharacter.CorrectPosition())
			{
				//Recalculate the path again
				SetPath(self.targetCharacter.position2D);
			}
		}
	}

	/// <summary>
	/// Leaves currentPath null when no walkable path exists; then it tries once more after
	/// correcting its own position, and finally just faces the destination.
	/// </summary>
	public void SetPath(Vector2 destinationPos)
	{
		currentPath = NavMesh2D.GetSmoothedPath(self.position2D, destinationPos);

		//Either the distance is not walkable or it is the same position as we are now.
		if (currentPath != null && currentPath.Count == 0)
		{
			currentPath = null;
		}

		//If the path is still null then we are stuck in the position
		//We need to recalculate the position
		if (currentPath == null && self.CorrectPosition())
		{
			Log.Warning("PathfinderWalkBehaviour.SetPath: Position Corrected");
			currentPath = NavMesh2D.GetSmoothedPath(self.position2D, destinationPos);
			if (currentPath != null && currentPath.Count == 0)
			{
				currentPath = null;
			}
		}

		if (currentPath == null)
		{
			self.FaceTowards(destinationPos);
		}
	}
}
