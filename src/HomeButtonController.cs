/*
 * Enables the home button only when the current scene is not planet selection, checking again
 * after each transition in. Pressing it pops back to that scene.
 */
using UnityEngine;

public class HomeButtonController : MonoBehaviour {

	/*=====================================*\ 
		PROTECTED / PRIVATE APIs
	\*=====================================*/

	/*=====================================*\ 
		PUBLIC APIs
	\*=====================================*/
	public UIButton homeButton;
	//======================================//

	void Start()
	{
		// Until the first transition in, the button keeps whatever enabled state it was created
		// with.
		SceneTransitionManager.TransitionInDone += OnTransitionIn;
	}

	public void OnHomeButton()
	{
		SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene);
	}

	void OnTransitionIn()
	{
		homeButton.isEnabled = !IsCurrentScenePlanetSelection();
	}

	void OnDestroy()
	{
		SceneTransitionManager.TransitionInDone -= OnTransitionIn;
	}

	bool IsCurrentScenePlanetSelection()
	{
		return SceneTransitionManager.CurrentSceneDM != null && SceneTransitionManager.CurrentSceneDM._scene == SceneRegistry.PlanetSelectionScene;
	}
}
