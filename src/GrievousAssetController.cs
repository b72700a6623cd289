/*
 * Adds a second set of light sabers that is visible only while the alternate animation set is
 * active. They are hidden on Awake, shown when switching to the alternate set and hidden again on
 * reset. Each toggle runs after the base call has written the animator's set parameter.
 */
using UnityEngine;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class GrievousAssetController : Character3DAssetController
{
    public List<GameObject> secondaryLightSabers;

    protected override void Awake()
    {
        base.Awake();

        foreach (var secondaryLightSaber in secondaryLightSabers)
        {
            secondaryLightSaber.SetActive(false);
        }
    }

    protected override void SetAlternateAnimationSetInternal()
    {
        base.SetAlternateAnimationSetInternal();
        foreach (var secondaryLightSaber in secondaryLightSabers)
        {
            secondaryLightSaber.SetActive(true);
        }
    }

    protected override void ResetAnimationSetInternal()
    {
        base.ResetAnimationSetInternal();
        foreach (var secondaryLightSaber in secondaryLightSabers)
        {
            secondaryLightSaber.SetActive(false);
        }
    }
}
