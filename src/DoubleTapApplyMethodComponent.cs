/*
 * Replaces the end-tap step with a target check. The tapped world point must lie on a path
 * collider and a 2D navmesh node must be found near it; otherwise a ground cross is shown and the
 * skill is canceled. On a valid point the skill receives that position as SkillParams and a
 * reinforcement cross is shown. The skill then executes, and the base handler detaches input and
 * raises OnEnd.
 */
using UnityEngine;
using PigeonCoopToolkit.Navmesh2D;

public class DoubleTapApplyMethodComponent : ApplyMethodComponent {

	protected override void HandleonEndTap() {

        NavMesh2DBehaviour navMesh =
            NavMesh2D.GetNavMeshObject();

        NavMesh2DNode navMeshNode = null;
        if (navMesh != null)
            navMeshNode = navMesh.ClosestNodeTo(DisposableSingleton<InputManager>.instance.mousePositionWorld2D);

        // A missing navmesh leaves navMeshNode null, which counts as off the path.
        bool isOnPath =
            DisposableSingleton<InputManager>.instance.CollidesWithPathColliders(DisposableSingleton<InputManager>.instance.mousePositionWorld2D)
            && navMeshNode != null;
        
        if(!isOnPath) {
            Log.Debug("Cancel skill -- ");
            DisposableSingleton<UIManager>.instance.ShowGroundCross(DisposableSingleton<InputManager>.instance.mousePositionWorld2D);
            // CancelSkill detaches input, raises OnCancel and destroys the skill, hence the
            // immediate return.
            CancelSkill();
            return;
        }
        // Set before Execute so position-based scopes such as MousePositionScopeSkillComponent can
        // read the tapped point.
        skill.skillParams = new SkillParams(DisposableSingleton<InputManager>.instance.mousePositionWorld2D);
        DisposableSingleton<UIManager>.instance.ShowReinforcementCross(DisposableSingleton<InputManager>.instance.mousePositionWorld2D);
		skill.Execute();
		base.HandleonEndTap ();
	}
}
