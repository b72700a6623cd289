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
		RegisterScene(SceneRegistry.PlanetSelectionScene, typeof(PlanetSelectionController), typeof(MainMenuController));
		RegisterScene(SceneRegistry.TowersScene, typeof(TowersSceneController));
		RegisterScene(SceneRegistry.GenericPopUpScene, typeof(PopupController));
	}

	public void Dispose()
	{
		Application.streamingAssetsPath = streamingAssetsPath;
	}

	/// <summary>
	/// As the host builds a scene: its root controller and the components beside it; with what the scene's prefabs
	/// hold beyond blank references: a popup's own camera and its slider coming in by itself, a list's own camera.
	/// </summary>
	static void RegisterScene(SceneRegistry scene, params Type[] components)
	{
		Engine.RegisterScene(scene.ToString(), root =>
		{
			GameObject controller = new GameObject(components[0].Name);
			controller.transform.SetParent(root.transform);
			foreach (Type component in components)
			{
				controller.AddComponent(component);
			}
			PopupController popup = controller.GetComponent<PopupController>();
			if (popup != null)
			{
				controller.AddComponent<Camera>();
				popup.mainPopUpSlider = controller.AddComponent<AnimatedSlideWithOffset>();
				popup.mainPopUpSlider.autoStart = true;
			}
			PlanetSelectionController planets = controller.GetComponent<PlanetSelectionController>();
			if (planets != null)
			{
				GameObject table = new GameObject("Table");
				table.transform.SetParent(controller.transform);
				table.AddComponent<Camera>();
				planets.table = table.AddComponent<AnimatedScrollableList>();
			}
		});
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

	[Fact]
	public void TheSettingsSoundAndVibrationChoicesAreReadBackAfterARestart()
	{
		KeyValueStorage.Init();
		AudioVibrationController settings = new GameObject("AudioVibration").AddComponent<AudioVibrationController>();
		settings.vibrationToggle = new GameObject("Vibration").AddComponent<UIToggle>();
		settings.musicToggle = new GameObject("Music").AddComponent<UIToggle>();
		// Both on, as the settings show them before the player's taps.
		settings.vibrationToggle.value = true;
		settings.musicToggle.value = true;

		settings.OnMusicOnOff();
		settings.OnVibrationOnOff();

		// A restart: the storage read again from its files, the managers made anew.
		KeyValueStorage.Init();
		Engine.Reset();
		Assert.False(VibrationManager.instance.IsEnabled);
		Assert.Equal(0f, AudioManager.instance.MusicVolume);
	}
}
