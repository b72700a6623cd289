using System;
using System.Text;
using GARVEVIK;
using LCD;
using LCD.Bank;
using Xunit;

public class SdkStandInTests
{
	class Handler : LCDSDK.EventHandler
	{
		public int sessionUpdates;
		public string lastToken;

		public void OnRemoteMessage(string message, string extra) { }
		public void OnSDKWebViewProcess(LCDSDK.SDKWebViewProcess process) { }
		public void OnSessionError(LCDError error) { }

		public void OnSessionUpdate(string accessToken, LCD.User.User user)
		{
			sessionUpdates++;
			lastToken = accessToken;
		}
	}

	[Fact]
	public void LcdSignsInAGuestWithATokenAtOnceAndResumeRenewsIt()
	{
		Handler handler = new Handler();
		LCDSDK.Init(handler);
		string token = LCDSDK.GetAccessToken();
		Assert.False(string.IsNullOrEmpty(token));
		Assert.Equal(1, handler.sessionUpdates);
		Assert.Equal(token, handler.lastToken);

		string[] parts = token.Split('.');
		Assert.Equal(3, parts.Length);
		string payload = parts[1].Replace('-', '+').Replace('_', '/');
		payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
		LitJson.JsonData claims = LitJson.JsonMapper.ToObject(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
		Assert.True((int)claims["exp"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		Assert.Equal(LCDSDK.GetCurrentUser().userId, (string)claims["sub"]);

		LCDSDK.Resume();
		Assert.Equal(2, handler.sessionUpdates);
	}

	[Fact]
	public void BankPurchaseFailsUnpaidUnlessATestCompletesIt()
	{
		VCBundle bundle = new VCBundle("pack1", "Pack", 100, 0.99, "$0.99");
		Wallet paid = null;
		LCDError failure = null;
		bundle.Purchase((wallet, error) => { paid = wallet; failure = error; });
		Assert.Null(paid);
		Assert.NotNull(failure);

		VCBundle.TestHook_CompleteNextPurchase(250);
		bundle.Purchase((wallet, error) => { paid = wallet; failure = error; });
		Assert.Null(failure);
		Assert.Equal(250, paid.balance);

		bundle.Purchase((wallet, error) => { paid = wallet; failure = error; });
		Assert.Null(paid);

		Wallet.GetCurrentBalance((wallet, error) => { paid = wallet; failure = error; });
		Assert.Null(paid);
		Assert.NotNull(failure);
	}

	[Fact]
	public void FacebookInitialisesButStaysLoggedOut()
	{
		bool initialised = false;
		FB.Init(delegate { initialised = true; });
		Assert.True(initialised);
		Assert.True(FB.IsInitialized);

		FBResult login = null;
		FB.Login("public_profile", result => login = result);
		Assert.False(FB.IsLoggedIn);
		Assert.False(string.IsNullOrEmpty(login.Error));
		Assert.Equal("", FB.AccessToken);

		FBResult request = null;
		FB.AppRequest("hi", null, null, null, null, "", "", result => request = result);
		Assert.False(string.IsNullOrEmpty(request.Error));
		LitJson.JsonMapper.ToObject(request.Text);
	}

	[Fact]
	public void LocalNotificationsKeepOnePerIdUntilCancelled()
	{
		ELANManager.CancelAllNotifications();
		new ELANNotification { ID = 1, title = "a", message = "a", delay = 60, delayTypeTime = EnumTimeType.SECOND }.send();
		new ELANNotification { ID = 1, title = "b", message = "b", delay = 120, delayTypeTime = EnumTimeType.SECOND }.send();
		new ELANNotification { ID = 2, title = "c", message = "c", delay = 30, delayTypeTime = EnumTimeType.SECOND }.send();
		Assert.Equal(2, ELANManager.ScheduledNotifications.Count);
		Assert.Equal("c", ELANManager.ScheduledNotifications[0].title);
		Assert.Equal("b", ELANManager.ScheduledNotifications[1].title);
		ELANManager.CancelAllNotifications();
		Assert.Empty(ELANManager.ScheduledNotifications);
	}
}
