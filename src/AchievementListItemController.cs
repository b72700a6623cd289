/*
 * Shows one achievement as a list row. Configure stores the achievement, makes the row clickable
 * only when one is given, lights the matching trophy-type container and resets the background to
 * off.
 */
using System;
using UnityEngine;

public class AchievementListItemController : MonoBehaviour {

    public GameObject backgroundOn;
    public GameObject backgroundOff;
    public GameObject[] typeContainers;

    private AchievementDM _achievement;
    public AchievementDM achievement
    {
		get { return _achievement; }
    }

    public void Configure(AchievementDM ach)
    {
        _achievement = ach;
        collider.enabled = ach != null;

        var values = Enum.GetValues(typeof (TrophyType)) as TrophyType[];
        // Containers map to TrophyType values by index order, and any extra entries on either side
        // are ignored. With a null achievement every container is hidden.
        for(var i = 0; i < typeContainers.Length && i < values.Length; i++)
        { 
            typeContainers[i].SetActive(ach != null && ach.trophyType == values[i]);
        }

        SetBackground(false);
    }
    public void SetBackground(bool active)
    {
        backgroundOn.SetActive(active);
        backgroundOff.SetActive(!active);
    }

}
