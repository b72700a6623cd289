using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NavigationTests : IDisposable
{
	readonly string streamingAssetsPath = Application.streamingAssetsPath;

	public NavigationTests()
	{
		Engine.Reset();
		TutorialState.currentStep = TutorialState.Step.TutorialDone;
		string folder = Path.Combine(Path.GetTempPath(), "nav-tests-" + Guid.NewGuid().ToString("N"));
		Application.persistentDataPath = Path.Combine(folder, "player");
		// No data model shipped: the boot that the first scene starts stays before BootReady, so it never goes online
		// (nor shows a network popup) while the navigation runs.
		Application.streamingAssetsPath = Path.Combine(folder, "StreamingAssets");
		Directory.CreateDirectory(Application.streamingAssetsPath);
		GameHost.RegisterScenes();
	}

	public void Dispose()
	{
		Application.streamingAssetsPath = streamingAssetsPath;
	}

	static SceneModel SceneModelOf(SceneController controller)
	{
		return (SceneModel)typeof(SceneController).GetField("sceneModel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(controller);
	}

	static bool Settled()
	{
		return !SceneTransitionManager.isInTransition;
	}

	[Fact]
	public void TheHomeScreenPushesTheTowersAHelpPopupOpensOverThemAndBackGoesHomeWithItsModel()
	{
		SceneTransitionManager.PushToScene(SceneRegistry.PlanetSelectionScene);
		Assert.True(Engine.RunUntil(Settled, 60));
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
		Assert.True(Engine.RunUntil(() => help.mainPopUpSlider.currentState == AnimatedSlideWithOffset.CurrentState.End && !help.mainPopUpSlider.onTransition, 120));

		// Back does nothing to the scene while a popup is open; the popup's own back closes it.
		towers.OnBackButton();
		Engine.RunFrames(5);
		Assert.Same(towersModel, SceneTransitionManager.CurrentSceneDM);
		help.OnBackButton();
		Assert.True(Engine.RunUntil(() => help == null, 60));
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.Null(PopupManager.CurrentPopupDM);

		towers.OnBackButton();
		Assert.True(Engine.RunUntil(Settled, 60));
		Assert.Same(home, SceneTransitionManager.CurrentSceneDM);
		Assert.Same(home, SceneModelOf(UnityEngine.Object.FindObjectOfType<PlanetSelectionController>()));
		Assert.Null(UnityEngine.Object.FindObjectOfType<TowersSceneController>());
		Assert.Empty(Engine.Exceptions);
	}
}
