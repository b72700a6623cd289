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
		Press(Find<PopupController>(), p => p.OnLeftButton());

		Assert.True(RunUntil(() => Shown(SceneRegistry.PlanetSelectionScene), 3000));
		Assert.True(GameServer.profile.basicUserData.tutorialEnded);
		Assert.True(TutorialState.IsDone);
		Assert.Empty(Engine.Exceptions);
	}
}
