/*
 * Kills the character when the status duration runs out, playing repeating sounds and showing
 * countdown markers in the meantime. Execute loads every sound asset asynchronously, and each load
 * callback starts a repeating sound unless OnDestroy has already set stopLoadingSfx. Two
 * coroutines share one end time. BeginCountdown calls Die(true) once game time passes it. SetTimer
 * waits for the effect object, then shows the hero icon's death mark and configures the timer with
 * the remaining seconds. OnDestroy hides the mark, stops every started sound and clears the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DeathMarkCountdownEffectStatusComponent : EffectStatusComponent
{
    private List<AudioManager.RepeatingSfx> sfxList;
    private bool stopLoadingSfx;

    HeroIconSelector heroSelector;

    public override void Execute()
    {
        base.Execute();

        this.sfxList = new List<AudioManager.RepeatingSfx>();
        this.stopLoadingSfx = false;
        foreach(var soundAssetDM in this.status.datamodel.effect.asset.soundAssetList)
		{
			// A per-iteration local, so each load callback captures its own asset data.
			SoundAssetDM sdm = soundAssetDM;
            AudioFactory.instance.LoadAudioAsset(new AudioFactory.SoundAssetFactoryParams() { soundAssetDM = sdm }, 
		         delegate (SoundProxy sp) 
            {
		            // Loads that finish after OnDestroy are dropped, so no sound starts on a
		            // destroyed status.
		            if (this.stopLoadingSfx == true) return;
		            if (sp == null)
		            {
                        Log.Warning("DeathMarkCountdownEffectStatusComponent: Could not load sound: AssetName {0}, BundleId {1}", 
                                sdm.soundAssetName, sdm.soundAssetBundleId);
		                return;
		            };
		            
		            AudioManager.RepeatingSfx repeatingSfx;
		            // A loopDuration of zero or less plays with default parameters. A positive one
		            // is passed along as the loop length.
		            if (sdm.loopDuration <= 0)
                        repeatingSfx = AudioManager.instance.PlayRepeatingSfx(sp.audioClip);
                    else
                        repeatingSfx = AudioManager.instance.PlayRepeatingSfx(sp.audioClip, 0f, 0f, sdm.loopDuration);

                    this.sfxList.Add(repeatingSfx);
		        }
		    );
        }

        // Example: current time 10 and duration 5 give an endTime of 15, shared by both
        // coroutines.
        float endTime = MiniGameRealTime.instance.time + this.status.datamodel.duration;
        StartCoroutine(BeginCountdown(endTime));
        StartCoroutine(SetTimer(endTime));
    }

    IEnumerator BeginCountdown(float endTime)
    {
        // The comparison is <=, so death happens on the first frame when time is past endTime.
        while (MiniGameRealTime.instance.time <= endTime)
            yield return null;
        this.characterEntity.Die(true);
    }

    IEnumerator SetTimer(float endTime)
    {
        // The effect object may appear later than Execute, so this polls each frame until it
        // exists.
        while(this.targetEffectStatusObject == null)
            yield return null;

        if(this.characterEntity is HeroEntity)
        {
            HeroEntity hero = this.characterEntity as HeroEntity;
            this.heroSelector = UIManager.instance.heroIconSelectorUIManager.heroIconSelectorDictionary[hero.championInstance];
        }

        if(this.heroSelector != null)
            this.heroSelector.markOfDeath.SetActive(true);

        SkillEffectTimerController timer = this.targetEffectStatusObject.GetComponentInChildren<SkillEffectTimerController>();
        if(timer != null)
            timer.Configure(endTime - MiniGameRealTime.instance.time, SkillEffectTimerController.ConfigureType.Stack);
    }

    protected override void OnDestroy()
    {
        if(this.heroSelector != null)
            this.heroSelector.markOfDeath.SetActive(false);

        // Set before the stops, so any callback that is still pending stays inert.
        this.stopLoadingSfx = true;
        foreach(var sound in this.sfxList)
        {
            sound.Stop();
        }
        this.sfxList.Clear();
        base.OnDestroy();
    }
}
