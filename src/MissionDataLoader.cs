/*
 * Builds the MissionDefinition a mini-game runs, in three ways. For an arena it synthesizes the
 * mission, its world, waves, subwaves and enemy groups from arena data and wave configs. For a
 * normal mission it gathers the mission and its waves from ClientDataModel by id. For a debug
 * session it parses them from JSON, or defers to the normal path when the JSON names a mission to
 * load from. AddNewNormalWaveData copies one data-model wave with its resolvable subwaves and
 * enemy groups, and each path uses it for the optional special wave. Two loads also write outside
 * the returned definition: the arena load appends enemy totals to MiniGameManager, and the debug
 * parse stores pre-built entities in ClientDataModel.
 */
using System;
using System.Collections.Generic;
using LitJson;

public class MissionDataLoader
{
    /// <summary>
    /// Needs model.arenaDm and model.arenaWaves set. Mission fields are copied from the arena, and
    /// its world is built here with one mission entry and the arena's faction on both sides.
    /// </summary>
    public static MiniGameSceneController.MissionDefinition LoadArenaMissionData(MiniGameSceneController.Model model)
    {
        var missionDefinition = new MiniGameSceneController.MissionDefinition();

        var missionDef = new MissionDef();
        // The light and dark entries of the single mission entry both use the arena id.
        missionDef.lightSide_missionId = missionDef.darkSide_missionId = model.arenaDm.id;

        missionDefinition.missionDm.id = model.arenaDm.id;
        missionDefinition.missionDm.forceSide = model.arenaDm.forceSide;
        missionDefinition.missionDm.mapAssetName = model.arenaDm.assetName;
        missionDefinition.missionDm.mapBundleId = model.arenaDm.bundleId;
        missionDefinition.missionDm.mapPreviewAssetName = model.arenaDm.previewAssetName;
        missionDefinition.missionDm.mapPreviewBundleId = model.arenaDm.previewBundleId;
        missionDefinition.missionDm.bgmAssetName = model.arenaDm.bgmAssetName;
        missionDefinition.missionDm.bgmBundleId = model.arenaDm.bgmBundleId;
        missionDefinition.missionDm.missionType = MissionType.ARENA;
        missionDefinition.missionDm.SetWorldDM(new WorldDM(){id = model.arenaDm.worldId, darkSide_Faction = model.arenaDm.faction, lightSide_Faction = model.arenaDm.faction, missionDefs = new[]{missionDef}});

        // offsetTimer sums the spawn delay of every enemy group whose config is found, across all
        // waves, and becomes each later wave's delay: groups of 5 and 3 in wave 0 give wave 1 a
        // delay of 8.
        float offsetTimer = 0;
        var waveIds = new List<string>();

        for (int i = 0; i < model.arenaWaves.Count; i++)
        {
            var arenaWave = model.arenaWaves[i];
            var arenaWaveDM = ClientDataModel.current.arenaWaveConfigsDM.TryGetValue(arenaWave.waveId);

            // A wave with no config is skipped entirely, adding no enemy level, no wave entry and
            // no enemy total.
            if (arenaWaveDM == null)
            {
                Log.Error("ArenaWave definition doesn't exists in current datamodel ... waveId: {0}", arenaWave.waveId);
                continue;
            }

            var newWave = new WaveDM();
            newWave.id = arenaWave.waveId;
            // Enemy levels are appended in wave order, one per wave that has a config.
            missionDefinition.enemyLevels.Add(arenaWaveDM.enemyLevel);
            
            // The first wave keeps the WaveDM default delay.
            if (i > 0)
            {
                newWave.delay = offsetTimer;
            }

            // Within a wave, a subwave's delay is the sum of the spawn delays of the groups before
            // it, truncated to int: delays 2.5 and 1.5 give subwaves delays of 0, 2 and 4. This
            // sum is taken before the group checks, so skipped groups still count.
            float subWaveOffsetTimer = 0;

            int subWaveEnemyAmount = 0;
            List<string> subWaveIds = new List<string>();

            for (int j = 0; j < arenaWave.enemyGroupList.Length; j++)
            {
                var newSubwave = new SubwaveDM();
                newSubwave.id = string.Format("subWave_{0}_{1}", i, j);
                // The id joins the wave's list before the group is checked, so the list keeps an
                // id for every group position, while subWavesDM only receives subwaves whose group
                // has chunks.
                subWaveIds.Add(newSubwave.id);
                newSubwave.delay = (int)subWaveOffsetTimer;
                subWaveOffsetTimer += arenaWave.enemyGroupList[j].spawnDelay;
                newSubwave.enemyGroupId = arenaWave.enemyGroupList[j].enemyGroupId;

                var arenaEnemyGroup = ClientDataModel.current.arenaEnemyGroupsDM.TryGetValue(newSubwave.enemyGroupId);

                if(arenaEnemyGroup == null)
                {
                    Log.Error("arenaEnemyGroup not found: {0}", newSubwave.enemyGroupId);
                    continue;
                }

                if (arenaEnemyGroup != null)
                {
                    newSubwave.spawnDelay = arenaEnemyGroup.spawnDelay;
                }

                // This runs after the missing-group check but before the empty-chunk check, so a
                // group with no chunks still adds its delay to later waves.
                offsetTimer += arenaWave.enemyGroupList[j].spawnDelay;
    
                var enemyGroup = new EnemyGroupDM();
                enemyGroup.id = newSubwave.enemyGroupId;
                if (arenaEnemyGroup.arenaEnemyChunks == null || arenaEnemyGroup.arenaEnemyChunks.Length == 0)
                {
                    Log.Warning("Current enemy group doesn't exists in current datamodel or is empty... enemyGroupId: {0}", newSubwave.enemyGroupId);
                    continue;
                }

                enemyGroup.enemyChunks = arenaEnemyGroup.arenaEnemyChunks;              

                missionDefinition.subWavesDM[newSubwave.id] = newSubwave;
                // Groups are keyed by group id, so a group used in several subwaves is stored
                // once.
                missionDefinition.enemyGroupsDM[enemyGroup.id] = enemyGroup;

                // Sums the enemies of every chunk: chunks of 4 and 6 add 10 to this wave's total.
                foreach (var enemyChunk in enemyGroup.enemyChunks)
                {
                    subWaveEnemyAmount += enemyChunk.enemyAmount;
                }
            }

            newWave.subwaveIds = subWaveIds.ToArray();
            // One total per processed wave is appended to the manager's list in wave order; this
            // method does not clear the list first.
            MiniGameManager.instance.enemiesTotalCountPerWave.Add(subWaveEnemyAmount);

            missionDefinition.wavesDM[newWave.id] = newWave;

            waveIds.Add(newWave.id);
        }

        // When no wave resolved, the mission's waveIds is left as the new MissionDM holds it.
        if (waveIds.Count > 0)
        {
            // here we update the mission datamodel with all the wave id's to set all the waves to the current execution...
          	missionDefinition.missionDm.waveIds =  waveIds.ToArray();            
        }

        if (!string.IsNullOrEmpty(model.specialWaveId))
        {
            // The special wave comes from the normal wave data and is added to the dictionaries
            // but not to the mission's waveIds.
            AddNewNormalWaveData(model.specialWaveId, ref missionDefinition);
        }

        return missionDefinition;
    }

    /// <summary>
    /// Returns null when the mission or its difficulty entry is missing. Otherwise each wave id of
    /// the mission, then the optional special wave, is resolved through AddNewNormalWaveData; waves
    /// the data model lacks are logged and left out.
    /// </summary>
    public static MiniGameSceneController.MissionDefinition LoadNormalMissionData(string missionId, string specialWaveId)
    {
        var missionDefinition = new MiniGameSceneController.MissionDefinition();
        missionDefinition.missionDm = ClientDataModel.current.missionsDM.TryGetValue(missionId);

        if (missionDefinition.missionDm == null)
        {
            Log.Error("MissionId not found in datamodel -> {0}", missionId);
            return null;
        }

        var missionDifficultyDm = ClientDataModel.current.missionDifficultiesDM.TryGetValue(missionDefinition.missionDm.id);

        if(missionDifficultyDm == null)
        {
            Log.Error("Mission dificulties not set for missionId: {0}", missionDefinition.missionDm.id);
            return null;
        }

        // Enemy levels are copied into a new list, so later changes to the definition's list do
        // not reach the data model.
        missionDefinition.enemyLevels = new List<int>(missionDifficultyDm.enemyLevels);
        
        // start load of data needed for the mission description in client datamodel
        for (int i = 0; i < missionDefinition.missionDm.waveIds.Length; i++)
        {
            AddNewNormalWaveData(missionDefinition.missionDm.waveIds[i], ref missionDefinition);
        }

        // do it here because mission only execution need to load extra waves
        if (!string.IsNullOrEmpty(specialWaveId))
        {
            AddNewNormalWaveData(specialWaveId, ref missionDefinition);
        }

        return missionDefinition;
    }

    public static MiniGameSceneController.Model LoadDebugMissionDefinition(string jsonData)
    {
        var model = new MiniGameSceneController.Model();

        var data = JsonMapper.ToObject(jsonData);

        // The special wave id is read first because ParseDebugMission needs it on both of its
        // paths.
        if (data.Contains("mission") && data["mission"].Contains("specialWaveId"))
        {
            model.specialWaveId = data["mission"]["specialWaveId"].GetString();
        }

        model.missionDefinition = ParseDebugMission(data, model.specialWaveId);

        // Arena and challenge data are optional; without them the model carries only the mission
        // definition.
        if (data.Contains("arenaDM"))
        {
            model.arenaDm = ParseDebugArenaData(data);
        }

        if (data.Contains("challengeDM"))
        {
            model.challengeDm = ParseDebugChallengeData(data);
        }

        return model;
    }

    public static MiniGameSceneController.MissionDefinition ParseDebugMission(JsonData data, string specialWaveId)
    {
        var missionDefinition = new MiniGameSceneController.MissionDefinition();

        // A loadMissionDataFrom id makes the rest of the JSON be ignored and loads that mission
        // from the data model instead, and that load may return null.
        if (data.Contains("mission") && data["mission"].Contains("loadMissionDataFrom"))
        {
            var missionId = data["mission"]["loadMissionDataFrom"].GetString();
            Log.Warning("Mission loaded using override param: {0}", missionId);
            return LoadNormalMissionData(missionId, specialWaveId);
        }
        // Without the override, the JSON must hold difficultyLevel, enemyGroups, subwaves, waves,
        // mission and a top-level worldId.
        JsonData jsonDifficultyLevel = data["difficultyLevel"];
        for (int i = 0; i < jsonDifficultyLevel["enemyLevels"].Count; i++)
        {
            missionDefinition.enemyLevels.Add((int)jsonDifficultyLevel["enemyLevels"][i]);
        }

        for (int i = 0; i < data["enemyGroups"].Count; i++)
        {
            var jsonEnemyGroup = data["enemyGroups"][i];
            var enemyChunkList = new List<EnemyChunkDM>();

            for (int j = 0; j < jsonEnemyGroup["enemyChunks"].Count; j++)
            {
                var jsonEnemyChunk = jsonEnemyGroup["enemyChunks"][j];
                var enemyChunk =
                        new EnemyChunkDM((string)jsonEnemyChunk["enemyId"], (int)jsonEnemyChunk["deltaEnemyLevel"],
                                        (int)jsonEnemyChunk["enemyAmount"]);
                enemyChunkList.Add(enemyChunk);
            }
            var enemyGroup = new EnemyGroupDM((string)jsonEnemyGroup["id"], enemyChunkList.ToArray());
            missionDefinition.enemyGroupsDM[enemyGroup.id] = enemyGroup;
        }

        for (int i = 0; i < data["subwaves"].Count; i++)
        {
            var jsonSubwave = data["subwaves"][i];

            var subwave = new SubwaveDM(
                (string)jsonSubwave["id"],
                (string)jsonSubwave["pathName"],
                (int)jsonSubwave["delay"],
                (float)jsonSubwave["spawnDelay"],
                (string)jsonSubwave["enemyGroupId"]
                );

            missionDefinition.subWavesDM[subwave.id] = subwave;
        }

        for (int i = 0; i < data["waves"].Count; i++)
        {
            var jsonWave = data["waves"][i];

            var subWaveIds = new List<string>();
            for (int j = 0; j < jsonWave["subwavesIds"].Count; j++)
            {
                var subwaveId = (string)jsonWave["subwavesIds"][j];
                subWaveIds.Add(subwaveId);
            }

            var wave = new WaveDM((string)jsonWave["id"], (float)jsonWave["delay"], subWaveIds.ToArray());

            missionDefinition.wavesDM[wave.id] = wave;
        }

        if (data.Contains("preBuiltEntities"))
        {
            for (int i = 0; i < data["preBuiltEntities"].Count; i++)
            {
                var jsonPreBuiltEntityDM = data["preBuiltEntities"][i];
                var preBuiltEntityDM = new PreBuiltEntityDM((string)jsonPreBuiltEntityDM["id"], (string)jsonPreBuiltEntityDM["missionId"], (string)jsonPreBuiltEntityDM["towerSpotId"], (string)jsonPreBuiltEntityDM["towerId"], (bool)jsonPreBuiltEntityDM["sellable"], (int)jsonPreBuiltEntityDM["sellPrice"], (bool)jsonPreBuiltEntityDM["upgradable"], (int)jsonPreBuiltEntityDM["difficulty"]);

                // Pre-built entities go into the shared data model, not into the definition, and
                // replace any entry with the same id.
                ClientDataModel.current.preBuiltEntitiesDM[preBuiltEntityDM.id] = preBuiltEntityDM;
            }
        }

        var jsonMission = data["mission"];

        var waveIds = new List<string>();
        for (int i = 0; i < jsonMission["waveIds"].Count; i++)
        {
            var waveId = (string)jsonMission["waveIds"][i];
            waveIds.Add(waveId);
        }

        // Adding the special wave before missionDm is set works because the helper only fills the
        // wave, subwave and group dictionaries.
        if (!string.IsNullOrEmpty(specialWaveId))
        {
            AddNewNormalWaveData(specialWaveId, ref missionDefinition);
        }

        var missionDm = new MissionDM();
        missionDm.id = (string)jsonMission["id"];
        // Any forceSide other than the exact LIGHT_SIDE name becomes DARK_SIDE.
        missionDm.forceSide = (string)jsonMission["forceSide"] == ForceSide.LIGHT_SIDE.ToString() ? ForceSide.LIGHT_SIDE : ForceSide.DARK_SIDE;
        missionDm.missionType = ParseUtility.ParseEnum<MissionType>(jsonMission["missionType"].GetString(), "AddDebugDefinitions missionType");
        missionDm.waveIds = waveIds.ToArray();
        missionDm.startingCoins = (int)jsonMission["startingCoins"];
        missionDm.defensePoints = (int)jsonMission["defensePoints"];
        missionDm.prerequisite_MissionId = (string)jsonMission["prerequisite_MissionId"];
        missionDm.twoStarsRatingCondition = (float)jsonMission["twoStarsRatingCondition"];
        missionDm.threeStarsRatingCondition = (float)jsonMission["threeStarsRatingCondition"];
        missionDm.missionDurationSeconds = (float)jsonMission["missionDurationSeconds"];
        missionDm.bgmAssetName = (string)jsonMission["bgmAssetName"];
        missionDm.bgmBundleId = (int)jsonMission["bgmBundleId"];
        missionDm.mapAssetName = (string)jsonMission["mapAssetName"];
        missionDm.mapBundleId = (int)jsonMission["mapBundleId"];
        missionDm.mapPreviewAssetName = (string)jsonMission["mapPreviewAssetName"];
        missionDm.mapPreviewBundleId = (int)jsonMission["mapPreviewBundleId"];
        missionDm.missionIndex = (int)jsonMission["missionIndex"];

        // The world is looked up by the top-level worldId, not by a field inside the mission
        // object.
        missionDm.SetWorldDM(ClientDataModel.current.worldsDM[(string)data["worldId"]]);

        missionDefinition.missionDm = missionDm;

        return missionDefinition;
    }

    /// <summary>
    /// Only id, asset, bundle, force side, faction and bracket are read, and other ArenaDM fields
    /// keep their defaults. Returns null without an arenaDM key.
    /// </summary>
    private static ArenaDM ParseDebugArenaData(JsonData data)
    {
        if (data.Contains("arenaDM"))
        {
            var jsonArenaDm = data["arenaDM"];

            return new ArenaDM()
            {
                id = (string) jsonArenaDm["id"],
                assetName = (string) jsonArenaDm["assetName"],
                bundleId = (int) jsonArenaDm["bundleId"],
                forceSide = ParseUtility.ParseEnum<ForceSide>(jsonArenaDm["forceSide"].GetString(), "AddDebugArenaDM -> forceSide"),
                faction = ParseUtility.ParseEnum<Faction>(jsonArenaDm["faction"].GetString(), "AddDebugArenaDM -> faction"),
                currentBracket = ParseUtility.ParseEnum<Bracket>(jsonArenaDm["currentBracket"].GetString(), "AddDebugArenaDM -> currentBracket")
            };
        }

        return null;
    }

    private static ChallengeDM ParseDebugChallengeData(JsonData data)
    {
        if (data.Contains("challengeDM"))
        {
            var jsonChallengeDm = data["challengeDM"];
            // The challenge is taken from the data model by id rather than parsed from the JSON,
            // and may be null for an unknown id.
            var challengeDM = ClientDataModel.current.challengesDM.TryGetValue((string)jsonChallengeDm["id"]);

            return challengeDM;
        }

        return null;
    }

    /// <summary>
    /// The wave is stored whenever it is found, even if none of its subwaves resolve; a subwave and
    /// its enemy group are stored only when both exist in the data model.
    /// </summary>
    private static void AddNewNormalWaveData(string waveId, ref MiniGameSceneController.MissionDefinition missionDefinition)
    {
        var wave = ClientDataModel.current.wavesDM.TryGetValue(waveId);

        if (wave == null)
        {
            Log.Warning("Wave definition not found in datamodel. waveId: {0}", waveId);
            return;
        }
                
        missionDefinition.wavesDM[wave.id] = wave;

        for (int j = 0; j < wave.subwaveIds.Length; j++)
        {
            var subWave = ClientDataModel.current.subWavesDM.TryGetValue(wave.subwaveIds[j]);

            if (subWave == null)
            {
                Log.Warning("SubWave definition not found in datamodel. subWaveId: {0}", wave.subwaveIds[j]);
                continue; // plase don't remove this "continue" as we are considered just the not null cases so we can set dictionaries in the way we need... :)
            }

            var enemyGroup = ClientDataModel.current.enemyGroupsDM.TryGetValue(subWave.enemyGroupId);

            if (enemyGroup == null)
            {
                Log.Warning("EnemyGroup not found for subWaveId: {0}-> enemyGroupId: {1}", subWave.id, subWave.enemyGroupId);
                continue;
            }

            missionDefinition.subWavesDM[subWave.id] = subWave;
            missionDefinition.enemyGroupsDM[enemyGroup.id] = enemyGroup;
        }

        missionDefinition.wavesDM[wave.id] = wave;
    }
}
