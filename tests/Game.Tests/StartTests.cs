using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
	readonly string serverUrl = AppConfig.serverUrl;
	readonly bool skipTutorial = AppConfig.skipTutorial;
	readonly string player = Path.Combine(Path.GetTempPath(), "game-start-test-" + Guid.NewGuid().ToString("N"));

	public StartTests()
	{
		Engine.Reset();
		// A program that starts holds no data model yet: the boot reads the shipped one.
		ClientDataModel.current = null;
	}

	public void Dispose()
	{
		GameServer.Stop();
		AppConfig.serverUrl = serverUrl;
		AppConfig.skipTutorial = skipTutorial;
		Engine.Reset();
		Directory.Delete(player, true);
	}

	[Fact]
	public void TheStartReachesOnlineReadyAndPushesTheTutorialsFirstMissionForANewPlayer()
	{
		LoopbackServer.Start();
		AppConfig.skipTutorial = false;

		GameHost.Start(player);
		// Frames go at about Unity's pace, so the server and the worker threads keep up with them.
		bool left = Engine.RunUntil(() =>
		{
			Thread.Sleep(2);
			return Engine.CurrentScene != SceneRegistry.SplashScene.ToString();
		}, 6000);

		Assert.True(left);
		Assert.Empty(Engine.Exceptions);
		Assert.Equal(InitializationManager.State.OnlineReady, InitializationManager.instance.CurrentState);
		Assert.Equal(SceneRegistry.MiniGameScene.ToString(), Engine.CurrentScene);
		MiniGameSceneController.Model model = Assert.IsType<MiniGameSceneController.Model>(SceneTransitionManager.CurrentSceneDM);
		Assert.Equal(TutorialHardcodeManager.firstTutorialMissionId, model.missionId);
	}
}
