/*
 * Shows the crowd props for the current arena bracket and animates them. Start waits until the
 * rule book exists, then hooks the mission intro and normal wave spawn events. When the intro
 * plays, Initialize turns on the intro and in-game tier containers whose bracket matches and
 * collects their crowd members. It turns off non-matching containers unless the same container is
 * already active for the bracket. Once the mission starts the intro containers are switched off,
 * and each normal wave spawn makes every collected in-game crowd member stand.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventArenaCrowdController : MonoBehaviour
{
    /// <summary>
    /// Serializable so tiers can be set in the inspector arrays; crowdGuys is refilled at runtime
    /// from the container's children.
    /// </summary>
    [Serializable]
    public struct TierDefinition
    {
        public Bracket          bracket;
        public GameObject       container;
        public CrowdGuyController[] crowdGuys;
    }

    public TierDefinition[]                          introTiersConfig;
    public TierDefinition[]                          inGameTiersConfig;

    List<TierDefinition>                             activeIntroTiersConfig;
    List<TierDefinition>                             activeInGameTiersConfig;

    IEnumerator Start()
    {
        // Polls once per frame until the rule book exists, since its events can't be hooked before
        // then.
        while (MiniGameManager.instance.ruleBook == null)
        {
            yield return null;
        }

        MiniGameManager.instance.ruleBook.onPlayMissionIntro += Initialize;
        MiniGameManager.instance.ruleBook.onNormalWaveSpawn  += OnWaveStart;
    }

    public void Initialize()
    {
        EventArenaMissionController.instance.onMissionStarted += HandleonMissionStarted;

        activeIntroTiersConfig = new List<TierDefinition>();
        activeInGameTiersConfig = new List<TierDefinition>();

        Bracket currentBracket = EventArenaMissionController.instance.currentBracket;

        for (int i = 0, size = introTiersConfig.Length; i < size; i++)
        {
            if (introTiersConfig[i].bracket == currentBracket)
            {
                introTiersConfig[i].container.SetActive(true);
                // TierDefinition is a struct, so the crowd list is written through the array
                // element before that copy is added to the active list; passing true includes
                // inactive children.
                introTiersConfig[i].crowdGuys = introTiersConfig[i].container.GetComponentsInChildren<CrowdGuyController>(true);
                activeIntroTiersConfig.Add(introTiersConfig[i]);
            }
            else
            {
                //out bracket
                if (activeIntroTiersConfig.FindIndex(s => s.container == introTiersConfig[i].container) == -1)
                {
                    // A container shared by several tiers stays on if an earlier matching tier
                    // already turned it on; with tiers [GOLD:A, SILVER:A] and bracket GOLD, A
                    // stays active.
                    introTiersConfig[i].container.SetActive(false);
                }
            }
        }

        for (int i = 0, size = inGameTiersConfig.Length; i < size; i++)
        {
            if (inGameTiersConfig[i].bracket == currentBracket)
            {
                inGameTiersConfig[i].container.SetActive(true);
                inGameTiersConfig[i].crowdGuys = inGameTiersConfig[i].container.GetComponentsInChildren<CrowdGuyController>(true);
                activeInGameTiersConfig.Add(inGameTiersConfig[i]);
            }
            else
            {
                //out bracket
                if (activeIntroTiersConfig.FindIndex(s => s.container == inGameTiersConfig[i].container) == -1)
                {
                    inGameTiersConfig[i].container.SetActive(false);
                }
            }
        }
    }
    
    void HandleonMissionStarted()
    {
        // Unsubscribes first, so the intro containers are switched off only on the first
        // missionStarted notification.
        EventArenaMissionController.instance.onMissionStarted -= HandleonMissionStarted;
        TurnOffIntroContainers();
    }

    void TurnOffIntroContainers()
    {
        for (int i = 0, size = activeIntroTiersConfig.Count; i < size; i++)
        {
            activeIntroTiersConfig[i].container.SetActive(false);
        }
    }

    public void OnWaveStart(Wave wave)
    {
        // activeInGameTiersConfig is created only in Initialize, so this expects the intro to have
        // played before the first normal wave.
        foreach (TierDefinition tierDefinition in activeInGameTiersConfig)
        {
            foreach (CrowdGuyController crowdGuy in tierDefinition.crowdGuys)
            {
                crowdGuy.PlayStandAnimation();
            }
        }
    }

}
