/*
 * Shows one of two GameObjects for a ForceSide: both start hidden in Awake, and Configure
 * activates the dark or light object for forceSide, swapped when InvertFaction is set.
 */
using UnityEngine;

public class ShowAsSelectedFaction : MonoBehaviour {

    public GameObject DarkSideGo;
    public GameObject LightSideGo;
    public ForceSide forceSide;
    public bool InvertFaction = false;

    void Awake()
    {
        DarkSideGo.SetActive(false);
        LightSideGo.SetActive(false);
    }

    void Configure()
    {
        ForceSide faction = forceSide;

        // Only the two named sides are swapped; any other value passes through unchanged.
        if (InvertFaction == true)
        {
            switch(forceSide)
            {
                case ForceSide.DARK_SIDE:
                    faction = ForceSide.LIGHT_SIDE;
                    break;
                case ForceSide.LIGHT_SIDE:
                    faction = ForceSide.DARK_SIDE;
                    break;
            }
        }

        // A value other than LIGHT_SIDE or DARK_SIDE matches no case and leaves both objects as
        // they were.
        switch (faction)
        {
            case ForceSide.LIGHT_SIDE:
                DarkSideGo.SetActive(false);
                LightSideGo.SetActive(true);
                break;
            case ForceSide.DARK_SIDE:
                DarkSideGo.SetActive(true);
                LightSideGo.SetActive(false);
                break;
        }
    }
}
