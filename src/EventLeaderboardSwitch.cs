/*
 * Two-state switch: SetActive(true) shows onSprite and SetActive(false) shows offSprite, one at a
 * time.
 */
using UnityEngine;

public class EventLeaderboardSwitch : MonoBehaviour
{
    public GameObject onSprite;
    public GameObject offSprite;
    
    public void SetActive(bool active)
    {
        onSprite.SetActive(active);
        offSprite.SetActive(!active);
    }
}
