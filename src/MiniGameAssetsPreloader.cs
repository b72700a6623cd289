/*
 * Gathers every asset bundle entry a mini-game battle needs and preloads those bundles in one
 * batch. It then instantiates and destroys each hero and enemy skill effect prefab once, so they
 * are loaded before play. Initialize resets the shared lists and sets, and must run before
 * AssetsPreloadCoroutine, because the preload reads the manager it stores. The bundle phase runs a
 * series of Add collectors that append to assetsInfo and skillsToPreload. The skills are then
 * walked recursively through effects, statuses and spawned entities, with visited lists to stop
 * cycles. The cache phases run as nested coroutines, one asset at a time, and use the two cached
 * sets to expand each spawned entity once.
 */
using System;
using BridaFen.ABM;
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MiniGameAssetsPreloader : MonoBehaviour
{
  /* REFERENCES */
  private MiniGameManager _manager;

  /* VARS */
  private List<AssetBundleInfo> assetsInfo = new List<AssetBundleInfo>();
  /// <summary>
  /// Skills collected from champions, enemies, towers, tower spawns and revives. The list may hold
  /// repeats, which the skill walk filters through its processed list.
  /// </summary>
  private List<SkillDM> skillsToPreload = new List<SkillDM>();
  /// <summary>
  /// Spawn data models already expanded during the cache phase. HashSet.Add returning false is what
  /// stops a repeat expansion.
  /// </summary>
  private HashSet<SpawnEntityDM> cachedSpawns = new HashSet<SpawnEntityDM>();
  private HashSet<EnemyDM> cachedEnemySpawns = new HashSet<EnemyDM>();

  /* FUNCTIONS */

  public void Initialize()
  {
    // Stops any preload still running on this component before the fields are replaced. A running
    // coroutine reads the fields through this instance, so it would otherwise keep appending to
    // the fresh lists.
    StopAllCoroutines();
    assetsInfo = new List<AssetBundleInfo>();
    skillsToPreload = new List<SkillDM>();
    cachedSpawns = new HashSet<SpawnEntityDM>();
    cachedEnemySpawns = new HashSet<EnemyDM>();
    // The manager is captured here only. The bundle phase ends early if it is still null, so a
    // preload started without Initialize queues no bundle entries.
    _manager = MiniGameManager.instance;
  }

  /// <summary>
  /// The three phases run strictly in sequence, because each is yielded to completion before the
  /// next starts: bundle preload, then the hero skill cache, then the enemy skill cache. Callers
  /// should yield on this coroutine to know that the whole preload has finished.
  /// </summary>
  public IEnumerator AssetsPreloadCoroutine()
  {
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.AssetsPreloadCoroutine +");
    yield return StartCoroutine(PreloadAssetBundles());
    yield return StartCoroutine(CacheHeroSkillsCoroutine());
    yield return StartCoroutine(CacheEnemySkillsCoroutine(_manager.model.missionDefinition));
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.AssetsPreloadCoroutine -");
  }

  private IEnumerator PreloadAssetBundles()
  {
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.PreloadAssetBundles +");
    // Without a manager there is no mission, deck or world to read from, so the phase ends with
    // nothing queued.
    if (_manager == null)
    {
      Log.Info("[SWTD-6847] MiniGameAssetsPreloader.PreloadAssetBundles -");
      yield break;
    }

    // Each collector appends to assetsInfo, and some also append to skillsToPreload. The skill
    // list is expanded only at the step below, so any new skill source must be added above it.
    AddTowerSpotsAssets();
    AddDynamicTutorialAssets();
    AddChampionsAssets();
    AddEnemyAssets();
    AddTowersAssets();
    AddMissionReviveSkillsAssets();
    AddTerrainTapAssets();
    AddArenaMiniGameAssets();

    assetsInfo.AddRange(ExtractABInfoFromSkills(skillsToPreload));
    // Drops entries with bundle id -1 or no asset name. Several collectors add entries without
    // checking, such as the terrain tap, the tower decoration, enemy portraits and effect sounds.
    // Duplicate entries are not removed here.
    assetsInfo.RemoveAll(item => item.bundleId == -1 || string.IsNullOrEmpty(item.assetName));

    // The DateTime.Now readings around the batched call measure wall time for the debug log only.
    var startTime = DateTime.Now;
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.PreloadAssetBundles + preload");
    yield return StartCoroutine(AssetBundleManager.instance.PreloadAssetBundles(assetsInfo, true));
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.PreloadAssetBundles - preload");
    var endTime = DateTime.Now;

    Log.Debug("Assets preload finished. Took: {0}", (endTime - startTime).TotalMilliseconds);
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.PreloadAssetBundles -");
  }

  private void AddTowerSpotsAssets()
  {
    // The blocked tower spot asset is queued only in a challenge whose definition includes the
    // locked tower spots challenge type.
    if (_manager.IsPlayingEventOfType(SWTDEventType.CHALLENGE) &&
        _manager.model.challengeDm.GetChallengeTypeDM<LockedTowerSpotsChallengeTypeDM>() != null)
    {
      assetsInfo.Add(new AssetBundleInfo
      {
        assetName = ClientDataModel.current.generalConfigDM.blockedTowerSpotAssetName,
        bundleId = ClientDataModel.current.generalConfigDM.blockedTowerSpotBundleId
      });
    }

    // The tower decoration entry is added for every mission. An empty name or a -1 bundle is
    // removed by the filter after collection.
    assetsInfo.Add(_manager.GetTowerDecorationAssetBundleinfo());
  }

  private void AddDynamicTutorialAssets()
  {
    foreach (var tutorial in ClientDataModel.current.dynamicTutorialsDM.Values)
    {
      // The arena test comes first. In an arena, tutorials with the arena group key are queued
      // whether or not they are completed, and every other tutorial falls through to the mission
      // check.
      if (_manager.IsPlayingEventOfType(SWTDEventType.ARENA) &&
          tutorial.groupKey == ClientDataModel.current.arenaControlVarsDM.dynamicTutorialGroupKey)
      {
        foreach (var popup in tutorial.popups)
        {
          // Only popups that name an asset add an entry.
          if (!string.IsNullOrEmpty(popup.assetName))
          {
            assetsInfo.Add(new AssetBundleInfo {assetName = popup.assetName, bundleId = popup.bundleId});
          }
        }
      }
      else if (tutorial.darkside_missionId == _manager.missionDM.id ||
               tutorial.lightside_missionId == _manager.missionDM.id)
      {
        // Tutorials tied to this mission on either faction side are skipped once
        // DynamicTutorialsState reports their step as completed.
        if (DynamicTutorialsState.instance.isStepCompleted(tutorial.id))
        {
          continue;
        }

        foreach (var popup in tutorial.popups)
        {
          if (!string.IsNullOrEmpty(popup.assetName))
          {
            assetsInfo.Add(new AssetBundleInfo {assetName = popup.assetName, bundleId = popup.bundleId});
          }
        }
      }
    }
  }

  private void AddChampionsAssets()
  {
    // Each deck entry adds its model, its five attack sound slots and its skill. The effect assets
    // of that skill are gathered later by the skill walk.
    foreach (var champion in _manager.selectedDeck.Values)
    {
      assetsInfo.Add(new AssetBundleInfo
      {
        assetName = champion.championDM.assetName,
        bundleId = champion.championDM.bundleId
      });
      
      ExtractSoundABInfoFromEntity(champion.championDM);

      skillsToPreload.Add(champion.skillDM);
    }
  }

  private void AddEnemyAssets()
  {
    // Walks only the waves listed on the mission data model, resolving wave, subwave and enemy
    // group by id. The dictionary indexers throw KeyNotFoundException if a referenced id is
    // missing.
    foreach (string waveId in _manager.missionDM.waveIds)
    {
      WaveDM waveDM = _manager.model.missionDefinition.wavesDM[waveId];
      foreach (string subWaveId in waveDM.subwaveIds)
      {
        SubwaveDM subWaveDM = _manager.model.missionDefinition.subWavesDM[subWaveId];
        EnemyGroupDM groupDM = _manager.model.missionDefinition.enemyGroupsDM[subWaveDM.enemyGroupId];
        foreach (EnemyChunkDM chunk in groupDM.enemyChunks)
        {
          // An enemy that appears in several chunks is queued again for each chunk.
          EnemyDM enemyDM = ClientDataModel.current.enemiesDM[chunk.enemyId];
          assetsInfo.Add(new AssetBundleInfo
            {
              assetName = enemyDM.assetName,
              bundleId = enemyDM.bundleId
            }
          );

          // The portrait uses metaGameBundleId rather than the enemy's own bundleId.
          assetsInfo.Add(
            new AssetBundleInfo
            {
              assetName = enemyDM.portraitAssetName,
              bundleId = enemyDM.metaGameBundleId
            }
          );


          ExtractSoundABInfoFromEntity(enemyDM);

          // Skill ids that are empty or not found in skillsDM are skipped without error.
          foreach (string skillId in enemyDM.skillIds)
          {
            SkillDM skillDM;
            if (!string.IsNullOrEmpty(skillId) && ClientDataModel.current.skillsDM.TryGetValue(skillId, out skillDM))
            {
              skillsToPreload.Add(skillDM);
            }
          }
        }
      }

      // A null result means the wave has no dialog. When a dialog exists, only its sound is
      // queued, and only if that sound is found and names an asset.
      WaveDialogDM waveDialogDM = ClientDataModel.current.waveDialogsDM.TryGetValue(waveDM.id);
      if (waveDialogDM != null)
      {
        GeneralSoundDM soundDM =
          ClientDataModel.current.generalSoundsDM
            .TryGetValue(waveDialogDM.soundId);
        if (soundDM != null && !string.IsNullOrEmpty(soundDM.assetName))
        {
          assetsInfo.Add(new AssetBundleInfo
          {
            assetName = soundDM.assetName,
            bundleId = soundDM.bundleId
          });
        }
      }
    }
  }

  private void AddTowersAssets()
  {
    // Combines the towers the player can build with any prebuilt tower not already in the list, so
    // each tower is processed once. For example, buildable {A, B} and prebuilt {B, C} give A, B,
    // C.
    List<TowerDM> towersToProcess = new List<TowerDM>();
    towersToProcess.AddRange(_manager.availableTowersToBuild.Values);

    foreach (var prebuilt in ClientDataModel.current.preBuiltEntitiesDM.Values)
    {
      // The indexer throws if a prebuilt entry names a tower id that is not in towersDM.
      TowerDM preBuiltTowerDM = ClientDataModel.current.towersDM[prebuilt.towerId];
      if (towersToProcess.Contains(preBuiltTowerDM))
      {
        continue;
      }
      towersToProcess.Add(preBuiltTowerDM);
    }

    foreach (var towerDM in towersToProcess)
    {
      // GetAssetInfo takes the mission faction, so the tower entry is chosen per faction.
      assetsInfo.Add(towerDM.GetAssetInfo(_manager.missionDM.faction));
      ExtractSoundABInfoFromEntity(towerDM);

      SkillDM skillDM;
      if (!string.IsNullOrEmpty(towerDM.skillId) && ClientDataModel.current.skillsDM.TryGetValue(towerDM.skillId, out skillDM))
      {
        skillsToPreload.Add(skillDM);
      }

      // A tower's spawned entity adds its faction-based asset, its sounds and its own skill, one
      // level deep. Deeper spawns come from the skill walk.
      SpawnEntityDM spawnDM;
      if (!string.IsNullOrEmpty(towerDM.spawnEntityId) &&
          ClientDataModel.current.spawnsDM.TryGetValue(towerDM.spawnEntityId, out spawnDM))
      {
        assetsInfo.Add(spawnDM.GetAssetInfo(_manager.missionDM.faction));
        ExtractSoundABInfoFromEntity(spawnDM);

        if (!string.IsNullOrEmpty(spawnDM.skillId) &&
            ClientDataModel.current.skillsDM.TryGetValue(spawnDM.skillId, out skillDM))
        {
          skillsToPreload.Add(skillDM);
        }
      }
    }
  }

  private void AddMissionReviveSkillsAssets()
  {
    // Every revive skill in the client data is queued, not only the ones tied to this mission.
    foreach (MissionReviveDM missionReviveDM in ClientDataModel.current.missionRevivesDM.Values)
    {
      SkillDM skillDM = ClientDataModel.current.skillsDM.TryGetValue(missionReviveDM.skillId);
      if (skillDM != null)
      {
        skillsToPreload.Add(skillDM);
      }
    }
  }

  private void AddTerrainTapAssets()
  {
    // Added without a check. An empty name or a -1 bundle is dropped by the filter after
    // collection.
    assetsInfo.Add(new AssetBundleInfo
    {
      assetName = _manager.worldDM.terrainTapAssetName,
      bundleId = _manager.worldDM.terrainTapBundle
    });
  }

  private void AddArenaMiniGameAssets()
  {
    // Arena-only assets: the tower repair asset and four crowd sound effects. Each is queued only
    // when its lookup returns an entry that names an asset.
    if (_manager.IsPlayingEventOfType(SWTDEventType.ARENA))
    {
      ArenaControlVarsDM controlVarsDM = ClientDataModel.current.arenaControlVarsDM;

      AssetScreenDM towerRepairAsset =
        ClientDataModel.current.generalAssetsDM.TryGetValue(controlVarsDM.towerRepairAssetId);
      if (towerRepairAsset != null && !string.IsNullOrEmpty(towerRepairAsset.assetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = towerRepairAsset.assetName,
          bundleId = towerRepairAsset.bundleId
        });
      }

      GeneralSoundDM crowdSoundDM = ClientDataModel.current.generalSoundsDM.TryGetValue(controlVarsDM.crowdSfx);
      if (crowdSoundDM != null && !string.IsNullOrEmpty(crowdSoundDM.assetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = crowdSoundDM.assetName,
          bundleId = crowdSoundDM.bundleId
        });
      }

      // The same local is reused for each crowd sound, and each lookup is checked on its own.
      crowdSoundDM = ClientDataModel.current.generalSoundsDM.TryGetValue(controlVarsDM.crowdWaveStartSfx);
      if (crowdSoundDM != null && !string.IsNullOrEmpty(crowdSoundDM.assetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = crowdSoundDM.assetName,
          bundleId = crowdSoundDM.bundleId
        });
      }

      crowdSoundDM = ClientDataModel.current.generalSoundsDM.TryGetValue(controlVarsDM.crowdHeroDeathSfx);
      if (crowdSoundDM != null && !string.IsNullOrEmpty(crowdSoundDM.assetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = crowdSoundDM.assetName,
          bundleId = crowdSoundDM.bundleId
        });
      }

      crowdSoundDM = ClientDataModel.current.generalSoundsDM.TryGetValue(controlVarsDM.crowdFrenzySfx);
      if (crowdSoundDM != null && !string.IsNullOrEmpty(crowdSoundDM.assetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = crowdSoundDM.assetName,
          bundleId = crowdSoundDM.bundleId
        });
      }
    }
  }

  /// <summary>
  /// Each overload reads the same five attack sound slots from its data model type and queues every
  /// named sound in them.
  /// </summary>
  private void ExtractSoundABInfoFromEntity(ChampionDM datamodel)
  {
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartSpecialattackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireSpecialAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onHitNormalattackSoundDM);
  }

  private void ExtractSoundABInfoFromEntity(EnemyDM datamodel)
  {
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartSpecialattackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireSpecialAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onHitNormalattackSoundDM);
  }

  private void ExtractSoundABInfoFromEntity(SpawnEntityDM datamodel)
  {
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartSpecialattackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireSpecialAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onHitNormalattackSoundDM);
  }

  private void ExtractSoundABInfoFromEntity(TowerDM datamodel)
  {
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onStartSpecialattackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireNormalAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onFireSpecialAttackSoundDM);
    ExtractSoundABInfoFromAttackSoundDM(datamodel.onHitNormalattackSoundDM);
  }

  private void ExtractSoundABInfoFromAttackSoundDM(AttackSoundDM attackSoundDM)
  {
    // A missing slot, a missing data array or an empty array queues nothing.
    if(attackSoundDM == null || attackSoundDM.data == null || attackSoundDM.data.Length == 0)
      return;

    foreach (var attackSoundData in attackSoundDM.data)
    {
      if (!string.IsNullOrEmpty(attackSoundData.soundName))
      {
        assetsInfo.Add(new AssetBundleInfo {assetName = attackSoundData.soundName, bundleId = attackSoundData.soundBundleId});
      }
    }
  }
  
  /// <summary>
  /// The visited lists are created once per call and shared by all root skills. An effect, status,
  /// skill or spawn reached from several roots is therefore expanded only once.
  /// </summary>
  private List<AssetBundleInfo> ExtractABInfoFromSkills(List<SkillDM> skills)
  {
    List<SkillDM> processedSkills = new List<SkillDM>();
    List<EffectDM> processedEffects = new List<EffectDM>();
    List<StatusDM> processedStatuses = new List<StatusDM>();
    List<string> processedSpawnIds = new List<string>();
    foreach (var skillDM in skills)
    {
      ExtractABInfoFromSkill(skillDM, processedSkills, processedEffects, processedStatuses, processedSpawnIds);
    }

    return assetsInfo;
  }

  private void ExtractABInfoFromSkill(SkillDM skillDM, List<SkillDM> processedSkills, List<EffectDM> processedEffects, List<StatusDM> processedStatuses, List<string> processedSpawnIds)
  {
    // The skill is marked before its effects are expanded, which breaks cycles. For a skill A
    // whose effect spawns an entity whose skill is A, the second visit returns here.
    if (processedSkills.Contains(skillDM))
    {
      return;
    }

    processedSkills.Add(skillDM);
    foreach (var effectDM in skillDM.effectList)
    {
      ExtractABInfoFromEffect(effectDM, processedSkills, processedEffects, processedStatuses, processedSpawnIds);
    }
  }

  private void ExtractABInfoFromEffect(EffectDM effectDM, List<SkillDM> processedSkills, List<EffectDM> processedEffects, List<StatusDM> processedStatuses, List<string> processedSpawnIds)
  {
    // An effect reached through a skill and again through a status is expanded only once.
    if (processedEffects.Contains(effectDM))
    {
      return;
    }

    processedEffects.Add(effectDM);
    // Up to four effect prefabs (location, target, self and init) are queued when named, plus
    // every entry in the sound list. Sound entries with an empty name are removed by the filter
    // after collection.
    if (effectDM.asset != null)
    {
      if (!string.IsNullOrEmpty(effectDM.asset.locationAssetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = effectDM.asset.locationAssetName,
          bundleId = effectDM.asset.locationBundleId
        });
      }

      if (!string.IsNullOrEmpty(effectDM.asset.targetAssetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = effectDM.asset.targetAssetName,
          bundleId = effectDM.asset.targetBundleId
        });
      }

      if (!string.IsNullOrEmpty(effectDM.asset.selfAssetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = effectDM.asset.selfAssetName,
          bundleId = effectDM.asset.selfBundleId
        });
      }

      if (!string.IsNullOrEmpty(effectDM.asset.initAssetName))
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = effectDM.asset.initAssetName,
          bundleId = effectDM.asset.initBundleId
        });
      }
      
      foreach(SoundAssetDM soundAsset in effectDM.asset.soundAssetList)
      {
        assetsInfo.Add(new AssetBundleInfo
        {
          assetName = soundAsset.soundAssetName,
          bundleId = soundAsset.soundAssetBundleId
        });
      }
    }

    // Each status carries its own effect, which loops back into this method through
    // ExtractABInfoFromStatus.
    if (effectDM.statusList != null)
    {
      foreach (var statusDM in effectDM.statusList)
      {
        ExtractABInfoFromStatus(statusDM, processedSkills, processedEffects, processedStatuses, processedSpawnIds);
      }
    }

    // A spawn id is resolved as either an enemy or a spawned entity in ExtractABInfoFromSpawnId.
    if (!string.IsNullOrEmpty(effectDM.spawnId))
    {
      ExtractABInfoFromSpawnId(effectDM.spawnId, processedSkills, processedEffects, processedStatuses, processedSpawnIds);
    }
  }

  private void ExtractABInfoFromSpawnId(string spawnId, List<SkillDM> processedSkills, List<EffectDM> processedEffects, List<StatusDM> processedStatuses, List<string> processedSpawnIds)
  {
    // Spawn ids are tracked as strings, so the same id reached from different effects is resolved
    // only once.
    if (processedSpawnIds.Contains(spawnId))
    {
      return;
    }

    processedSpawnIds.Add(spawnId);
    SpawnEntityDM spawnDM;
    EnemyDM enemyDM;
    // The enemy table is checked first, so an id present in both tables is treated as an enemy.
    if (ClientDataModel.current.enemiesDM.TryGetValue(spawnId, out enemyDM))
    {
      assetsInfo.Add(new AssetBundleInfo {assetName = enemyDM.assetName, bundleId = enemyDM.bundleId});
      assetsInfo.Add(new AssetBundleInfo {assetName = enemyDM.portraitAssetName, bundleId = enemyDM.metaGameBundleId});
      ExtractSoundABInfoFromEntity(enemyDM);

      foreach (string skillId in enemyDM.skillIds)
      {
        SkillDM skillDM;
        if (!string.IsNullOrEmpty(skillId) && ClientDataModel.current.skillsDM.TryGetValue(skillId, out skillDM))
        {
          // Enemy skills re-enter the walk with the same visited lists, so a skill that was
          // already expanded returns immediately.
          ExtractABInfoFromSkill(skillDM, processedSkills, processedEffects, processedStatuses, processedSpawnIds);
        }
      }
      ExtractSoundABInfoFromEntity(enemyDM);
    }
    else if (ClientDataModel.current.spawnsDM.TryGetValue(spawnId, out spawnDM))
    {
      // A spawned entity uses the faction-based asset, as towers do.
      assetsInfo.Add(spawnDM.GetAssetInfo(_manager.missionDM.faction));
      ExtractSoundABInfoFromEntity(spawnDM);

      SkillDM skillDM;
      if (!string.IsNullOrEmpty(spawnDM.skillId) && ClientDataModel.current.skillsDM.TryGetValue(spawnDM.skillId, out skillDM))
      {
        ExtractABInfoFromSkill(skillDM, processedSkills, processedEffects, processedStatuses, processedSpawnIds);
      }
    }
  }

  private void ExtractABInfoFromStatus(StatusDM statusDM, List<SkillDM> processedSkills, List<EffectDM> processedEffects, List<StatusDM> processedStatuses, List<string> processedSpawnIds)
  {
    if (processedStatuses.Contains(statusDM))
    {
      return;
    }

    processedStatuses.Add(statusDM);
    // A status without an effect adds nothing.
    if (statusDM.effect != null)
    {
      ExtractABInfoFromEffect(statusDM.effect, processedSkills, processedEffects, processedStatuses, processedSpawnIds);
    }
  }

  /// <summary>
  /// Loads the skill effect prefabs of each deck hero once into a temporary object. Tower and
  /// revive skills are not part of this phase.
  /// </summary>
  private IEnumerator CacheHeroSkillsCoroutine()
  {
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.CacheHeroSkillsCoroutine +");
    var startTime = DateTime.Now;
    Log.Debug("Start Hero Skills Cache");

    // Heroes are handled one at a time. The loop waits for a hero's whole skill tree, including
    // spawned entities, before starting the next hero.
    foreach (var heroInstance in _manager.selectedDeck.Values)
    {
      Log.Debug("Processing skill [{0}] for hero: {1}", heroInstance.championId, heroInstance.skillDM.id);
      yield return StartCoroutine(PreLoadAssetsFromSkillDM(heroInstance.skillDM, EntityType.Hero));
    }

    var endTime = DateTime.Now;
    Log.Debug("Hero skills cache completed. took: {0}ms", (endTime - startTime).TotalMilliseconds);
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.CacheHeroSkillsCoroutine -");
  }

  /// <summary>
  /// Uses every wave in the wave dictionary of the mission definition, whereas the bundle phase
  /// uses the waveIds list of the mission data model.
  /// </summary>
  private IEnumerator CacheEnemySkillsCoroutine(MiniGameSceneController.MissionDefinition missionDefinition)
  {
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.CacheEnemySkillsCoroutine +");
    var startTime = DateTime.Now;
    Log.Debug("Start Enemies Skills Cache");

    foreach (WaveDM wave in missionDefinition.wavesDM.Values)
    {
      foreach (string subwaveId in wave.subwaveIds)
      {
        SubwaveDM subwaveDM = missionDefinition.subWavesDM[subwaveId];
        EnemyGroupDM enemyGroupDM = missionDefinition.enemyGroupsDM[subwaveDM.enemyGroupId];
        foreach (EnemyChunkDM enemyChunkDM in enemyGroupDM.enemyChunks)
        {
          // The indexer lookups throw if an id in the definition is missing from the client data.
          EnemyDM enemyDM = ClientDataModel.current.enemiesDM[enemyChunkDM.enemyId];
          Log.Debug("Processing skill: [{0}] for enemy: {1}", enemyDM.skillIds, enemyDM.id);
          // Skills are not tracked in this phase, so an enemy type that appears in several chunks
          // has its skills loaded again each time.
          foreach (string skillId in enemyDM.skillIds)
          {
            SkillDM skillDM;
            if (!string.IsNullOrEmpty(skillId) && ClientDataModel.current.skillsDM.TryGetValue(skillId, out skillDM))
            {
              yield return StartCoroutine(PreLoadAssetsFromSkillDM(skillDM, EntityType.Enemy));
            }
          }
        }
      }
    }

    var endTime = DateTime.Now;

    Log.Debug("Enemies skills cache completed. took: {0}ms", (endTime - startTime).TotalMilliseconds);
    Log.Info("[SWTD-6847] MiniGameAssetsPreloader.CacheEnemySkillsCoroutine -");
  }

  private IEnumerator PreLoadAssetsFromSkillDM(SkillDM skillDm, EntityType casterEntityType)
  {
    // A null skill or a null effect list ends the coroutine without doing any work.
    if (skillDm == null)
    {
      yield break;
    }

    if (skillDm.effectList == null)
    {
      yield break;
    }

    foreach (EffectDM effectDM in skillDm.effectList)
    {
      // An effect without an asset block is skipped entirely, including any spawned entity it
      // names.
      if (effectDM.asset == null)
      {
        continue;
      }

      // Each named slot is loaded in turn. The loop waits until each temporary instance is
      // destroyed before loading the next.
      if (!string.IsNullOrEmpty(effectDM.asset.locationAssetName))
      {
        yield return StartCoroutine(CreateAssetForCacheCoroutine(effectDM.asset.locationAssetName, effectDM.asset.locationBundleId));
      }

      if (!string.IsNullOrEmpty(effectDM.asset.targetAssetName))
      {
        yield return StartCoroutine(CreateAssetForCacheCoroutine(effectDM.asset.targetAssetName, effectDM.asset.targetBundleId));
      }

      if (!string.IsNullOrEmpty(effectDM.asset.selfAssetName))
      {
        yield return StartCoroutine(CreateAssetForCacheCoroutine(effectDM.asset.selfAssetName, effectDM.asset.selfBundleId));
      }

      if (!string.IsNullOrEmpty(effectDM.asset.initAssetName))
      {
        yield return StartCoroutine(CreateAssetForCacheCoroutine(effectDM.asset.initAssetName, effectDM.asset.initBundleId));
      }

      // Each spawned entity is cached at most once per battle, so a skill whose spawn
      // references that skill again does not loop.
      yield return StartCoroutine(PreloadSpawnEntitiesFromSkillEffect(effectDM, casterEntityType));
    }
  }

  private IEnumerator PreloadSpawnEntitiesFromSkillEffect(EffectDM effectDM, EntityType casterEntityType)
  {
    // && binds tighter than ||, so this flag is true for DRONE_ENTITY from any caster, or for a
    // create-spawn effect cast by a hero. For example, a hero's CREATE_SPAWN_ENTITY is looked up
    // in spawnsDM, while an enemy's CREATE_SPAWN_ENTITY takes the branch below and is looked up in
    // enemiesDM.
    bool isSpawnEntity = effectDM.effectType == EffectType.DRONE_ENTITY
                         || casterEntityType == EntityType.Hero && (effectDM.effectType == EffectType.CREATE_SPAWN_ENTITY
                                                                    || effectDM.effectType == EffectType.TRIGGERED_CREATE_SPAWN_ENTITY);

    // CREATE_ENEMY_ENTITY counts only for enemy casters. Cast by a hero, it matches neither flag
    // and nothing is loaded.
    bool isEnemySpawnEntity = casterEntityType == EntityType.Enemy
                              && (effectDM.effectType == EffectType.CREATE_SPAWN_ENTITY
                                  || effectDM.effectType == EffectType.CREATE_ENEMY_ENTITY
                                  || effectDM.effectType == EffectType.TRIGGERED_CREATE_SPAWN_ENTITY);


    if (isSpawnEntity)
    {
      SpawnEntityDM spawnDM;
      if (string.IsNullOrEmpty(effectDM.spawnId) || !ClientDataModel.current.spawnsDM.TryGetValue(effectDM.spawnId, out spawnDM))
      {
        yield break;
      }

      if (!cachedSpawns.Add(spawnDM))
      {
        yield break;
      }

      // The spawned entity's own prefab is loaded with the mission faction before its skill is
      // loaded.
      AssetBundleInfo assetInfo = spawnDM.GetAssetInfo(_manager.missionDM.faction);
      yield return StartCoroutine(CreateAssetForCacheCoroutine(assetInfo.assetName, assetInfo.bundleId));
      SkillDM spawnSkillDM;
      if (string.IsNullOrEmpty(spawnDM.skillId) || !ClientDataModel.current.skillsDM.TryGetValue(spawnDM.skillId, out spawnSkillDM))
      {
        yield break;
      }

      // The spawn's skill is treated as cast by a hero, so its create-spawn effects are resolved
      // through spawnsDM.
      yield return StartCoroutine(PreLoadAssetsFromSkillDM(spawnSkillDM, EntityType.Hero));
    }
    else if (isEnemySpawnEntity)
    {
      EnemyDM enemyDM;
      if (string.IsNullOrEmpty(effectDM.spawnId) || !ClientDataModel.current.enemiesDM.TryGetValue(effectDM.spawnId, out enemyDM))
      {
        yield break;
      }

      if (!cachedEnemySpawns.Add(enemyDM))
      {
        yield break;
      }

      // Only the enemy model is loaded here. The portrait and sounds of a spawned enemy are not
      // instantiated in this phase.
      yield return StartCoroutine(CreateAssetForCacheCoroutine(enemyDM.assetName, enemyDM.bundleId));

      // A null or empty skill id array ends the branch after the model has been loaded.
      if (enemyDM.skillIds == null || enemyDM.skillIds.Length == 0)
      {
        yield break;
      }

      foreach (string skillId in enemyDM.skillIds)
      {
        SkillDM enemySkillDM;
        if (string.IsNullOrEmpty(skillId) || !ClientDataModel.current.skillsDM.TryGetValue(skillId, out enemySkillDM))
        {
          continue;
        }

        yield return StartCoroutine(PreLoadAssetsFromSkillDM(enemySkillDM, EntityType.Enemy));
      }
    }
  }

  /// <summary>
  /// Builds a throwaway GameObject with a PrefabProxy, waits for the proxy to load the named asset,
  /// then removes the object.
  /// </summary>
  private IEnumerator CreateAssetForCacheCoroutine(string assetName, int bundleId)
  {
    GameObject go = new GameObject();
    PrefabProxy pProxy = go.AddComponent<PrefabProxy>();
    yield return StartCoroutine(pProxy.ChangeAssetCoroutine(assetName, bundleId, -1, true));

    // GetComponentsInChildren without includeInactive returns only components on active objects.
    // Frame events under inactive children are therefore not disabled.
    TexturePackerFrameEvent[] frameEvents = pProxy.GetComponentsInChildren<TexturePackerFrameEvent>();
    foreach (TexturePackerFrameEvent frameEvent in frameEvents)
    {
      frameEvent.enabled = false;
    }

    // Keeps the instance alive for one more frame. Destroy then removes it at the end of that
    // frame.
    yield return null;
    Destroy(go);
  }
}
