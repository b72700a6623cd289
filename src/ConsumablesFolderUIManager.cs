/*
 * Keeps the registered consumable buttons and the currently selected one, and animates their scale
 * as feedback. When a card is selected, it grows to 1.1 and the others shrink to 0.9 and darken;
 * clearing the selection returns all of them to 1. Buttons register through addCooldownBar, and
 * each button's own click handler calls SelectButton and UnselectAllButtons here.
 */
using Holoville.HOTween;
using System.Collections.Generic;
using UnityEngine;

public class ConsumablesFolderUIManager : MonoBehaviour
{
    public Transform container;
    public Transform offset;
    public GameObject blockedContainer;
    public GameObject nonBlockedContainer;

	private const float animationDuration = 0.13f;
	private const float animationScaleFactor = 0.1f;
		
    List<ConsumableButtonBehaviour> consumableButtons = new List<ConsumableButtonBehaviour>();

    private ConsumableButtonBehaviour _selectedButton;

    public ConsumableButtonBehaviour selectedButton
    {
        get { return _selectedButton; }
    }

    public void Init(bool blocked)
    {
        // Shows exactly one of the two containers, depending on whether consumables are blocked.
        blockedContainer.SetActive(blocked);
        nonBlockedContainer.SetActive(!blocked);
    }

    public void addCooldownBar(ConsumableButtonBehaviour cb)
    {
        consumableButtons.Add(cb);
    }
	
    public void SelectButton(ConsumableButtonBehaviour button)
    {
        //Deselect any button selected to double tap
        if (_selectedButton != null && _selectedButton.datamodel.skillDM.skillApplyMethod == SkillApplyMethod.DOUBLE_TAP)
        {
            _selectedButton.cancelSprite.enabled = false;
            if (_selectedButton.skill != null)
            {
                (_selectedButton.skill.applyMethod as DoubleTapApplyMethodComponent).CancelSkill();
            }
        }
        _selectedButton = button;

        // feedback
        foreach (var b in consumableButtons)
        {
            // With three buttons, selecting the second scales them to 0.9, 1.1 and 0.9.
            ResizeButton(b, b == _selectedButton ? 1.1f : 0.9f);
        }
    }

    public void UnselectAllButtons()
    {
        // Clears the skill description that SelectButton's caller displayed.
        DisposableSingleton<UIManager>.instance.ChangeSkillString(null);

        _selectedButton = null;

        foreach (var b in consumableButtons)
        {
            ResizeButton(b);
        }
    }

    private void ResizeButton(ConsumableButtonBehaviour button, float factor = 1f)
    {
        // Each resize starts a 0.13-second ease-in tween of localScale toward the uniform factor.
        HOTween.To(
                    button.transform, animationDuration,
                    new TweenParms()
                        .Prop("localScale", Vector3.one * factor)
                        .Ease(EaseType.EaseInCubic)
                );
        // Only shrunk buttons are darkened; the 1.1 and 1.0 scales use the normal color.
        button.ChangeIconColor(factor < 1f);
    }

    // Mouse callbacks are on each of the ConsumableButtonBehaviour
}
