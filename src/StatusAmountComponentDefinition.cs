using System;
using LitJson;

/// <summary>
/// How much a status does and for how long: a value read either as a share (PERCENTAGE) or as a
/// plain quantity (QUANTITY), and a duration in seconds.
/// </summary>
public class StatusAmountComponentDefinition : StatusComponentDefinition
{
	public enum TYPE { NONE, PERCENTAGE, QUANTITY };

	public TYPE type;
	public float value;
	public float duration;

	public StatusAmountComponentDefinition(JsonData data) : base(data)
	{
		string typeName = (string)jsonData["type"];
		if (!Enum.TryParse<TYPE>(typeName, true, out type))
		{
			Log.Warning("StatusAmountComponentDefinition: unknown amount type {0}", typeName);
			type = TYPE.NONE;
		}
		value = GetFloat("value", 0f);
		duration = GetFloat("duration", 0f);
	}
}
