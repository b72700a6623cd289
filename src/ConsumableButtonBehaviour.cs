/*
 * A UI button for one consumable item that shows its stock, icon, cooldown fill and ready state. A
 * click first selects the card, and a second click activates it through ConsumablesUIManager.
 * Assigning datamodel sets up the stock and the charge meter and can start the cooldown. Assigning
 * skill hooks the skill's end and cancel events. When the effect ends, the end handler takes one
 * from the stock, restarts the cooldown and reports the use through SessionManager. Every frame,
 * Update checks whether using the item would change anything and shows or hides the clickable icon
 * to match.
 */
using UnityEngine;
using DataModel;
using System;

public class ConsumableButtonBehaviour : MonoBehaviour
{
    /// <summary>
    /// Backing field for datamodel; the setter reads it straight away, so assigning null throws
    /// there.
    /// </summary>
    private ConsumableDM _datamodel;

    /// <summary>
    /// Invoked with datamodel.id when an empty consumable is activated after the tutorial, so the
    /// caller can open the shop for that item.
    /// </summary>
    public System.Action<string> openShopAction;

    public UILabel quantityLabel;
    public GameObject quantityContainer;
    public UISprite spriteIcon;
    public UISprite spriteIconOff;
    public UISprite spriteCooldown;
    public bool invertedCoolDown;
    public bool enegyAlwaysVisible;
    public UISprite readySprite;
    public UISprite cancelSprite;
    public ColorSelectorUI iconColorSelector;

    public delegate void ChangeMeterHandler(ConsumableButtonBehaviour cb, float value);
    /// <summary>
    /// Raised on every chargeMeter assignment with the already clamped value, including repeated
    /// per-frame updates from the cooldown coroutine.
    /// </summary>
    public event ChangeMeterHandler OnChangeMeter;

    public ConsumableDM datamodel
    {
        get { return _datamodel; }

        set
        {
            _datamodel = value;
            quantity = _datamodel.quantity;
            // The card starts ready only if it is in stock and the skill allows it: quantity 2
            // with readyOnStart gives 1, while quantity 0 gives 0 whatever the skill says.
            chargeMeter = (quantity > 0 && _datamodel.skillDM.readyOnStart) ? 1f : 0f;

            spriteIcon.spriteName = _datamodel.asset2dOn;
            spriteIconOff.spriteName = _datamodel.asset2dOff;

            // Cards that are not ready at start begin charging at once; if the stock is empty, the
            // coroutine just pins the meter to 0.
            if (!_datamodel.skillDM.readyOnStart) RestartCooldown();
        }
    }

    private bool _enableClickIfNeeded = true;
    /// <summary>
    /// Only the "on" icon's GameObject is toggled; ActivateConsumable also reads this flag as a
    /// guard, and Update overwrites it each frame from IsNeeded.
    /// </summary>
    private bool enableClickIfNeeded
    {
        get { return _enableClickIfNeeded; }
        set { _enableClickIfNeeded = value; spriteIcon.gameObject.SetActive(_enableClickIfNeeded); }
    }

    private int _quantity;
    public int quantity
    {
        get { return _quantity; }
        set
        {
            _quantity = value;
            enableClickIfNeeded = _quantity > 0;
            // The label never shows a negative count, so a quantity of -1 is displayed as "0".
            quantityLabel.text = Mathf.Max(0, _quantity).ToString();
        }
    }

    private float _chargeMeter;
    public float chargeMeter
    {
        get { return _chargeMeter; }
        set
        {
            // Clamping means 1.3 is stored as 1, so the exact equality check below still detects a
            // full meter.
            _chargeMeter = Mathf.Clamp01(value);
            spriteCooldown.fillAmount = _chargeMeter;
            readySprite.gameObject.SetActive(_chargeMeter == 1.0);

            if (OnChangeMeter != null) OnChangeMeter.Invoke(this, _chargeMeter);
        }
    }

    public bool isOnCooldown
    {
        // True for any value below 1, including the 0 that an empty stock holds.
        get { return _chargeMeter < 1.0; }
    }

    private Skill _skill;

    public Skill skill
    {
        get { return _skill; }

        set
        {
            _skill = value;

            _skill.applyMethod.OnEnd += OnApplyMethodEndHandler;
            _skill.applyMethod.OnCancel += HandleOnCancel;

        }
    }

    /// <summary>
    /// Decides whether using the card would have any effect. With no stock it is false. For the
    /// first energy effect found, the answer is true only if at least one hero's skill bar is not
    /// full. For a lives effect it is false when an ESCAPE mission has taken no lives or an
    /// OBJECTIVE mission is still at full health; otherwise the loop goes on, and it ends with
    /// true.
    /// </summary>
    private bool IsNeeded
    {
        get
        {
            if (quantity <= 0)
            {
                return false;
            }
            foreach (var effect in datamodel.skillDM.effectList)
            {
                if (effect.effectType == EffectType.MODIFY_SKILL_ENERGY)
                {
                    foreach (var h in DisposableSingleton<UIManager>.instance.heroIconSelectorUIManager.heroIconSelectorDictionary)
                    {
                        if (!h.Value.isSkillBarFull) return true;
                    }
                    return false;
                }
                else if (effect.effectType == EffectType.MODIFY_MINIGAME_VALUE && datamodel.skillDM.scope.skillScopeType == SkillScopeType.MINIGAME_VALUE_LIVES)
                {
                    if (DisposableSingleton<MiniGameManager>.instance.missionDM.missionType == MissionType.ESCAPE)
                    {
                        EscapeRuleBook escapeBook = DisposableSingleton<MiniGameManager>.instance.ruleBook as EscapeRuleBook;
                        if (escapeBook.livesTaken == 0)
                        {
                            return false;
                        }
                    }
                    else if (DisposableSingleton<MiniGameManager>.instance.missionDM.missionType == MissionType.OBJECTIVE)
                    {
                        ObjectiveRuleBook ruleBook = DisposableSingleton<MiniGameManager>.instance.ruleBook as ObjectiveRuleBook;
                        if (ruleBook.remainingHpPercent == 1.0f)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }
    }

    private void Update()
    {
        // Re-evaluated every frame, so game state changes such as a full skill bar hide the icon
        // without any explicit notification.
        enableClickIfNeeded = IsNeeded;
    }

    private void OnApplyMethodEndHandler()
    {
        if (_skill != null)
        {
            if (_skill.datamodel.skillApplyMethod == SkillApplyMethod.DOUBLE_TAP)
            {
                // For double-tap skills, the cancel sprite marks a pending effect; it is cleared
                // once the effect has ended.
                cancelSprite.enabled = false;
            }
        }

        // Consumables are done through the normal mission play flow, but
        // not if the mission has already finished. We clear the consumables immediately
        // on mission finished to avoid activating a support card on a menu popup
        // such as the onComplete menu which is shown immediately
        if (DisposableSingleton<MissionController>.instance.missionFinished)
            return;

        // The stock is decremented before the restart, so using the last item makes UpdateCoolDown
        // set the meter to 0 and stop.
        quantity--;
        RestartCooldown();

        // Usage is reported only outside the tutorial and only in missions not started from the
        // editor.
        if (TutorialState.IsDone && !DisposableSingleton<MiniGameManager>.instance.model.startedFromEditor)
        {
            DisposableSingleton<MiniGameManager>.instance.reportGatherer.AddBoosterUsed(datamodel.id);
            string eventId = DisposableSingleton<MiniGameManager>.instance.currentEventId;
            // Without an event id, the event-less overload is used and its response is ignored.
            // With an event id, any error ends the game with err.code.
            if (string.IsNullOrEmpty(eventId))
            {
                Singleton<SessionManager>.instance.UseConsumable(datamodel.id, DisposableSingleton<MiniGameManager>.instance.ruleBook.GetLivesBeforeConsumable(), delegate (DefaultResponse response) { });
            }
            else
            {
                Singleton<SessionManager>.instance.UseConsumable(DisposableSingleton<MiniGameManager>.instance.currentEventId, datamodel.id, DisposableSingleton<MiniGameManager>.instance.ruleBook.GetLivesBeforeConsumable(), delegate(Error err, DefaultResponse response) 
                {
                    if(err != null)
                    {
                        DisposableSingleton<MiniGameManager>.instance.GameFinished(err.code);
                    }
                });
            }
        }
    }

    private void HandleOnCancel()
    {
        // Clears the pending marker and releases InputManager's isFiringSkill flag, which
        // ActivateConsumable checks before starting another effect.
        cancelSprite.enabled = false;
        DisposableSingleton<InputManager>.instance.isFiringSkill = false;
    }

    public void ChangeIconColor(bool dark)
    {
        // colorList index 1 is used for dark and 0 for normal; ResizeButton asks for dark on
        // shrunk, unselected buttons.
        spriteIcon.color = iconColorSelector.colorList[dark ? 1 : 0];
        spriteIconOff.color = spriteIcon.color;
    }

    /// <summary>
    /// Set by CancelCooldown to end a running cooldown loop early; the coroutine clears it again
    /// once the meter is full.
    /// </summary>
    private bool cancelCooldown = false;
    System.Collections.IEnumerator UpdateCoolDown()
    {
        if (_quantity <= 0)
        {
            chargeMeter = 0.0f;
            yield break;
        }
        // Charging does not advance until the minigame has started, so the countdown begins from
        // the start time, not from scene load.
        while (!DisposableSingleton<MiniGameManager>.instance.hasStarted)
        {
            yield return null;
        }
        // With a cooldown of 10 and a start time of 100, endTime is 110; at time 104 the meter is
        // 1 - 6/10 = 0.4.
        var endTime = Singleton<MiniGameRealTime>.instance.time + _datamodel.skillDM.cooldown;
        while (Singleton<MiniGameRealTime>.instance.time < endTime && !cancelCooldown)
        {
            chargeMeter = 1.0f - ((endTime - Singleton<MiniGameRealTime>.instance.time) / _datamodel.skillDM.cooldown);
            yield return null;
        }
        chargeMeter = 1.0f;
        cancelCooldown = false;
    }

    public void RestartCooldown()
    {
        // The coroutine is hosted on MiniGameManager, so its lifetime follows that object rather
        // than this button's GameObject.
        DisposableSingleton<MiniGameManager>.instance.StartCoroutine(UpdateCoolDown());
    }

    public void CancelCooldown()
    {
        // The flag is set only while a cooldown is actually running with stock, so it cannot be
        // left set and cut short a later cooldown.
        if (quantity > 0 && chargeMeter < 1.0f)
        {
            cancelCooldown = true;
        }
    }

    private void OnClick()
    {
        // Disallow all interaction with consumables if the mission
        // has been marked as finished, this prevents us from clicking
        // on a consumable while e.g. a popup is showing
        if (DisposableSingleton<MissionController>.instance.missionFinished)
            return;

        // toggle support card
        bool isSupportCardSelected = DisposableSingleton<ConsumablesUIManager>.instance.consumablesFolderUIManager.selectedButton == this;
        // A second click on the already selected card activates it. For double-tap cards, a click
        // while the cancel sprite shows cancels the pending effect instead.
        if (isSupportCardSelected)
        {
            if (datamodel.skillDM.skillApplyMethod == SkillApplyMethod.DOUBLE_TAP)
            {
                // if card is selected
                if (cancelSprite.enabled)
                {
                    // cancel effect
                    skill.applyMethod.CancelSkill();
                }
                else // CARD SELECT TYPE 2 - activate
                {
                    ActivateConsumable();
                }
            }
            else // CARD SELECT TYPE 1 - activate and deselect card
            {
                // Single-step cards are deselected, which restores every button's size, and then
                // fire.
                DisposableSingleton<ConsumablesUIManager>.instance.consumablesFolderUIManager.UnselectAllButtons();
                ActivateConsumable();
            }
        }
        else // Card selectd
        {
            DisposableSingleton<ConsumablesUIManager>.instance.consumablesFolderUIManager.SelectButton(this);
            // Selecting also shows this skill's description through UIManager.
            DisposableSingleton<UIManager>.instance.ChangeSkillString(datamodel.skillDM);
        }
    }

    private void ActivateConsumable()
    {
        // An empty card with a shop action opens the shop, only after the tutorial, and returns.
        // Without that action it falls through to the guard below, where the cleared click flag
        // stops it.
        if (quantity <= 0)
        {
            if (openShopAction != null)
            {
                if (TutorialState.IsDone)
                {
                    openShopAction.Invoke(datamodel.id);
                }
                return;
            }
        }
        // The card is blocked before the game starts, while it would have no effect, while another
        // skill is firing, during cooldown, and after the mission has finished.
        if (!DisposableSingleton<MiniGameManager>.instance.hasStarted || !enableClickIfNeeded || DisposableSingleton<InputManager>.instance.isFiringSkill)
            return;

        if (isOnCooldown || DisposableSingleton<MissionController>.instance.missionFinished)
            return;

        DisposableSingleton<ConsumablesUIManager>.instance.StartConsumableEffect(this);

        if (datamodel.skillDM.skillApplyMethod == SkillApplyMethod.DOUBLE_TAP)
        {
            cancelSprite.enabled = true;
        }
        // This hides the icon only until the next Update recomputes it from IsNeeded.
        enableClickIfNeeded = false;

        // store the number of lives before the card is used
        DisposableSingleton<MiniGameManager>.instance.ruleBook.StoreLivesBeforeConsumable();

        DisposableSingleton<UIManager>.instance.OnActivateConsumable(this);
        DisposableSingleton<UIManager>.instance.OnEntityUnselected();
        if (!TutorialState.IsDone)
        {
            // Activation counts as the tutorial's confirm step only when the tutorial is on that
            // exact step.
            if (TutorialState.currentStep == TutorialState.Step.MissionA_ConfirmUseSupportCard)
            {
                TutorialState.Advance();
            }
        }
    }
}
