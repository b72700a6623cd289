/*
 * One category filter toggle in the achievements screen. Configure stores the category id,
 * selected state and callback, and writes a label from the localized category name with the
 * completed and total counts; a click reports the id, and Update keeps a selected button on when
 * its toggle group has none active.
 */
using UnityEngine;
using System;
using BridaFen.Common.Singleton;

[RequireComponent(typeof(UIToggle))]
public class TrophyFilterButton : MonoBehaviour {
    public UILabel label;
    private UIToggle toggle;
    private Action<string> callback;
    private string _achievementFilter;

    public bool selected { get; set; }
    public string achievementFilter { get { return _achievementFilter; } }

    private void Awake() {
        // Cached here for Configure; RequireComponent keeps a UIToggle on the object.
        toggle = GetComponent<UIToggle>();
    }

    public void Configure(TrophyController.AchievementCounter filter, bool _selected, Action<string> cb) {
        _achievementFilter = filter.achCategory.id;
        selected = _selected;
        toggle.value = selected;
        callback = cb;
        // The localized name is used as a format string, with completed as argument 0 and total as
        // argument 1.
        label.text = string.Format(AppLocalization.instance.Get(filter.achCategory.categoryName), filter.completed, filter.total);
    }

    private void OnClick() {
        if (callback != null) {
            callback(achievementFilter);
        }
    }

    private void Update() {
        // Turns the selected button back on whenever its group ends up with no active toggle, e.g.
        // after tapping the current filter deselects it.
        if (selected && UIToggle.GetActiveToggle(toggle.group) == null) {
            toggle.value = true;
        }
    }
}
