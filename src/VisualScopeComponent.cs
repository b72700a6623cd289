/*
 * Base for scopes that can be shown to the player. ShowScope and ShowDistanceLimit are hooks for
 * subclasses, UpdateScope turns the visualizer toward the mouse, and HideScope removes what was
 * shown.
 */
using UnityEngine;

public class VisualScopeComponent : ScopeSkillComponent
{
    protected ScopeVisualizer scopeVisualizer;
    protected GameObject distanceLimitDisplay;

    public virtual void ShowDistanceLimit(){}

    public virtual void ShowScope () 
    {}

    public virtual void UpdateScope()
    {
        // The look target keeps the mouse's x and y but the visualizer's own z, so the visualizer
        // turns only within its plane, with negative z as up.
        if(scopeVisualizer != null)
            scopeVisualizer.gameObject.transform.LookAt(Vector3.Scale(DisposableSingleton<InputManager>.instance.mousePositionWorld, Vector3.one - Vector3.forward) + (Vector3.forward * scopeVisualizer.transform.position.z), - Vector3.forward);
    }
    
    public virtual void HideScope() 
    {
        // The distance-limit display is removed at once; the visualizer is destroyed after 0.3
        // seconds through Hide.
        if(distanceLimitDisplay != null)
            Object.Destroy(distanceLimitDisplay);

        if(scopeVisualizer != null)
            scopeVisualizer.Hide(0.3f);
        else 
            Log.Debug(this.gameObject, "ScopeVisualizer is null, is this right?");
    }
}
