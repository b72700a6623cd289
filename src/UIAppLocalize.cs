using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// Localize widget puts the specified localization key on the target text or texture.
/// </summary>

[RequireComponent(typeof(UIWidget))]
public class UIAppLocalize : MonoBehaviour
{
    public string key;

    private bool mStarted = false;

    /// <summary>
    /// Relocalizes on enable only after Start has run, so the first pass always happens in Start
    /// and none runs while the localization singleton is missing.
    /// </summary>
    void OnLocalize () { Localize(); }
    void OnEnable () { if (mStarted && Singleton<AppLocalization>.instance != null) Localize(); }
    void Start () { mStarted = true; if (Singleton<AppLocalization>.instance != null) Localize(); }

    /// <summary>
    /// Force-localize the widget.
    /// </summary>
    public void Localize ()
    {
        AppLocalization loc = Singleton<AppLocalization>.instance;
        UIWidget w = GetComponent<UIWidget>();
        UILabel lbl = w as UILabel;
        UISprite sp = w as UISprite;

        // If no localization key has been specified, use the label's text as the key
        if (string.IsNullOrEmpty(key) && lbl != null) key = lbl.text;

        // If we still don't have a key, leave the value as blank
        string val = string.IsNullOrEmpty(key) ? "" : loc.Get(key);

        if (lbl != null)
        {
            UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);

            // A label belonging to an input field gets the text as its placeholder so typed text
            // is not overwritten.
            if (input != null && input.label == lbl)
            {
                input.defaultText = val;
            }
            else
            {
                lbl.text = val;
            }
        }
        else if (sp != null)
        {
            // On sprites the translated value is a sprite name, and the sprite is resized to that
            // sprite's native size.
            sp.spriteName = val;
            sp.MakePixelPerfect();
        }
    }
}
