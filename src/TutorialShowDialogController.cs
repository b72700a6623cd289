using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows the tutorial and acts when it reaches this controller's step: it shows the step's
/// dialog bubble (the text step + "_Message", placed at popupSide) and runs onStep. The bubble closes
/// itself when the tutorial moves on; ExecuteOnOtherStep lets the subclass undo what it did.
/// </summary>
public abstract class TutorialShowDialogController : MonoBehaviour
{
	public TutorialState.Step step;
	public TutorialDialogPopupController.Side popupSide = TutorialDialogPopupController.Side.Right;
	public List<EventDelegate> onStep = new List<EventDelegate>();

	bool listening;

	protected virtual void Awake()
	{
		Setup();
	}

	/// <summary>
	/// Starts following the tutorial once every Awake has run, so the current step is handled
	/// against a set-up screen.
	/// </summary>
	protected virtual void Start()
	{
		listening = true;
		TutorialState.StepChanged += OnStepChanged;
	}

	protected virtual void OnDestroy()
	{
		listening = false;
		TutorialState.StepChanged -= OnStepChanged;
	}

	/// <summary>
	/// Prepares the controller before it follows the tutorial.
	/// </summary>
	protected abstract void Setup();

	public virtual void ExecuteOnStep()
	{
		PopupManager.ShowPopup(new TutorialDialogPopupController.Model
		{
			step = step,
			side = popupSide,
			scene = SceneRegistry.TutorialDialogPopUpScene
		});

		EventDelegate.Execute(onStep);
	}

	public abstract void ExecuteOnOtherStep();

	/// <summary>
	/// Keeps following the tutorial while the controller lives.
	/// </summary>
	bool OnStepChanged(TutorialState.Step newStep)
	{
		if (!listening)
		{
			return false;
		}

		if (newStep == step)
		{
			ExecuteOnStep();
		}
		else
		{
			ExecuteOnOtherStep();
		}
		return true;
	}
}
