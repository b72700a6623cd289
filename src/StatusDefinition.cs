using LitJson;

/// <summary>
/// A status described in JSON: its id, its amount (value and duration) and its effect; the parts
/// are given after the definition is made.
/// </summary>
public class StatusDefinition
{
	public string id;
	public StatusAmountComponentDefinition amountDefinition;
	public StatusEffectComponentDefinition effectDefinition;

	public StatusDefinition(JsonData data)
	{
		if (data != null && data.IsObject && data.ContainsKey("id"))
		{
			id = (string)data["id"];
		}
	}
}
