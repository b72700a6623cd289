/*
 * Enemy that keeps running like an escaping walker while attacking any target whenever allowed,
 * with attack animations skipped so the run animation continues.
 */
using UnityEngine;

public class EscapeAttackerWalkBehaviour : EscapeWalkBehaviour
{
	public EscapeAttackerWalkBehaviour(EnemyEntity _self) : base(_self)
	{
		foreach (InteractAction action in self.actionList)
		{
			var attackAction = action as AttackAction;
			if (attackAction != null)
			{
				attackAction.skipAnimation = true;
			}
		}
	}

	public override void UpdateBehaviour()
	{
		if (self.targetCharacter != null && self.canAttack)
		{
			self.Attack();
		}

		base.UpdateBehaviour();
	}
}
