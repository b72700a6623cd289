/*
 * Overlay for one tutorial step. When its step runs it shows its container, optionally disables
 * every button, collider and drag camera under uiContainer, and then re-enables the listed ones,
 * so only those stay usable. With stepMessages above zero it opens a tutorial dialog whose right
 * action advances the tutorial; otherwise the base class handles the step. With autoHide it hides
 * itself once a different step begins, and unsubscribes in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialUIController : TutorialShowDialogController
{
	public GameObject uiContainer;
	public GameObject container;
	public bool blockUI;

	public bool popupTransitionFlag;
	public bool autoHide;

	public int stepMessages;

	public List<UIButton> availableButtons;
	public List<Collider> availableColliders;

	protected override void Awake()
	{
		base.Awake();
        SetContainerActive(false);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
        TutorialState.StepChanged -= AutoHide;
	}

    private void SetContainerActive(bool active)
    {
		if (container != null)
		{
			container.SetActive(active);
		}
    }

	protected override void Setup()
	{
	}

	public override void ExecuteOnStep()
	{
        SetContainerActive(true);

		if (blockUI && uiContainer != null)
		{
			// Passing true also includes inactive children, so hidden elements are blocked as
			// well.
			var buttons = uiContainer.GetComponentsInChildren<UIButton>(true);
            foreach (var button in buttons)
            {
                button.isEnabled = false;
            }

            var colliders = uiContainer.GetComponentsInChildren<Collider>(true);
            foreach (var collider in colliders)
            {
                collider.enabled = false;
            }

            var dragComponents = uiContainer.GetComponentsInChildren<UIDragCamera>(true);
            foreach (var drag in dragComponents)
            {
                drag.enabled = false;
            }
		}

        // Re-enabling must follow the blocking above, or allowed elements inside uiContainer would
        // stay disabled.
        foreach (var button in availableButtons)
        {
            button.isEnabled = true;
        }

        foreach (var collider in availableColliders)
        {
            collider.enabled = true;
        }

		if (popupTransitionFlag && uiContainer != null && uiContainer.camera != null)
		{
            // Derives the popup counter from this UI camera's depth minus cameraDepthDelta. For
            // example, a depth of 20 with a delta of 5 gives 15.
            PopupManager.popupIdCounter = (int)uiContainer.camera.depth - PopupController.cameraDepthDelta;
		}

		if (stepMessages > 0)
		{
			PopupManager.ShowPopup(new TutorialDialogPopupController.Model
			{
				title = AppLocalization.instance.Get("UI_TutorialBegin_Welcome_Message_Title"),
				step = step,
				messages = stepMessages,
				side = popupSide,
				scene = SceneRegistry.TutorialDialogPopUpScene,
				rightAction = TutorialState.Advance,
			});

			// The onStep delegates still run here, because the base ExecuteOnStep is skipped on
			// this path.
			EventDelegate.Execute(onStep);
		}
		else
		{
            base.ExecuteOnStep();
		}

		if (autoHide)
		{
            TutorialState.StepChanged += AutoHide;
		}
	}

	public override void ExecuteOnOtherStep()
	{
        SetContainerActive(false);
	}

    private bool AutoHide(TutorialState.Step currentStep)
    {
        // When another step is current the overlay hides and returns false; when this step is
        // current it returns true.
        if (currentStep != step)
        {
            ExecuteOnOtherStep();
            return false;
        }

        return true;
    }
}
