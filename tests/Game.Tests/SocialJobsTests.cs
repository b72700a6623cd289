using UnityEngine;
using Xunit;

/// <summary>
/// The inbox and the friends as a player meets them: the game started as the
/// program starts it (StartedGame), then the screens' own buttons, on the host's scenes.
/// </summary>
public class SocialJobsTests : StartedGame
{
	const string FriendId = "2000001";
	const string FriendName = "Friend";
	const int FriendRankPoints = 150;

	[Fact]
	public void TheHomeCountsTheNewPlayersInboxMessageAndAcceptingItGivesItsGift()
	{
		StartGame();
		MainMenuController menu = Find<MainMenuController>();
		GameObject badge = menu.inboxCounterLabel.transform.parent.gameObject;
		// The inbox is polled once the home is up: the welcome gift waits there.
		Assert.True(RunUntil(() => badge.activeSelf, 600));
		Assert.Equal("1", menu.inboxCounterLabel.text);
		int softCurrency = UserProfileManager.instance.userProfile.softCurrencyAmount;

		menu.OnInboxButton();
		InboxPopUpController inbox = Find<InboxPopUpController>();
		Assert.True(RunUntil(() => inbox.acceptAllButton.isEnabled, 600));
		InboxListItemController message = Assert.Single(UnityEngine.Object.FindObjectsOfType<InboxListItemController>());
		Assert.Equal("WELCOME", message.currentInboxRecord.id);
		Assert.False(inbox.acceptButton.isEnabled);

		// The message chosen, then accepted.
		message.SendMessage("OnClick");
		Assert.True(inbox.acceptButton.isEnabled);
		inbox.OnAcceptSingle();
		Assert.True(RunUntil(() => PopupManager.PopupCount == 0 && InboxManager.instance.inbox.messages != null, 600));
		Assert.Empty(InboxManager.instance.inbox.messages);
		Assert.Equal(softCurrency + Player.WelcomeGift, UserProfileManager.instance.userProfile.softCurrencyAmount);
		Assert.False(badge.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheFriendsButtonListsTheFriendsWhoPlayAndAFriendsRowOpensTheFriendsProfile()
	{
		// A friend who plays, as Facebook's friends and the server's players give it.
		StartGame();
		GameServer.Player.friends[FriendId] = new User { name = FriendName, rankPoints = FriendRankPoints };
		GameServer.Player.facebookFriends.Add(new FriendData { userId = FriendId, name = FriendName, fbId = "fb-friend", pictureUrl = "", lastTimeTs = 0 });
		// Logged in with Facebook, with the friends' permission, as the SDK's login leaves the profile.
		UserProfileManager.instance.userProfile.socialData = new SocialData { facebookId = "fb-player", facebookAccessToken = "token", hasFacebookFriendsAccess = true };

		Find<MainMenuController>().OnFriensButton();
		AskAndSendLivesPopUpController popup = Find<AskAndSendLivesPopUpController>();
		SelectableUserItemController row = null;
		Assert.True(RunUntil(() => (row = UnityEngine.Object.FindObjectOfType<SelectableUserItemController>()) != null
			&& row.items[0].userNameLabel.text == FriendName, 600));
		Assert.False(popup.addMoreFriends.gameObject.activeSelf);
		Assert.True(popup.selectAllButton.isEnabled);
		Assert.False(popup.sendRequestButton.isEnabled);

		// The friend chosen: the energy can be sent.
		row.items[0].sendOption.optionTogle.SendMessage("OnClick");
		Assert.True(RunUntil(() => popup.sendRequestButton.isEnabled, 60));

		// The friend's profile, as the server hands it.
		row.items[0].root.GetComponentInChildren<UIButton>().SendMessage("OnClick");
		UserProfilePopUpController profile = null;
		Assert.True(RunUntil(() => (profile = UnityEngine.Object.FindObjectOfType<UserProfilePopUpController>()) != null && profile.userNameLabel.text != "", 600));
		UserProfilePopUpController.Model model = Assert.IsType<UserProfilePopUpController.Model>(PopupManager.CurrentPopupDM);
		Assert.Equal(FriendId, model.userId);
		Assert.Equal(FriendRankPoints, model.user.rankPoints);
		Assert.Equal(FriendName, profile.userNameLabel.text);
		// Another player's profile: the player's own unlocks stay hidden.
		Assert.False(profile.bottomContainer.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
