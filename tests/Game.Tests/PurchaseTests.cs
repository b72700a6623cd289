using BridaFen.Common.Singleton;
using LCD;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	public PurchaseTests()
	{
		Engine.Reset();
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
