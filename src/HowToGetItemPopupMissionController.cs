/*
 * Fills one mission row of a how-to-get-item popup from a MissionItemLocation. When Execute is
 * called, it passes the stored mission and difficulty to the cb delegate, so Configure must run
 * first. The locked overlay, difficulty and rate are set even when the mission is null; the name,
 * force side, faction and planet art need the mission.
 */
using System;
using UnityEngine;
using BridaFen.Common.Singleton;

public class HowToGetItemPopupMissionController : MonoBehaviour
{
    public GameObject lockedContainer;
    public UILabel nameLabel;
    public UILabel rateLabel;
    public UILabel difficultyLabel;
    public PreBattleStarsController difficultyStars;
    public ForceFactionUIController factionSprite;
    public PrefabProxy planetProxy;

    public Action<MissionDM, int> cb;
    
    private MissionDM missionDM;
    private int difficulty;
    
    // Call this after instantiating the prefab.
    public void Configure(HowToGetItemPopupController.MissionItemLocation location)
    {
        // Cancels a planet asset load still running from an earlier Configure on this row, so the
        // older load cannot finish after the new one.
        StopAllCoroutines();
        
        missionDM = location.missionDM;
        difficulty = location.difficulty;
        
        // Available / Locked
        lockedContainer.SetActive(!location.available);

        // Difficulty
        difficultyLabel.SetLocalizationParameters(MissionUtils.LocalizeDifficulty(difficulty));
        difficultyStars.ShowStars(location.stars);
        
        // Rate
        rateLabel.SetLocalizationParameters(AppLocalization.instance.Get("HowToGet_" + location.priority));
        
        // Mission specifics
        if(missionDM == null)
        {
            Log.Warning("NULL MISSION!!!!!");
            // Returning here keeps the name, faction and planet from any earlier configuration,
            // and missionDM is now null, so Execute would pass null to cb.
            return;
        }
        WorldDM worldDM = missionDM.worldDM;
        gameObject.SetForceSide(missionDM.forceSide);
        nameLabel.SetLocalizationParameters(worldDM.name, missionDM.missionIndex);
        factionSprite.OnUpdateFaction(missionDM.faction);
        StartCoroutine(planetProxy.ChangeAssetCoroutine(worldDM.backgroundAssetName, worldDM.backgroundBundle));
    }
    
    public void Execute()
    {
        if(cb != null)
        {
            cb(missionDM, difficulty);
        }
    }
}
