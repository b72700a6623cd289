/*
 * Dimmable button that, after the tutorial, tracks minigame start and finish and toggles tapping
 * all heroes.
 */
using UnityEngine;

public class SelectAllHeroesButtonBehaviour : DimmableButton {

	public SelectAllHeroesButtonBehaviour () {}

	#region MonoBehaviour

	public void Configure() {
        // Before the tutorial is done nothing changes and no minigame handlers are attached.
        if (!TutorialState.IsDone) { return; }
		button.isEnabled = true;
		isDimmed = false;

		DisposableSingleton<MiniGameManager>.instance.onMinigameStarted += HandleonMinigameStarted;
		DisposableSingleton<MiniGameManager>.instance.onMinigameFinished += HandleonMinigameFinished;
	}

	public void SetPosition(Vector3 position) {
		this.transform.localPosition = position;
	}

	void HandleonMinigameStarted() {
        isDimmed = false;
        button.isEnabled = true;
    }

    void HandleonMinigameFinished() {
        isDimmed = true;
        button.isEnabled = false;
    }

	#endregion
	#region Methods

	public void OnSelectAllHeroes()
	{
		// Dimmed state doubles as the toggle: a press that dims taps all heroes, the next untaps
		// them.
		isDimmed = !isDimmed;
		if (isDimmed)
			DisposableSingleton<InputManager>.instance.TapAllHeroes();
		else
			DisposableSingleton<InputManager>.instance.UntapAllHeroes();
	}

	#endregion
}
