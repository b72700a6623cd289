/*
 * Pushes the towers scene from the home screen and checks that its model links back to home and
 * reaches its controller, that an open help popup takes the back button until it closes, and that
 * back then returns home.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class NavigationTests : StartedGame
{
	static SceneModel SceneModelOf(SceneController controller)
	{
		// Reads the controller's private sceneModel by reflection to check it holds the model the
		// transition manager reports.
		return (SceneModel)typeof(SceneController).GetField("sceneModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
	}

	static bool Settled()
	{
		return !SceneTransitionManager.isInTransition;
	}

	[Fact]
	public void TheHomeScreenPushesTheTowersAHelpPopupOpensOverThemAndBackGoesHome()
	{
		StartGame();
		SceneModel home = SceneTransitionManager.CurrentSceneDM;
		Assert.Equal(SceneRegistry.PlanetSelectionScene, home._scene);

		UnityEngine.Object.FindObjectOfType<MainMenuController>().OnTowersButton();
		Assert.True(Engine.RunUntil(Settled, 60));
		SceneModel towersModel = SceneTransitionManager.CurrentSceneDM;
		Assert.Equal(SceneRegistry.TowersScene, towersModel._scene);
		Assert.Same(home, towersModel._previous);
		TowersSceneController towers = UnityEngine.Object.FindObjectOfType<TowersSceneController>();
		Assert.Same(towersModel, SceneModelOf(towers));
		Assert.Null(UnityEngine.Object.FindObjectOfType<MainMenuController>());

		towers.OnHelpButton();
		Assert.Equal(1, PopupManager.PopupCount);
		Assert.True(PopupManager.CurrentPopupDM.isHelpPopup);
		Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<PopupController>() != null, 10));
		PopupController help = UnityEngine.Object.FindObjectOfType<PopupController>();
		// The popup is pressed only once its slider has stopped at its end state.
		Assert.True(Engine.RunUntil(() => help.mainPopUpSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !help.mainPopUpSlider.onTransition, 120));

		// Back does nothing to the scene while a popup is open; the popup's own back closes it.
		towers.OnBackButton();
		// Five frames give a scene transition time to start before the model is compared.
		Engine.RunFrames(5);
		Assert.Same(towersModel, SceneTransitionManager.CurrentSceneDM);
		help.OnBackButton();
		// Unity's equality makes a destroyed popup compare equal to null, so this waits for its
		// destruction.
		Assert.True(Engine.RunUntil(() => help == null, 60));
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.Null(PopupManager.CurrentPopupDM);

		towers.OnBackButton();
		Assert.True(Engine.RunUntil(Settled, 60));
		// The home it goes back to takes a fresh model as it starts again.
		Assert.Equal(SceneRegistry.PlanetSelectionScene, SceneTransitionManager.CurrentSceneDM._scene);
		Assert.NotNull(UnityEngine.Object.FindObjectOfType<PlanetSelectionController>());
		Assert.Null(UnityEngine.Object.FindObjectOfType<TowersSceneController>());
		Assert.Empty(Engine.Exceptions);
	}
}
