/*
 * Sizes and tints a circular range marker for an area skill. Setup picks a colour from the
 * mission's force side. It then either places a child range-detector mesh or, if there is none,
 * scales the object's own sprite. Show does nothing, so all the work happens in Setup.
 */
using UnityEngine;

public class AreaScopeVisualizer : ScopeVisualizer
{
    public void Setup(float radius)
    {
        // Without a MiniGameManager instance the side is NONE, which falls through to the grey
        // default.
        var forceSide = DisposableSingleton<MiniGameManager>.instance != null ? DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.missionDm.forceSide : ForceSide.NONE;

        Color color;

        switch(forceSide)
        {
            case ForceSide.LIGHT_SIDE: color = Color.blue; break;
            case ForceSide.DARK_SIDE: color = Color.cyan; break;
            default: color = Color.grey; break;
        }

        // Only the mesh path applies the chosen colour; the sprite path keeps its own.
        var rangeDetectorComponent = GetComponentInChildren<RangeDetectorPrefabComponent>();
        if(rangeDetectorComponent != null)
        {
            rangeDetectorComponent.gameObject.transform.localPosition = Vector3.zero;
            var position = rangeDetectorComponent.gameObject.transform.position;
            // After the local position is reset, the mesh is shifted 100 units along world z and
            // then tilted 45 degrees about x.
            position.z += 100;

            rangeDetectorComponent.gameObject.transform.rotation = Quaternion.Euler(45, 0, 0);
            rangeDetectorComponent.gameObject.transform.position = position;

            // The scale is the diameter: a radius of 3 gives a scale of 6 on every axis.
            rangeDetectorComponent.gameObject.transform.localScale = Vector3.one * radius * 2;

            rangeDetectorComponent.rangeDetectorMeshRenderer.material.color = color;
        }
        else
        {
            var uisprite = GetComponent<UISprite>();

            var localScale = uisprite.transform.localScale;
            // The sprite's existing x and y scale are multiplied, not replaced, so a radius of 2
            // doubles them.
            localScale.x *= radius;
            localScale.y *= radius;

            uisprite.transform.localScale = localScale;
            uisprite.transform.rotation = Quaternion.Euler(45, 0, 0);
        }
    }

    public override void Show()
    {
    }
}
