/*
 * Walk behaviour that ignores targets: it can always move, never changes direction, and runs every
 * update.
 */
using UnityEngine;

public class EscapeWalkBehaviour : BaseWalkBehaviour
{
	public EscapeWalkBehaviour(EnemyEntity _self) : base(_self)
	{
	}

	public override bool canMove
	{
		get
		{
			return true;
		}
	}

	public override bool shouldChangeDirection
	{
		get
		{
			return false;
		}
	}

	public override void UpdateBehaviour()
	{
		self.PlayAnimation(BaseAssetController.AnimationId.run);
		self.UpdateWalking(true);
	}
}
