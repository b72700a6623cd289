using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using LeaderBoards;
using UnityEngine;
using Xunit;
using static EventJobsTests;

/// <summary>
/// The inbox, the world leaderboards and another player's profile as a player meets them: the game
/// booted against the server's stand-in to the home screen, then the screens' own buttons. The
/// scenes are the host's, with the rows their art holds.
/// </summary>
public class SocialJobsTests : IDisposable
{
	const string WorldId = "C01W01";
	const string MissionId = "C01W01M01";
	const int Lives = 3;
	const string FriendId = "2000001";
	const string FriendName = "Friend";
	const int FriendRankPoints = 150;

	readonly string serverUrl = AppConfig.serverUrl;
	readonly bool skipTutorial = AppConfig.skipTutorial;
	readonly string player = Path.Combine(Path.GetTempPath(), "game-social-test-" + Guid.NewGuid().ToString("N"));

	public SocialJobsTests()
	{
		Engine.Reset();
		// A program that starts holds no data model yet: the boot reads the shipped one.
		ClientDataModel.current = null;

		LoopbackServer.Start();
		AppConfig.skipTutorial = true;

		GameHost.Start(player);
		Register(SceneRegistry.PlanetSelectionScene, root =>
		{
			PlanetSelectionController planets = root.GetComponentInChildren<PlanetSelectionController>(true);
			planets.table = Child(planets.gameObject, "Table").AddComponent<AnimatedScrollableList>();
			planets.table.listItemPrefab = Prefab(root, "PlanetRow", typeof(PlanetSelectionListItemController)).transform;
		});
		Register(SceneRegistry.InboxPopUpScene, root =>
		{
			InboxPopUpController inbox = root.GetComponentInChildren<InboxPopUpController>(true);
			inbox.table = Child(inbox.gameObject, "Table").AddComponent<ScrollableList>();
			inbox.table.listItemPrefab = Prefab(root, "MessageRow", typeof(InboxListItemController)).transform;
		});
		Assert.True(Run(() => Settled(SceneRegistry.PlanetSelectionScene), 6000));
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
	public void TheHomeCountsTheNewPlayersInboxMessageAndAcceptingItGivesItsGift()
	{
		MainMenuController menu = UnityEngine.Object.FindObjectOfType<MainMenuController>();
		GameObject badge = menu.inboxCounterLabel.transform.parent.gameObject;
		// The inbox is polled once the home is up: the welcome gift waits there.
		Assert.True(Run(() => badge.activeSelf));
		Assert.Equal("1", menu.inboxCounterLabel.text);
		int softCurrency = UserProfileManager.instance.userProfile.softCurrencyAmount;

		menu.OnInboxButton();
		InboxPopUpController inbox = null;
		Assert.True(Run(() => (inbox = UnityEngine.Object.FindObjectOfType<InboxPopUpController>()) != null && inbox.acceptAllButton.isEnabled));
		InboxListItemController message = Assert.Single(UnityEngine.Object.FindObjectsOfType<InboxListItemController>());
		Assert.Equal("WELCOME", message.currentInboxRecord.id);

		inbox.OnAcceptAll();
		Assert.True(Run(() => PopupManager.PopupCount == 0 && InboxManager.instance.inbox.messages != null));
		Assert.Empty(InboxManager.instance.inbox.messages);
		Assert.Equal(softCurrency + Player.WelcomeGift, UserProfileManager.instance.userProfile.softCurrencyAmount);
		Assert.False(badge.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void LandingOnAPlanetFetchesItsLeaderboardsWithThePlayersOwnScore()
	{
		// The tutorial's mission opens the world; its first mission is won with every life left.
		Win(TutorialHardcodeManager.firstTutorialMissionId);
		Win(MissionId);
		// Back home, as after the battle.
		SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene, new SceneModel());
		Assert.True(Run(() => Settled(SceneRegistry.PlanetSelectionScene)));
		PlanetSelectionListItemController row = null;
		Assert.True(Run(() => (row = UnityEngine.Object.FindObjectsOfType<PlanetSelectionListItemController>()
			.FirstOrDefault(r => r.nameLabel.text == ClientDataModel.current.worldsDM[WorldId].name)) != null));

		row.OnClickAction();
		string userId = UserProfileManager.instance.userProfile.basicUserData._id.ToString();
		MissionLeaderboard top = null;
		Assert.True(Run(() => Settled(SceneRegistry.StageSelectionScene)
			&& (top = FriendsMissions.GetMissionLeaderBoard(WorldId, MissionId, LeaderboardType.TopUsers)) != null && top.scores[0].userId == userId));
		UserScoreSmall score = Assert.Single(top.scores);
		Assert.Equal(userId, score.userId);
		Assert.Equal(Lives, score.score);
		Assert.NotNull(UserAvatarsManager.GetUserAvatar(userId));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AFriendsRowOpensTheFriendsProfileAsTheServerHandsIt()
	{
		// A row of the friends list, with one slot holding a friend the server knows as the player's.
		GameServer.Player.friends[FriendId] = new User { name = FriendName, rankPoints = FriendRankPoints };
		SelectableUserItemController friends = new GameObject("FriendRow").AddComponent<SelectableUserItemController>();
		GameObject slot = Child(friends.gameObject, "Slot");
		UIButton profileButton = Child(slot, "ProfileButton").AddComponent<UIButton>();
		profileButton.onClick.Add(new EventDelegate(friends.OnUserProfileButton));
		friends.items = new List<SelectableUserItemController.ItemData>
		{
			new SelectableUserItemController.ItemData
			{
				root = slot,
				userNameLabel = Child(slot, "Name").AddComponent<UILabel>(),
				timerRoot = Child(slot, "Timer"),
				userPicture = Child(slot, "Picture").AddComponent<UITexture>(),
				sendOption = new SelectableUserItemController.CheckBoxOption
				{
					optionTogle = Child(slot, "Send").AddComponent<UIToggle>(),
					optionEnabledState = Child(slot, "SendOn"),
					optionDisabledState = Child(slot, "SendOff")
				}
			}
		};
		friends.Configure(1, 0, new FriendData { userId = FriendId, name = FriendName, lastTimeTs = 0 },
			AskAndSendLivesPopUpController.ItemType.Energy, false);
		Engine.RunFrames(1);
		Assert.Equal(FriendName, friends.items[0].userNameLabel.text);

		profileButton.SendMessage("OnClick");
		UserProfilePopUpController profile = null;
		Assert.True(Run(() => (profile = UnityEngine.Object.FindObjectOfType<UserProfilePopUpController>()) != null && profile.userNameLabel.text != ""));
		UserProfilePopUpController.Model model = Assert.IsType<UserProfilePopUpController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(FriendId, model.userId);
		Assert.Equal(FriendRankPoints, model.user.rankPoints);
		Assert.Equal(FriendName, profile.userNameLabel.text);
		// Another player's profile: the player's own unlocks stay hidden.
		Assert.False(profile.bottomContainer.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// A mission won with every life, as a battle's end reports it.
	/// </summary>
	static void Win(string missionId)
	{
		bool won = false;
		SessionManager.instance.EndMission(missionId, MissionResult.WIN, null, null, null, Lives, null, null, null, null, null, 0, null, 0f, response => won = true);
		Assert.True(Run(() => won));
	}
}
