using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorials and the account screens around them, in the game started as the program starts it
/// (StartedGame), through the screens' own handlers.
/// </summary>
public class TutorialJobsTests : StartedGame
{
	/// <summary>
	/// Boots a player whose tutorial is not done, as a new player boots, and runs until the screen shows.
	/// </summary>
	void StartInTutorial(SceneRegistry scene)
	{
		AppConfig.skipTutorial = false;
		GameHost.Start(player);
		Assert.True(RunUntil(() => Shown(scene), 6000));
	}

	[Fact]
	public void AMigratedPlayerInTheTutorialGetsTheMigrationTutorialAndSkippingItEndsTheTutorialAtHome()
	{
		GameServer.Player.migrated = true;
		StartInTutorial(SceneRegistry.MigrationTutorialScene);
		MigrationTutorialController tutorial = Find<MigrationTutorialController>();
		Assert.True(RunUntil(() => tutorial.finishButton.activeSelf, 300));

		// Past its one page: play or skip; skip.
		tutorial.OnRightButton();
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null && PopupManager.CurrentPopupDM.scene == SceneRegistry.GenericPopUpScene, 120));
		Press(GenericPopup(), p => p.OnLeftButton());

		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 3000));
		Assert.True(GameServer.profile.basicUserData.tutorialEnded);
		Assert.True(TutorialState.IsDone);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheNamesCreationSendsTheNameThenEndsTheTutorialAndAnEmptyNameIsNotSent()
	{
		// A new player, whose tutorial the program was set to skip (its battles are other tests'):
		// the tutorial's begin scene, as its first gacha ends, whose animation asks for the name.
		StartGame();
		SceneTransitionManager.PushToScene(SceneRegistry.TutorialBeginScene);
		Assert.True(RunUntil(() => Shown(SceneRegistry.TutorialBeginScene), 600));
		Find<TutorialBeginController>().SendMessage("OnNameCreation");
		ChangeNamePopUpController popup = Find<ChangeNamePopUpController>();

		// An empty name: the game says so and sends nothing.
		popup.nameLabel.text = " ";
		Press(popup, p => p.OnRightButton());
		Press(GenericPopup(), p => p.OnRightButton());
		Assert.True(RunUntil(() => popup.okButton.activeSelf && PopupManager.CurrentPopupDM.scene == SceneRegistry.ChangeNamePopUpScene, 120));
		Assert.Equal(string.Empty, GameServer.profile.basicUserData.name);

		popup.nameLabel.text = "Kira";
		popup.OnRightButton();
		// The welcome, with the name the server took; its ok ends the tutorial.
		Press(GenericPopup(), p => p.OnRightButton());
		Assert.True(RunUntil(() => GameServer.profile.basicUserData.tutorialEnded && PopupManager.PopupCount == 0, 600));
		Assert.Equal("Kira", GameServer.profile.basicUserData.name);
		Assert.Equal("Kira", UserProfileManager.instance.userProfile.basicUserData.name);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Accepts the Facebook upsell the sync shows first, and runs until the login the SDK refuses
	/// (no account can sign in on this device) has been answered.
	/// </summary>
	static void ConnectWithFacebook()
	{
		ConnectWithFacebookPopUpController upsell = Find<ConnectWithFacebookPopUpController>();
		Press(upsell, p => p.OnRightButton());
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<ConnectWithFacebookPopUpController>() == null, 300));
		Engine.RunFrames(60);
	}

	[Fact]
	public void ConnectingWithFacebookFromTheSettingsOrTheFriendsButtonAndCancellingTheLoginLinksNothingAndOpensNoFriends()
	{
		StartGame();
		Find<MainMenuController>().OnSettingsButton();
		SettingsPopUpController settings = Find<SettingsPopUpController>();
		Press(settings, p => p.OnConnectWithFacebookButton());
		ConnectWithFacebook();

		Assert.False(FB.IsLoggedIn);
		Assert.Null(UserProfileManager.instance.userProfile.socialData);
		Assert.Null(GameServer.profile.socialData);
		Assert.False(UserProfileManager.instance.userProfile.IsLoggedWithFacebook);
		// Only the settings, still open.
		Assert.Equal(1, PopupManager.PopupCount);
		Assert.Equal(SceneRegistry.SettingsPopUpScene, PopupManager.CurrentPopupDM.scene);

		// The settings closed, the friends button syncs Facebook first; cancelled, no friends open.
		Press(settings, p => p.OnLeftButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0 && UnityEngine.Object.FindObjectOfType<SettingsPopUpController>() == null, 300));
		Find<MainMenuController>().OnFriensButton();
		ConnectWithFacebook();

		Assert.False(FB.IsLoggedIn);
		Assert.Null(UserProfileManager.instance.userProfile.socialData);
		Assert.Null(UnityEngine.Object.FindObjectOfType<AskAndSendLivesPopUpController>());
		Assert.Equal(0, PopupManager.PopupCount);
		Assert.True(Shown(SceneRegistry.PlanetSelectionScene));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LinkingAndLoadingAnAccountTheLCDCannotReachChangeNothingAndKeepTheSettingsOpen()
	{
		StartGame();
		long id = GameServer.profile.basicUserData._id;
		Find<MainMenuController>().OnSettingsButton();
		SettingsPopUpController settings = Find<SettingsPopUpController>();

		// The link: the platform's answer is only logged.
		Press(settings, p => p.OnLinkAnotherDeviceButton());
		Engine.RunFrames(30);
		Assert.Equal(1, PopupManager.PopupCount);

		// The load, after its warning: not loaded, so no restart and the settings stay.
		settings.OnLoadGameData();
		Press(GenericPopup(), p => p.OnRightButton());
		Assert.True(RunUntil(() => PopupManager.PopupCount == 1, 300));
		Engine.RunFrames(60);
		Assert.Equal(SceneRegistry.SettingsPopUpScene, PopupManager.CurrentPopupDM.scene);
		Assert.False(UserProfileManager.instance.userJustLoadedLinkedAccount);
		Assert.True(Shown(SceneRegistry.PlanetSelectionScene));
		Assert.Equal(id, UserProfileManager.instance.userProfile.basicUserData._id);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheFirstVisitToTheTasksStartsTheTaskTutorialOnItsOwnTaskAndItsDetail()
	{
		StartGame();
		// A player past the tutorial, of the rank the tasks open at, in a program that plays the tutorials.
		GameServer.profile.basicUserData.tutorialEnded = true;
		GameServer.profile.basicUserData.playerRankPoints = 100000;
		AppConfig.skipTutorial = false;
		RestartGame();

		Find<MainMenuController>().OnTasksButton();
		Assert.Equal(TutorialState.Step.TaskTutorialStart, TutorialState.currentStep);
		Assert.True(RunUntil(() => Shown(SceneRegistry.TasksScene), 600));
		// The tutorial points at its own task among the tasks; tapped, its detail.
		UIButton task = Assert.Single(Find<TasksSceneController>().tutorialController.availableButtons.Distinct());
		task.SendMessage("OnClick");
		Assert.Equal(TutorialState.Step.TaskPopupDetail, TutorialState.currentStep);
		Find<TaskDetailPopupController>();
		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null && PopupManager.CurrentPopupDM.scene == SceneRegistry.TaskDetailPopupScene, 300));
		Engine.RunFrames(60);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ANewPlayerStartsInTheTutorialsFirstBattleWhoseWelcomeLeadsToItsFirstTowerSpot()
	{
		// The boot reaches online and pushes the tutorial's first mission.
		StartInTutorial(SceneRegistry.MiniGameScene);
		Assert.Equal(InitializationManager.State.OnlineReady, InitializationManager.instance.CurrentState);
		Assert.Equal(TutorialHardcodeManager.firstTutorialMissionId, Assert.IsType<MiniGameSceneController.Model>(SceneTransitionManager.CurrentSceneDM).missionId);

		// Once the mission starts, its welcome: its continue moves the tutorial on to its first tower
		// spot, which an arrow points at.
		string welcome = AppLocalization.instance.Get("UI_TutorialBegin_Welcome_Message_Title");
		TutorialDialogPopupController popup = null;
		Assert.True(RunUntil(() => (popup = UnityEngine.Object.FindObjectsOfType<TutorialDialogPopupController>().FirstOrDefault(p => p.title.text == welcome)) != null, 600));
		Press(popup, p => p.OnRightButton());
		Assert.True(RunUntil(() => TutorialState.currentStep == TutorialState.Step.MissionA_TapTowerSlot1, 120));
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<TutorialArrowDisplay>() != null, 60));

		// Tapped, the spot opens its build menu and the tutorial goes on to the tower to build.
		MissionController.instance.map.GetBuildableSpot("towerPoint1").OnTap();
		Assert.Equal(TutorialState.Step.MissionA_BuildRangedTower1, TutorialState.currentStep);
		Assert.True(RunUntil(() => UnityEngine.Object.FindObjectOfType<BuildableSpotButtonTowerBuild>() != null, 60));
		Assert.Empty(Engine.Exceptions);
	}
}
