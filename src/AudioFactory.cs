/*
 * Loads sound assets into pooled SoundProxy components and plays them through AudioManager. A
 * SoundAssetFactoryParams gives the sound name and bundle id, taken either from a SoundAssetDM or
 * from a random entry of an AttackSoundDM. LoadAudioAsset takes a proxy from the free list or
 * creates one. It runs the proxy's ChangeAssetCoroutine and passes the proxy to a callback once
 * loading ends. The play methods start the clip and then return the proxy to the free list. A
 * proxy that is handed out stays in the busy list until Recycle moves it back, and Recycle refuses
 * any proxy that is not busy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioFactory : BridaFen.Common.Singleton.Singleton<AudioFactory>
{
    /// <summary>
    /// Fallback lifetime in seconds that PostInstantiate gives AutoDestroy when the SoundAssetDM
    /// has no positive loopDuration.
    /// </summary>
    public const float timeForSelfDestructAssets = 3;

    /// <summary>
    /// Input for one load. When soundAssetDM is set, it takes priority over attackSoundDM for both
    /// soundName and bundleId.
    /// </summary>
    public class SoundAssetFactoryParams
    {
        public SoundAssetDM soundAssetDM;
        public AttackSoundDM attackSoundDM;
        
        /// <summary>
        /// When set, the asset is loaded into this proxy instead of a pooled one. On a failed load
        /// it is not recycled, because the pool did not hand it out.
        /// </summary>
        public SoundProxy soundProxyInstance;
        
        public Transform parent;

        /// <summary>
        /// Picked on first read and then cached, so soundName and bundleId read later describe the
        /// same random entry of attackSoundDM.data.
        /// </summary>
        AttackSoundData _attackSoundData;
        AttackSoundData attackSoundData
        {
            get
            {
                if (_attackSoundData == null)
                {
                    _attackSoundData = attackSoundDM.data.GetRandomElement();
                }
                return _attackSoundData;
            }
        }
        
        public string soundName
        {
            get
            {
                if (soundAssetDM != null)
                {
                    return soundAssetDM.soundAssetName;
                }
                if (attackSoundDM == null)
                {
                    Log.Warning("ERROR: CAN NOT RETRIEVE SOUND");
                    return null;
                }
                // A missing data array gives an empty name, which LoadAudioAsset treats as not set
                // and reports as an error.
                if (attackSoundDM.data == null)
                {
                    Log.Warning("ERROR: NO ARRAY OF SOUND DEFINED! attackSoundId: {0}", attackSoundDM.id);
                    return string.Empty;
                }
                return attackSoundData.soundName;
            }
        }
        
        public int bundleId
        {
            get
            {
                if (soundAssetDM != null)
                {
                    return soundAssetDM.soundAssetBundleId;
                }
                if (attackSoundDM == null)
                {
                    Log.Warning("ERROR: CAN NOT RETRIEVE SOUND");
                    return -1;
                }
                if (attackSoundDM.data == null)
                {
                    Log.Warning("ERROR: NO ARRAY OF SOUND DEFINED!. attackSoundId: {0}", attackSoundDM.id);
                    return -1;
                }
                return attackSoundData.soundBundleId;
            }
        }

        public override string ToString()
        {
            return string.Format("[SoundAssetFactoryParams soundAssetDM {0}]", soundAssetDM);
        }
    }

    List<SoundProxy> soundProxyFreeList = new List<SoundProxy>();
    List<SoundProxy> soundProxyBusyList = new List<SoundProxy>();

    Dictionary<string, ulong> assetCounter;
    /// <summary>
    /// Builds a display name with a counter per name. The first call for "hit" gives "[AUDIO] hit
    /// (0)" and the second gives "[AUDIO] hit (1)". The dictionary is created on first use.
    /// </summary>
    string GetAssetName(string assetName)
    {
        if (assetCounter == null)
        {
            assetCounter = new Dictionary<string, ulong>();
        }

        if (assetCounter.ContainsKey(assetName))
        {
            assetCounter[assetName]++;
        }
        else
        {
            assetCounter.Add(assetName, 0);
        }
        
        return string.Format ("[AUDIO] {0} ({1})", assetName, assetCounter[assetName]);
    }
    
    public void LoadAudioAsset(SoundAssetFactoryParams p, System.Action<SoundProxy> cb)
    {
        StartCoroutine(LoadAudioAssetCoroutine(p,cb));
    }
    
    /// <summary>
    /// Waits for the load, then calls cb with the proxy. On any failure cb still runs, with null,
    /// so callers only need a null check.
    /// </summary>
    IEnumerator LoadAudioAssetCoroutine(SoundAssetFactoryParams p, System.Action<SoundProxy> cb)
    {
        AsyncResult<SoundProxy> asyncResult = LoadAudioAsset(p);
        if (asyncResult != null)
        {
            yield return StartCoroutine(asyncResult.WaitForCompletition());
        }
        else
        {
            Log.Error("Unable to load audio ... LoadAudioAsset returned null async result ...");
            asyncResult = new AsyncResult<SoundProxy>();
            asyncResult.error = true;
            asyncResult.value = null;
            asyncResult.isDone = true;
        }
        
        cb(asyncResult.value);
    }
    
    /// <summary>
    /// Sets up a proxy synchronously and returns a result that completes later, when the asset
    /// change coroutine finishes. Error paths return a result that is already finished.
    /// </summary>
    AsyncResult<SoundProxy> LoadAudioAsset(SoundAssetFactoryParams p)
    {
        AsyncResult<SoundProxy> asyncResult = new AsyncResult<SoundProxy>();
        
        SoundProxy soundProxy = p.soundProxyInstance;
        
        if (soundProxy == null)
        {
            soundProxy = TakeSoundProxy();    
        }
        
        // Reached when the free pool could not hand out its first entry; the result carries null.
        if (soundProxy == null)
        {
            asyncResult.value = soundProxy;
            asyncResult.error = true;
            asyncResult.isDone = true;
            return asyncResult;
        }
        
        // All pooled proxies are components on the one pool GameObject, so this reparents and
        // resets that shared transform. With no parent given, the object goes under the factory.
        soundProxy.transform.parent = p.parent != null ? p.parent : transform;
        soundProxy.transform.localScale= Vector3.one;
        soundProxy.transform.localRotation = Quaternion.identity;
        soundProxy.transform.localPosition = Vector3.zero;
        
        // For attack sounds, the cached random pick keeps soundName and bundleId describing the
        // same entry across these repeated reads.
        if(!string.IsNullOrEmpty(p.soundName) && p.bundleId >= -1)
        {
            StartCoroutine(CallChangeAudioAssetCoroutine(soundProxy, p.soundName, p.bundleId, () =>
                              {
                                  asyncResult.value = soundProxy;
                                  asyncResult.isDone = true;
                              }));
        }
        else
        {
            Log.Warning("WARNING: assetName or bundleId not set! ({0},{1})", p.soundName, p.bundleId);
            // Only proxies taken from the pool go back to the free list; a proxy the caller
            // supplied stays with the caller.
            if (p.soundProxyInstance == null)
            {
                Recycle(soundProxy);
            }
            asyncResult.error = true;
            asyncResult.isDone = true;
        }
        
        return asyncResult;        
    }

    IEnumerator CallChangeAudioAssetCoroutine(SoundProxy soundProxy, string assetName, int bundleId, System.Action callback)
    {
        yield return StartCoroutine(soundProxy.ChangeAssetCoroutine(assetName, bundleId, false));
        callback();
    }
    
    /// <summary>
    /// Names the proxy's GameObject with a counted name and adds an AutoDestroy. Its lifetime is
    /// the loop duration, or timeForSelfDestructAssets when that is not positive. p.soundAssetDM
    /// must be non-null here.
    /// </summary>
    void PostInstantiate(SoundProxy soundProxy, SoundAssetFactoryParams p)
    {   
        soundProxy.gameObject.name = GetAssetName(p.soundName);
        AutoDestroy ad = soundProxy.gameObject.AddComponent<AutoDestroy>();
        ad.timeForSelfDestructSeconds = p.soundAssetDM.loopDuration > 0 ? p.soundAssetDM.loopDuration : timeForSelfDestructAssets;
    }
    
    /// <summary>
    /// Loads the sound, waits delaySeconds, then plays it. PlayAudioCoroutine recycles the proxy
    /// right after the play call.
    /// </summary>
    public void LoadAndPLayAudio(SoundAssetDM a_soundAssetDM)
    {
        if (a_soundAssetDM == null)
        {
            Log.Warning("WARNING: SoundAssetDM IS NULL");
            return;
        }
        LoadAudioAsset(new SoundAssetFactoryParams() { soundAssetDM = a_soundAssetDM }, (sp) =>
           {
               if (sp != null)
               {
                   StartCoroutine(PlayAudioCoroutine(sp, a_soundAssetDM));
               }
               else
               {
                   Log.Warning("Unable to load sound asset: AssetName: {0}, BundleId: {1}", a_soundAssetDM.soundAssetName, a_soundAssetDM.soundAssetBundleId);
               }
           });
    }

    /// <summary>
    /// Plays right after loading, with no delay and no looping, then recycles at once. A null
    /// argument returns silently.
    /// </summary>
    public void LoadAndPLayAudio(AttackSoundDM a_attackSoundDM)
    {
        if (a_attackSoundDM == null)
        {
            return;    
        }
        LoadAudioAsset(new SoundAssetFactoryParams() { attackSoundDM = a_attackSoundDM }, (sp) =>
         {
             if (sp != null)
             {
                 AudioManager.instance.PlaySfx(sp.audioClip);    
                 Recycle(sp);
             }
             else
             {
                 Log.Warning("Unable to load attack sound asset: AttackSoundId: {0}", a_attackSoundDM.id);
             }
         });
    }
    
    /// <summary>
    /// A positive loopDuration selects PlayRepeatingSfx with that duration; otherwise the clip
    /// plays once.
    /// </summary>
    IEnumerator PlayAudioCoroutine(SoundProxy sp, SoundAssetDM a_soundAssetDM)
    {
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(a_soundAssetDM.delaySeconds));
        
        if (a_soundAssetDM.loopDuration > 0f)
        {
            AudioManager.instance.PlayRepeatingSfx(sp.audioClip, 0f, 0f, a_soundAssetDM.loopDuration);
        }
        else
        {
            AudioManager.instance.PlaySfx(sp.audioClip);
        }
        
        Recycle(sp);
    }

    GameObject _gameObjectPool;
    /// <summary>
    /// Created lazily as the single host for all SoundProxy components.
    /// </summary>
    GameObject gameObjectPool
    {
        get
        {
            if (_gameObjectPool == null)
            {
                _gameObjectPool = new GameObject("SoundProxy Pool");
            }
            return _gameObjectPool;
        }
    }
    
    /// <summary>
    /// Reuses the first free proxy if there is one, otherwise grows the pool. Either way the
    /// returned proxy is in the busy list.
    /// </summary>
    SoundProxy TakeSoundProxy()
    {
        if (soundProxyFreeList.Count > 0)
        {
            return TakeFromFreePool();
        }
        
        return CreateNewSoundProxy();
    }

    SoundProxy CreateNewSoundProxy()
    {
        SoundProxy soundProxy = gameObjectPool.AddComponent<SoundProxy>();
        soundProxyBusyList.Add(soundProxy);
        return soundProxy;
    }

    SoundProxy TakeFromFreePool()
    {
        SoundProxy soundProxy = soundProxyFreeList[0];
        if (soundProxyFreeList.Remove(soundProxy))
        {
            soundProxyBusyList.Add(soundProxy);
            return soundProxy;
        }

        Log.Error("ERROR: TakeFromFreePool: could not remove from free list");
        return null;
    }
    
    /// <summary>
    /// Moves a busy proxy back to the free list. Recycling a proxy twice, or one never taken from
    /// the pool, only logs an error.
    /// </summary>
    void Recycle(SoundProxy sp)
    {
        if (soundProxyBusyList.Contains(sp) == false)
        {
            Log.Error("ERROR: could not recycle item {0}", sp);
            return;
        }

        if (soundProxyBusyList.Remove(sp))
        {
            soundProxyFreeList.Add(sp);
            return;
        }

        Log.Error("ERROR: Recycle: could not remove from busy list");
    }
}
