/// <summary>
/// Values the game shares with the device outside the app (on iOS, with its extensions through the
/// app group's settings): the player's lives, their recharge rate and when they are full again. Here
/// they are kept in the device's preferences store, under "shared." and the key.
/// </summary>
public static class ShareInformationIOS
{
	const string keyPrefix = "shared.";

	public static void SetIntegerValue(string key, int value)
	{
		KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValueAsync<int>(keyPrefix + key, value);
	}

	public static void SetDoubleValue(string key, double value)
	{
		KeyValueStorage.Instance(KeyValueStorage.Storage.PREFERENCES).SetValueAsync<double>(keyPrefix + key, value);
	}
}
