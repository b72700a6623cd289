/*
 * Waits for the client to come online and maps the inspector-chosen tutorial type to a tutorial id
 * string. It then shows or hides its own GameObject based on whether the tutorial-state singleton
 * reports that id's step as completed. ShowDynamicTutorial asks the same singleton to open the
 * pop-up for the stored id on the configured force side. OnEnable restarts the setup coroutine
 * when no id has been stored yet.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using Holoville.HOTween;
using UnityEngine;

public class DynamicTutorialButtonController : MonoBehaviour
{
    public enum DynamicTutorialType
    {
        PREBATTLE_DIFFICULTY,
        PREBATTLE_SCRAPS,
        USER_RANK,
        CHAMPION_BADGES,
        TOWERS,
        INVENTORY,
        LOCKED_PERKS,
        PREBATTLE_RAID
    }

    public DynamicTutorialType dynamicTutorialType;
    public ForceSide forceSide;
    string dmId;

    /// <summary>
    /// Start runs as a coroutine, so dmId is only assigned after WaitForOnline finishes;
    /// ShowDynamicTutorial called before that passes a null id.
    /// </summary>
    IEnumerator Start()
    {
        yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

        switch (dynamicTutorialType)
        {
            case DynamicTutorialType.PREBATTLE_DIFFICULTY:
                dmId = "DT_ChangeDifficulty";
                break;
            case DynamicTutorialType.PREBATTLE_SCRAPS:
                dmId = "DT_IncreaseScraps";
                break;
            case DynamicTutorialType.USER_RANK:
                dmId = "DT_GainPlayerRank";
                break;
            case DynamicTutorialType.CHAMPION_BADGES:
                dmId = "DT_PromoteRarity";
                break;
            case DynamicTutorialType.TOWERS:
                dmId = "DT_TowerRelics";
                break;
            case DynamicTutorialType.INVENTORY:
                dmId = "DT_SellItem";
                break;
            case DynamicTutorialType.LOCKED_PERKS:
                dmId = "DT_LockedRarity";
            break;
            case DynamicTutorialType.PREBATTLE_RAID:
                dmId = "DT_Raid";
            break;
            // Leaves dmId unassigned, so any unlisted type sends null to isStepCompleted.
            default:
                break;
        }

        // The button stays visible only when isStepCompleted returns true for the mapped id.
        gameObject.SetActive(Singleton<DynamicTutorialsState>.instance.isStepCompleted(dmId));
    }

    public void ShowDynamicTutorial()
    {
        Singleton<DynamicTutorialsState>.instance.ShowPopUp(dmId, forceSide);
    }

    void OnEnable()
    {
        // Deactivating a GameObject stops its coroutines, so if the button was disabled while
        // still waiting for online, dmId is still empty and setup must start again.
        if (string.IsNullOrEmpty(dmId))
            StartCoroutine(Start());
    }
}
