/*
 * Binds four settings toggles to the music, sound-effect, vibration and high-end graphics settings
 * held by their managers. Start waits until initialization reports online, then copies each
 * manager's current state into its toggle. Each OnXOnOff handler flips its own toggle and writes
 * the new value back to the manager, so the toggle and the setting change together. The vibration
 * handler skips the feedback vibration on its first call only.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class AudioVibrationController : MonoBehaviour
{
    public UIToggle musicToggle;
    public UIToggle audioToggle;
    public UIToggle vibrationToggle;
    public UIToggle useHighEndVfxToggle;

    /// <summary>
    /// Cleared by the first OnVibrationOnOff call, which does not vibrate; every later call
    /// vibrates after storing the new setting, whether vibration was just turned on or off.
    /// </summary>
    private bool avoidFirstVibrate = true;

    IEnumerator Start()
    {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
        UpdateGeneralUI();
    }

    private void UpdateGeneralUI()
    {
        // Any volume above zero counts as on, so a stored volume of 0.4 shows the toggle as on.
        musicToggle.value = AudioManager.instance.MusicVolume > 0 ? true : false;
        audioToggle.value = AudioManager.instance.SfxVolume > 0 ? true : false;
        useHighEndVfxToggle.value = VfxManager.instance.IsHighEndGraphicsEnabled;
        vibrationToggle.value = VibrationManager.instance.IsEnabled;
    }

    public void OnMusicOnOff()
    {
        musicToggle.value = !musicToggle.value;
        // The stored volume becomes exactly 1 or 0, so a partial volume set elsewhere is replaced
        // on the first flip.
        AudioManager.instance.MusicVolume = musicToggle.value ? 1 : 0;
    }

    public void OnAudioOnOff()
    {
        audioToggle.value = !audioToggle.value;
        AudioManager.instance.SfxVolume = audioToggle.value ? 1 : 0;
    }

    public void OnVibrationOnOff()
    {
        vibrationToggle.value = !vibrationToggle.value;

        VibrationManager.instance.IsEnabled = vibrationToggle.value;

        if (avoidFirstVibrate)
        {
            avoidFirstVibrate = false;
        }
        else
        {
            VibrationManager.instance.Vibrate();
        }
    }
    
    public void OnHighEndVfxOnOff()
    {
        useHighEndVfxToggle.value = !useHighEndVfxToggle.value;
        VfxManager.instance.IsHighEndGraphicsEnabled = useHighEndVfxToggle.value;
    }
}
