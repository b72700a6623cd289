/*
 * Plays an upgrade effect. ShowEffect(EffectType) picks the localization key set for the effect
 * type, writes its localized text into the optional label, activates the optional level-up
 * container, then runs the base ShowEffect.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class HeroUpgradeEffect : ShowSpecialEffectController {

    public enum EffectType {
        None,
        HeroLvUp,
        SkillLvUp,
        HeroLvlCapIncreased
    }

    /// <summary>
    /// One localization key per effect type; if a key is left empty, that type changes no text.
    /// </summary>
    public string championLvlUpKey;
    public string skillLvlUpKey;
    public string championLvlCapIncreased;

    public GameObject levelUpContainer;
    public UILabel levelUpText;

    public void ShowEffect(EffectType effectType) {
        if(levelUpText != null) {
            string key = string.Empty;
            // None, or a type whose key field is empty, leaves the label's existing text
            // untouched.
            switch(effectType) {
                case EffectType.HeroLvUp:
                    key = championLvlUpKey;
                    break;
                case EffectType.SkillLvUp:
                    key = skillLvlUpKey;
                    break;
                case EffectType.HeroLvlCapIncreased:
                    key = championLvlCapIncreased;
                    break;
                default:
                    break;
            }
            if(!string.IsNullOrEmpty(key)) {
                levelUpText.text = Singleton<AppLocalization>.instance.Get(key);
            }
        }
        if(levelUpContainer != null) {
            levelUpContainer.SetActive(true);
        }
        ShowEffect();
    }
}
