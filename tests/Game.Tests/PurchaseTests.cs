using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BridaFen.Common.Singleton;
using LCD;
using LCD.Bank;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	const int HardCurrency = 40;
	const int SoftCurrency = 500;

	public PurchaseTests()
	{
		Engine.Reset();
		ClientDataModel.current = null;
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "purchase-tests-" + Guid.NewGuid().ToString("N"));
		UserProfileManager.instance.UpdateUserProfile(new UserProfile
		{
			basicUserData = new BasicUserData { name = "Player" },
			decks = new HeroDecks(),
			champions = new Dictionary<string, ChampionInstance>(),
			currencies = new Dictionary<string, int> { { KnownCurrency.softCurrency.ToString(), SoftCurrency } }
		});
		UserProfileManager.instance.userProfile.hardCurrentyAmount = HardCurrency;
	}

	/// <summary>
	/// A hard currency offer with its bundle, as the store popup fills it in from the bundle list.
	/// </summary>
	static HardCurrencyOfferDM Offer()
	{
		return new HardCurrencyOfferDM("ascPack1", "ascPack1", 1, 1)
		{
			itemData = new VCBundle("ascPack1", "Pack of 100", 100, 0.99, "$0.99")
		};
	}

	/// <summary>
	/// Buys the offer as the store popup does for a hard currency item (its click passes no currency), running the
	/// frames until the purchase answers.
	/// </summary>
	static IAPManager.Result? Buy(HardCurrencyOfferDM offer)
	{
		IAPManager.Result? result = null;
		Singleton<IAPManager>.instance.PurchaseItem(offer, null, r => result = r);
		Engine.RunUntil(() => result.HasValue, 30);
		return result;
	}

	static int CreditReports()
	{
		return LCDSDK.PendingEvents.Count(e => e.eventId == "BUYCREDITS");
	}

	[Fact]
	public void AHardCurrencyPurchaseEndsUnpaidAndLeavesTheCurrenciesAsTheyWere()
	{
		int reports = CreditReports();

		Assert.Equal(IAPManager.Result.Error, Buy(Offer()));

		UserProfile profile = UserProfileManager.instance.userProfile;
		Assert.Equal(HardCurrency, profile.hardCurrentyAmount);
		Assert.Equal(SoftCurrency, profile.softCurrencyAmount);
		Assert.Equal(reports, CreditReports());
		Assert.False(LoadingPopupManager.ShouldBlockInput);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AHardCurrencyPurchaseThatThePlayerPaysGivesTheWalletsBalance()
	{
		// The purchase's report reads the player's rank from the data model, loaded by then.
		ClientDataModel.current = new ClientDataModel
		{
			playerRankRequirementsList = new List<int> { 0 },
			playerRankRequirementsDM = new Dictionary<string, PlayerRankRequirementDM> { { "1", new PlayerRankRequirementDM { maxEnergyCap = 20 } } },
			missionsDM = new Dictionary<string, MissionDM>(),
			worldsDM = new Dictionary<string, WorldDM>()
		};
		int reports = CreditReports();
		VCBundle.TestHook_CompleteNextPurchase(HardCurrency + 100);

		Assert.Equal(IAPManager.Result.Success, Buy(Offer()));

		Assert.Equal(HardCurrency + 100, UserProfileManager.instance.userProfile.hardCurrentyAmount);
		Assert.Equal(SoftCurrency, UserProfileManager.instance.userProfile.softCurrencyAmount);
		Assert.Equal(reports + 1, CreditReports());
		Assert.False(LoadingPopupManager.ShouldBlockInput);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheBootsWaitForTheAccessTokenEndsOnceTheLCDControllerIsCreated()
	{
		LCDController lcd = Singleton<LCDController>.Instantiate();

		// What InitializationManager's boot waits for, and the session update that lets the session manager go on.
		Assert.False(string.IsNullOrEmpty(lcd.AccessToken));
		Assert.True(lcd.lcdTokenValid);
	}
}
