/*
 * Before each play, fills the inherited clip, volume and pitch from the shared config bundle named
 * by soundKey, taking the next entry in order or a random one. The base class then plays whatever
 * settings are set.
 */
using UnityEngine;

public class UIPlayDynamicSound : UIPlaySound
{
    /// <summary>
    /// CYCLIC steps through the bundle's configs in list order, wrapping at the end; SHUFFLE picks
    /// one at random on each play.
    /// </summary>
    public enum LoopType
    {
        CYCLIC,
        SHUFFLE,
    }

    public string soundKey;

    public LoopType loopType;

    public override void Play() {
        var soundBundle = UIPlayDynamicSoundConfig.Instance.TryGetValue(soundKey);
        if (soundBundle == null) {
            Log.Warning("UIPlayDynamicSound: Null bundle for dynamic sound key {0}", soundKey);

        } else if (BridaFen.Common.Singleton.Singleton<AudioManager>.instance.isSFXEnabled) {
            UIPlayDynamicSoundConfig.SoundConfig config;
            string warnMessage;

            switch (this.loopType) {
                case LoopType.CYCLIC:
                    config = soundBundle.nextConfig;
                    warnMessage = string.Format("UIPlayDynamicSound: No config defined for sound bundle {0}", soundKey);
                    break;

                case LoopType.SHUFFLE:
                    config = soundBundle.configs.GetRandomElement();
                    warnMessage = string.Format("UIPlayDynamicSound: No config defined for sound bundle {0}", soundKey);
                    break;

                default:
                    config = null;
                    warnMessage = string.Format("UIPlayDynamicSound: Undefined loop type {0}", this.loopType);
                    break;
            }

            if (config == null) {
                Log.Warning(warnMessage);
            } else {
                this.audioClip = config.audioClip;
                this.volume = config.volume;
                this.pitch = config.pitch;
            }
        }
        // Runs in every case, so a missing bundle or config replays the previous clip settings.
        base.Play();
    }
}
