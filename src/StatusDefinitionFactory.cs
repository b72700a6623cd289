/*
 * Builds a fixed, in-code set of status definitions and stores them by id for lookup. Each getter
 * creates a definition from an empty JsonData, then sets its id, an amount component (a duration
 * and, where given, a type and value) and an effect type. Initialize fills statusesDictionary
 * once; a later call only logs a warning, and the dictionary stays null until the first call.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class StatusDefinitionFactory : DisposableSingleton<StatusDefinitionFactory>
{
	/// <summary>
	/// Keyed by each definition's id; Dictionary.Add throws if two definitions share an id.
	/// </summary>
	public Dictionary<string, StatusDefinition> statusesDictionary;

	private bool initialized = false;

	StatusDefinition getStatus1()
	{
		StatusDefinition statusDefinition = new StatusDefinition(new JsonData());
		statusDefinition.id = "status_1";

		statusDefinition.amountDefinition = new StatusAmountComponentDefinition( new JsonData() );
		statusDefinition.amountDefinition.duration = 5;
		statusDefinition.amountDefinition.type = StatusAmountComponentDefinition.TYPE.PERCENTAGE; 
		statusDefinition.amountDefinition.value = 0.3f;

		statusDefinition.effectDefinition = new StatusEffectComponentDefinition( new JsonData() );
		statusDefinition.effectDefinition.type = StatusEffectComponentDefinition.TYPE.SLOW;

		return statusDefinition;
	}

	StatusDefinition getStatus2()
	{
		StatusDefinition statusDefinition = new StatusDefinition(new JsonData());
		statusDefinition.id = "status_2";

		statusDefinition.amountDefinition = new StatusAmountComponentDefinition( new JsonData() );
		// Only the duration is set; the amount type and value keep whatever the component
		// constructor left them.
		statusDefinition.amountDefinition.duration = 3;

		statusDefinition.effectDefinition = new StatusEffectComponentDefinition( new JsonData() );
		statusDefinition.effectDefinition.type = StatusEffectComponentDefinition.TYPE.FROZEN;

		return statusDefinition;
	}

	StatusDefinition getStatusDotHeal()
	{
		StatusDefinition statusDefinition = new StatusDefinition(new JsonData());
		statusDefinition.id = "status_dot_heal";

		statusDefinition.amountDefinition = new StatusAmountComponentDefinition( new JsonData() );
		statusDefinition.amountDefinition.duration = 1;
		statusDefinition.amountDefinition.type = StatusAmountComponentDefinition.TYPE.PERCENTAGE;
		statusDefinition.amountDefinition.value = 10;
		
		statusDefinition.effectDefinition = new StatusEffectComponentDefinition( new JsonData() );
		statusDefinition.effectDefinition.type = StatusEffectComponentDefinition.TYPE.DOT;
		
		return statusDefinition;
	}

	StatusDefinition getStatusInstantHeal()
	{
		StatusDefinition statusDefinition = new StatusDefinition(new JsonData());
		statusDefinition.id = "status_instant_heal";
		
		statusDefinition.amountDefinition = new StatusAmountComponentDefinition( new JsonData() );
		statusDefinition.amountDefinition.duration = 0.1f;
		statusDefinition.amountDefinition.type = StatusAmountComponentDefinition.TYPE.QUANTITY; 
		statusDefinition.amountDefinition.value = 2;
		
		statusDefinition.effectDefinition = new StatusEffectComponentDefinition( new JsonData() );
		statusDefinition.effectDefinition.type = StatusEffectComponentDefinition.TYPE.INSTANT_DAMAGE;
		
		return statusDefinition;
	}

	public void Initialize()
	{
		if (this.initialized)
		{
			Log.Warning("Trying to initialize twice [StatusDefinitionFactory]. Skipping ...");
			return ;
		}

		// initialized is set only after all four definitions are added, so an exception partway
		// leaves the factory uninitialized.
		this.statusesDictionary = new Dictionary<string, StatusDefinition>();

		this.statusesDictionary.Add( getStatus1().id , getStatus1() );
		this.statusesDictionary.Add( getStatus2().id , getStatus2() );
		this.statusesDictionary.Add( getStatusDotHeal().id , getStatusDotHeal() );
		this.statusesDictionary.Add( getStatusInstantHeal().id , getStatusInstantHeal() );

		this.initialized = true;
		Log.Debug("StatusDefinitionFactory Initialized. Amount of statuses: {0}",statusesDictionary.Count);
	}
}
