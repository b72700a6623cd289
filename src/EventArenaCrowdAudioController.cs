/*
 * Plays the arena crowd's audio: a looping ambient crowd clip, a one-off sound when each wave
 * first spawns, a sound whenever the hero count drops, and a sound when the frenzy bar turns on.
 * Initialize resolves all the sound configs and starts the async load of the looping clip. The
 * loop only begins once the arena mission has started, so UpdateDefaultSfx is called both from the
 * load callback and from OnMissionStart, and whichever runs last starts it. OnMissionStart then
 * hooks the hero counter, frenzy and pause events, and End unhooks them and stops the loop.
 */
using BridaFen.Common;
using BridaFen.Common.Singleton;
using UnityEngine;

public class EventArenaCrowdAudioController : DisposableSingleton<EventArenaCrowdAudioController>, IEventArenaBaseController
{
    /// <summary>
    /// Loaded asynchronously in Initialize; it stays null until the load callback runs, and
    /// UpdateDefaultSfx won't start the loop while it is null.
    /// </summary>
    AudioClip defaultSfx;

    /// <summary>
    /// Handle to the playing loop; null means no loop is running, which UpdateDefaultSfx checks so
    /// it never starts a second one.
    /// </summary>
    AudioManager.RepeatingSfx repeatingSfx;
    AssetScreenDM waveStartSoundDM;
    SoundAssetDM heroDeathSoundDM;
    SoundAssetDM frenzySoundDM;

    /// <summary>
    /// Last hero count seen, compared with each counter update to detect a decrease.
    /// </summary>
    int heroesCount;

    public void Initialize()
    {
        var arenaControlVars = ClientDataModel.current.arenaControlVarsDM;
        // Each sound id is looked up in the general sound table; a missing entry just leaves that
        // sound unset.
        var soundCfg = ClientDataModel.current.generalSoundsDM.TryGetValue(arenaControlVars.crowdSfx);
        if (soundCfg != null)
        {
            SoundAssetDM soundDM = new SoundAssetDM
            {
                soundAssetName = soundCfg.assetName,
                soundAssetBundleId = soundCfg.bundleId
            };
            Singleton<AudioFactory>.instance.LoadAudioAsset(new AudioFactory.SoundAssetFactoryParams
            {
                soundAssetDM = soundDM
            }, delegate(SoundProxy soundProxy)
            {
                if (soundProxy == null)
                {
                    Log.Warning("EventArenaCrowdAudioController: Could not load sound: AssetName {0}, BundleId {1}", soundDM.soundAssetName, soundDM.soundAssetBundleId);
                    return;
                }
                this.defaultSfx = soundProxy.audioClip;
                // The mission may already have started when the clip arrives, so the loop is tried
                // here as well as in OnMissionStart.
                this.UpdateDefaultSfx();
            });
        }

        // Unlike the other sounds, the wave start sound comes from the general asset table and is
        // spawned as an asset under this transform rather than played through AudioFactory.
        waveStartSoundDM = ClientDataModel.current.generalAssetsDM.TryGetValue(arenaControlVars.crowdWaveStartSfx);

        soundCfg = ClientDataModel.current.generalSoundsDM.TryGetValue(arenaControlVars.crowdHeroDeathSfx);
        if (soundCfg != null)
        {
            heroDeathSoundDM = new SoundAssetDM
            {
                soundAssetName = soundCfg.assetName,
                soundAssetBundleId = soundCfg.bundleId
            };
        }

        soundCfg = ClientDataModel.current.generalSoundsDM.TryGetValue(arenaControlVars.crowdFrenzySfx);
        if (soundCfg != null)
        {
            frenzySoundDM = new SoundAssetDM
            {
                soundAssetName = soundCfg.assetName,
                soundAssetBundleId = soundCfg.bundleId
            };
        }

        DisposableSingleton<EventArenaMissionController>.instance.onMissionStarted += OnMissionStart;

        foreach (Wave wave in MissionController.instance.waves)
        {
            wave.onWaveSpawned += OnWaveStart;
        }
    }

    public void End()
    {
        foreach (Wave wave in MissionController.instance.waves)
        {
            wave.onWaveSpawned -= OnWaveStart;
        }

        EntityFactory.instance.onHeroesCounterUpdated -= OnHeroesCounterUpdate;
        UIManager.instance.arenaEventStuff.frenzyBarController.onActivate -= OnFrenzy;

        // OnDestroy removes this receiver too, using the same instance id.
        MiniGameRealTime.instance.RemoveTimeScaleChangeReceiver(GetInstanceID());

        if (repeatingSfx != null)
        {
            repeatingSfx.Stop(0);
        }
    }

    void OnMissionStart()
    {
        UpdateDefaultSfx();

        // Seeds the baseline, so the first counter update plays the death sound only if the count
        // falls below the value at mission start.
        heroesCount = EntityFactory.instance.heroesCounter;

        EntityFactory.instance.onHeroesCounterUpdated += OnHeroesCounterUpdate;
        UIManager.instance.arenaEventStuff.frenzyBarController.onActivate += OnFrenzy;

        MiniGameRealTime.instance.AddTimeScaleChangeReceiver(GetInstanceID(), OnPause);

        // Unsubscribes so this setup runs only once, because the missionStarted setter raises the
        // event on every assignment.
        DisposableSingleton<EventArenaMissionController>.instance.onMissionStarted -= OnMissionStart;
    }

    void OnWaveStart(Wave wave)
    {
        // Each wave unhooks itself on its first spawn, so it triggers the sound at most once.
        wave.onWaveSpawned -= OnWaveStart;

        if (waveStartSoundDM == null)
        {
            Log.Warning("waveStart sound wasn't found... GeneralAsset: {0}", ClientDataModel.current.arenaControlVarsDM.crowdWaveStartSfx);
            return;
        }

        AssetFactory.instance.LoadAsset(
            new AssetFactory.AssetFactoryParams
            {
                assetName = waveStartSoundDM.assetName,
                bundleId = waveStartSoundDM.bundleId,
                parent = transform
            });
    }

    void OnHeroesCounterUpdate(int count)
    {
        // Only a decrease counts as a death: 4 to 3 plays the sound, while 3 to 5 only moves the
        // baseline to 5.
        if (count < heroesCount)
        {
            Singleton<AudioFactory>.instance.LoadAndPLayAudio(heroDeathSoundDM);
        }

        heroesCount = count;
    }

    void OnFrenzy(bool active)
    {
        // Turning frenzy off is ignored; only activation plays a sound.
        if (!active)
        {
            return;
        }
        Singleton<AudioFactory>.instance.LoadAndPLayAudio(frenzySoundDM);
    }

    void OnPause(float time)
    {
        // Any time-scale change re-evaluates the loop, which starts or stops according to the
        // pause flag.
        UpdateDefaultSfx();
    }

    void UpdateDefaultSfx()
    {
        // Outside the running mission the loop is neither started nor stopped.
        if (!DisposableSingleton<EventArenaMissionController>.instance.missionStarted || MissionController.instance.missionFinished)
        {
            return;
        }
        if (!MiniGameRealTime.instance.isInPause)
        {
            if (repeatingSfx == null && defaultSfx != null)
            {
                repeatingSfx = Singleton<AudioManager>.instance.PlayRepeatingSfx(defaultSfx);
            }
        }
        else
        {
            if (repeatingSfx != null)
            {
                // Cleared so that leaving pause starts a fresh loop.
                repeatingSfx.Stop(0);
                repeatingSfx = null;
            }
        }
    }

    protected override void OnDestroy()
    {
        MiniGameRealTime.instance.RemoveTimeScaleChangeReceiver(GetInstanceID());
        base.OnDestroy();
    }
}
