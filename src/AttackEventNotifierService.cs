using System;
using UnityEngine;

/// <summary>
/// Shows the floating text of an attack event (a miss, a critical hit) over the character it
/// happened to; each event's text and colour come from its config.
/// </summary>
public class AttackEventNotifierService : DisposableSingleton<AttackEventNotifierService>
{
	public enum EventType
	{
		Miss,
		Critic
	}

	[Serializable]
	public class Config
	{
		public EventType eventType;

		/// <summary>
		/// Localization key of the text shown.
		/// </summary>
		public string text;

		public Color textColor = Color.white;
	}

	public AttackEventNotifier attackEventNotifierPrefab;

	public Config[] configs;

	public void NotifyEvent(CharacterEntity target, EventType eventType)
	{
		if (attackEventNotifierPrefab == null)
		{
			Log.Warning("AttackEventNotifierService: no notifier prefab for {0} on {1}", eventType, target.name);
			return;
		}

		GameObject notifierObject = Instantiate(attackEventNotifierPrefab.gameObject) as GameObject;
		Extensions.MakeChild(transform, notifierObject.transform, gameObject.layer);
		notifierObject.GetComponent<AttackEventNotifier>().Configure(target, eventType);
	}
}
