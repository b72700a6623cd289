/*
 * Plays an upgrade effect with an optional sound and an optional delayed after-effect. ShowEffect
 * starts two coroutines at once: one shows the effect and hides it after timeToTurnOff seconds,
 * and the other turns on the after-effect after afterEffectDelay. StopEffect ends both coroutines,
 * stops the last sound started and hides both objects.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;

public class ShowSpecialEffectController : MonoBehaviour
{
    public GameObject upgradeEffect;
    public GameObject afterEffectPrefab;
    public float afterEffectDelay;
    public AudioClip upgradeSfx;

    public float timeToTurnOff = 5.0f;

    /// <summary>
    /// Holds the index returned by PlaySfx, so StopEffect stops only that sound. If upgradeSfx is
    /// null, the index from an earlier play is kept.
    /// </summary>
    private ulong audioClipPlayIndex;

    void Awake()
    {
        upgradeEffect.SetActive(false);

        if(afterEffectPrefab != null)
        {
            afterEffectPrefab.SetActive(false);
        }
    }

    public void ShowEffect()
    {
        StartCoroutine(ShowEffectCoroutine());
        StartCoroutine(ShowAfterEffectCoroutine());
    }

    public void StopEffect()
    {
        StopAllCoroutines();

        Singleton<AudioManager>.instance.StopSfxBySoundIndex(audioClipPlayIndex);

        upgradeEffect.SetActive(false);
        if(afterEffectPrefab != null)
            afterEffectPrefab.SetActive(false);
    }

    protected IEnumerator ShowEffectCoroutine()
    {
        if (upgradeSfx != null)
            audioClipPlayIndex = Singleton<AudioManager>.instance.PlaySfx(upgradeSfx);

        // Turning the object off before turning it on gives its components a disable/enable cycle
        // even when it was already active.
        upgradeEffect.SetActive(false);
        upgradeEffect.SetActive(true);
        // A timeToTurnOff of zero or less leaves the effect on until StopEffect is called.
        if (timeToTurnOff <= 0.0f && upgradeEffect.activeInHierarchy) yield break;

        if(timeToTurnOff > 0.0f)
        {
            yield return new WaitForSeconds(timeToTurnOff);
            upgradeEffect.SetActive(false);
        }
    }

    protected IEnumerator ShowAfterEffectCoroutine()
    {
        // If the after-effect is already active, no second delay is started.
        if (afterEffectPrefab == null || afterEffectPrefab.activeInHierarchy)
            yield break;

        yield return new WaitForSeconds(afterEffectDelay);

        afterEffectPrefab.SetActive(true);
    }
}
