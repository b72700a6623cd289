/*
 * Per-frame walk logic for an enemy: with a target it attacks when allowed or idles, otherwise it
 * runs and walks; subclasses override movement, direction flags and updates.
 */
using UnityEngine;

public class BaseWalkBehaviour
{
	protected EnemyEntity self;

	public BaseWalkBehaviour(EnemyEntity _self)
	{
		self = _self;
	}

	public virtual bool canMove
	{
		get
		{
			return self.targetCharacter == null;
		}
	}

	public virtual bool shouldChangeDirection
	{
		get
		{
			return true;
		}
	}

	public virtual void UpdateBehaviour()
	{
		if (self.targetCharacter != null)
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
		else
		{
			self.PlayAnimation(BaseAssetController.AnimationId.run);
			self.UpdateWalking(true);
		}
	}
}
