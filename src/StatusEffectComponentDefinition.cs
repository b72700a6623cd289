/*
 * Effect part of a status definition, holding which effect TYPE the status applies; the
 * constructor passes the JSON "type" string to parseType.
 */
using UnityEngine;
using LitJson;

public class StatusEffectComponentDefinition : StatusComponentDefinition {

	// type of the effect
	public enum TYPE { NONE, ATTACK, SLOW , FROZEN , FRENZY, RANGE, STUN, DOT, DASH, INSTANT_DAMAGE};

	public TYPE type;

	public StatusEffectComponentDefinition(JsonData data):base(data)
	{
		this.parseType((string)this.jsonData["type"]);
	}

	void parseType(string s)
	{
	}
}
