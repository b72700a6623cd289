using System;
using System.Collections.Generic;
using System.IO;
using BridaFen.Common.Singleton;
using UnityEngine;
using Xunit;

/// <summary>
/// The session's calls and their errors against the server's stand-in (StartedGame's set-up): the
/// game boots as the splash does and connects, then calls as the screens do.
/// </summary>
public class SessionTests : StartedGame
{
	public SessionTests()
	{
		Application.persistentDataPath = player;
	}

	/// <summary>
	/// Boots as the splash does up to BootReady (the queues, the data model's config, the sign-in token),
	/// then connects as the online sequence does.
	/// </summary>
	static void Connect()
	{
		Singleton<InitializationManager>.Instantiate();
		Assert.True(RunUntil(() => InitializationManager.instance.CurrentState == InitializationManager.State.BootReady, 600));
		SessionManager.instance.Connect();
		Assert.True(RunUntil(() => SessionManager.instance.connectedState == SessionManager.ConnectedState.Connected, 600));
	}

	[Fact]
	public void SellingARelicBringsTheServersProfileWithoutItBackIntoTheProfile()
	{
		Connect();
		// The player owns a relic, on the server and in the game.
		GameServer.profile.relics["relic-1"] = new RelicInstance("RELIC_01", 1, 0) { id = "relic-1" };
		UserProfileManager.instance.UpdateUserProfile(new UserProfile
		{
			relics = new Dictionary<string, RelicInstance> { { "relic-1", new RelicInstance("RELIC_01", 1, 0) { id = "relic-1" } } }
		});

		// As the inventory's sell flow calls it.
		bool answered = false;
		SessionManager.instance.SellRelic("relic-1", delegate(DefaultResponse r) { answered = true; });

		Assert.True(RunUntil(() => answered, 600));
		Assert.False(UserProfileManager.instance.userProfile.relics.ContainsKey("relic-1"));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ARefusedCallReachesACallerThatTakesErrorsAsAnErrorAndPutsTheOthersOutOfSync()
	{
		Connect();

		// As the task detail popup begins a task, for a task the server does not know.
		bool answered = false;
		Error error = null;
		DefaultResponse response = new DefaultResponse();
		SessionManager.instance.BeginTask("NO_SUCH_TASK", new TaskChampionSlot[0], delegate(Error e, DefaultResponse r)
		{
			answered = true;
			error = e;
			response = r;
		});
		// The sell flow's callback takes no error: a relic the player doesn't own never calls it back.
		bool sold = false;
		SessionManager.instance.SellRelic("NO_SUCH_RELIC", delegate(DefaultResponse r) { sold = true; });
		bool named = false;
		SessionManager.instance.ChangeName("Luke", delegate(Error e, DefaultResponse r) { named = e == null; });

		Assert.True(RunUntil(() => answered && named, 600));
		Assert.Equal(ErrorCode.API, error.code);
		Assert.Null(response);
		Assert.False(sold);
		Assert.Equal(AppLocalization.instance.Get("UI_OutOfSync_Title", "Out of Sync"), PopupManager.CurrentPopupDM.title);
		Assert.Equal("Luke", UserProfileManager.instance.userProfile.basicUserData.name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ACallWhoseSessionExpiredLogsInAgainAndIsSentAgain()
	{
		Connect();
		// A server that restarts forgets the session.
		GameServer.Stop();
		GameServer.Start(port);

		Error error = new Error();
		bool answered = false;
		SessionManager.instance.ChangeName("Leia", delegate(Error e, DefaultResponse r)
		{
			answered = true;
			error = e;
		});

		Assert.True(RunUntil(() => answered, 600));
		Assert.Null(error);
		Assert.Equal(SessionManager.ConnectedState.Connected, SessionManager.instance.connectedState);
		Assert.Equal("Leia", GameServer.profile.basicUserData.name);
		Assert.Equal("Leia", UserProfileManager.instance.userProfile.basicUserData.name);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ACallThatCannotReachTheServerAsksToRetryAndTheRetrySendsItAgain()
	{
		Connect();
		GameServer.Stop();

		bool answered = false;
		SessionManager.instance.MarkTutorialAsViewed(new[] { "TUTORIAL_1" }, delegate(DefaultResponse r) { answered = true; });

		Assert.True(RunUntil(() => PopupManager.CurrentPopupDM != null, 600));
		PopupDataModel popup = PopupManager.CurrentPopupDM;
		Assert.True(popup.isFatalNetworkModel);
		Assert.False(answered);
		GameServer.Start(port);
		// The popup's Retry.
		popup.rightAction();

		Assert.True(RunUntil(() => answered, 600));
		Assert.Contains("TUTORIAL_1", UserProfileManager.instance.userProfile.tutorialsViewed);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADataModelTheServerSaysIsNewerIsFetchedStoredAndLoadedBeforeConnected()
	{
		// The server's files, in the player's folder, which goes with the test.
		string serverData = Directory.CreateDirectory(Path.Combine(player, "server")).FullName;
		ClientDataModel newer = DataModelMaker.Build();
		newer.generalConfigDM.maxNameLength = 20;
		byte[] bytes = ThriftUtility.SerializeBinary(newer);
		ConnectDataModel config = new ConnectDataModel();
		config.version = DataModelMaker.Version + 1;
		config.hash = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(bytes)).ToLowerInvariant();
		config.assetUrl = string.Empty;
		File.WriteAllBytes(Path.Combine(serverData, DataModelFile.DataModelFileName), bytes);
		File.WriteAllBytes(Path.Combine(serverData, DataModelFile.ConfigFileName), ThriftUtility.SerializeBinary(config));
		GameServer.Stop();
		GameServer.Start(port, serverData);

		Connect();

		Assert.Equal(20, ClientDataModel.current.generalConfigDM.maxNameLength);
		Assert.Equal(config.version, InitializationManager.instance.dataModelVersion);
		Assert.Equal(config.hash, InitializationManager.instance.dataModelHash);
		// Stored as the dynamic data model, which the next start reads.
		ConnectDataModel stored;
		Assert.Null(DataModelFile.instance.ReadThriftDMConfig(out stored));
		Assert.Equal(config.version, stored.version);
		Assert.Empty(Engine.Exceptions);
	}
}
