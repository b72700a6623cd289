using LitJson;

/// <summary>
/// One part of a status definition (its amount, its effect), read from the status's JSON. Data
/// without a "type" reads as type "NONE", so a part can be built from empty data and given its
/// values afterwards.
/// </summary>
public class StatusComponentDefinition
{
	protected JsonData jsonData;

	public StatusComponentDefinition(JsonData data)
	{
		jsonData = data ?? new JsonData();
		if (!jsonData.IsObject)
		{
			jsonData.SetJsonType(JsonType.Object);
		}
		if (!jsonData.ContainsKey("type"))
		{
			jsonData["type"] = "NONE";
		}
	}

	/// <summary>
	/// The number under the key, or the fallback when the data has none.
	/// </summary>
	protected float GetFloat(string key, float fallback)
	{
		if (!jsonData.ContainsKey(key))
		{
			return fallback;
		}

		JsonData value = jsonData[key];
		if (value.IsDouble)
		{
			return (float)(double)value;
		}
		if (value.IsInt)
		{
			return (int)value;
		}
		if (value.IsLong)
		{
			return (long)value;
		}
		return fallback;
	}
}
