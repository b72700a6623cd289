using System.Collections;
using LitJson;

/// <summary>
/// The JsonData reads the game's files call as plain members: the key test and the typed values.
/// </summary>
public static class JsonDataExtensions
{
	public static bool Contains(this JsonData data, string key)
	{
		return data.IsObject && ((IDictionary)data).Contains(key);
	}

	public static string GetString(this JsonData data)
	{
		return ((IJsonWrapper)data).GetString();
	}

	public static int GetInt(this JsonData data)
	{
		return ((IJsonWrapper)data).GetInt();
	}

	public static bool GetBoolean(this JsonData data)
	{
		return ((IJsonWrapper)data).GetBoolean();
	}
}
