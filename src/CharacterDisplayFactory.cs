/*
 * Builds and tracks the overlay displays that follow entities and other interactive objects. A
 * display is an empty GameObject with a CharacterDisplay component. Items are instantiated from
 * the prefab chosen for their type and parented to the container that matches their
 * displayPosition. Displays created here are kept in a list so GetCharacterDisplay can find them
 * by target. playerForceSide is set from outside and is read by HpCharacterDisplayItem to choose
 * bar colours.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BridaFen.Common.Singleton;

public class CharacterDisplayFactory : DisposableSingleton<CharacterDisplayFactory>
{
	public Transform characterDisplayContainer;

	public GameObject HpCharacterDisplayPrefab;

	public GameObject NormalBarDisplayItemPrefab;

	public GameObject TimerDisplayItemPrefab;

	private List<CharacterDisplay> characterDisplayList = new List<CharacterDisplay>();

	public ForceSide playerForceSide
	{
		get;
		set;
	}

	private GameObject GetPrefab(CharacterDisplayItem.ItemType type)
	{
		switch (type)
		{
		case CharacterDisplayItem.ItemType.HP_BAR:
			return HpCharacterDisplayPrefab;
		case CharacterDisplayItem.ItemType.TIMER:
			return TimerDisplayItemPrefab;
		case CharacterDisplayItem.ItemType.OTHER:
			return NormalBarDisplayItemPrefab;
		default:
			// Any other type has no prefab and returns null.
			return null;
		}
	}

	public CharacterDisplay CreateCharacterDisplay(Entity entity)
	{
		if (entity == null || entity.entityPrefabBehaviour == null)
		{
			Log.Error("CharacterDisplayFactory.CreateCharacterDisplay not possible to create character display with null references in entity.");
			return null;
		}
		GameObject gameObject = new GameObject(string.Format("CharacterDisplay [{0}]", entity.name));
		// The display hangs under the entity prefab's characterDisplay anchor, so it follows the
		// entity.
		gameObject.transform.parent = entity.entityPrefabBehaviour.characterDisplay;
		gameObject.transform.localScale = Vector3.one;
		CharacterDisplay characterDisplay = gameObject.AddComponent<CharacterDisplay>();
		// The target is assigned before any item is added, because that assignment creates the
		// containers that AddCharacterDisplayItem parents items to.
		characterDisplay.target = entity;
		gameObject.transform.localPosition = Vector3.zero;
		if (entity is CharacterEntity)
		{
			// Only character entities get an HP bar by default.
			AddCharacterDisplayItem(characterDisplay, CharacterDisplayItem.ItemType.HP_BAR);
		}
		entity.characterDisplay = characterDisplay;
		characterDisplayList.Add(characterDisplay);
		return characterDisplay;
	}

	/// <summary>
	/// Has no null check and never sets a target, so its containers stay null. Each item added here
	/// is parented directly to the display and logs the container warning.
	/// </summary>
	public CharacterDisplay CreateGenericCharacterDisplay(InteracterEntity objectToFollow, CharacterDisplayItem.ItemType itemType)
	{
		GameObject gameObject = new GameObject(string.Format("CharacterDisplay [{0}]", objectToFollow.name));
		gameObject.transform.parent = objectToFollow.transform;
		gameObject.transform.localScale = Vector3.one;
		CharacterDisplay characterDisplay = gameObject.AddComponent<CharacterDisplay>();
		gameObject.transform.localPosition = Vector3.zero;
		AddCharacterDisplayItem(characterDisplay, itemType);
		objectToFollow.characterDisplay = characterDisplay;
		characterDisplayList.Add(characterDisplay);
		return characterDisplay;
	}

	private CharacterDisplayItem AddCharacterDisplayItem(CharacterDisplay characterDisplay, CharacterDisplayItem.ItemType type)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(GetPrefab(type));
		CharacterDisplayItem component = gameObject.GetComponent<CharacterDisplayItem>();
		component.characterDisplay = characterDisplay;
		// The item's side has no container, which happens when the display has no CharacterEntity
		// target. The item is then parented to the display object itself.
		if ((component.displayPosition == CharacterDisplay.DisplayPosition.LOWER && characterDisplay.lowerContainer == null) || (component.displayPosition == CharacterDisplay.DisplayPosition.UPPER && characterDisplay.upperContainer == null))
		{
			characterDisplay.gameObject.transform.MakeChild(gameObject.transform);
			Log.Warning(this, "Trying to set displayItemParent but container is null: {0}", component.displayPosition.ToString());
		}
		else if (component.displayPosition == CharacterDisplay.DisplayPosition.LOWER)
		{
			if (characterDisplay.lowerContainer != null)
			{
				characterDisplay.lowerContainer.MakeChild(gameObject.transform);
			}
		}
		else if (component.displayPosition == CharacterDisplay.DisplayPosition.UPPER)
		{
			characterDisplay.upperContainer.MakeChild(gameObject.transform);
		}
		else
		{
			Log.Error("Undefined position...implement");
		}
		// The scale is reset after reparenting so that items take their size from their container.
		gameObject.transform.localScale = Vector3.one;
		// Dictionary.Add throws if the display already has an item of this type.
		characterDisplay.items.Add(type, component);
		return component;
	}

	public void RemoveCharacterDisplayItem(CharacterDisplay characterDisplay, CharacterDisplayItem.ItemType type)
	{
		if (!characterDisplay.items.ContainsKey(type))
		{
			Log.Warning("CharacterDisplayFactory.RemoveCharacterDisplayItem: couldn't find display item of type: " + type);
			return;
		}
		CharacterDisplayItem characterDisplayItem = characterDisplay.items[type];
		// The object is destroyed and its dictionary entry removed, so the same type can be added
		// again later.
		UnityEngine.Object.Destroy(characterDisplayItem.gameObject);
		characterDisplay.items.Remove(type);
	}

	/// <summary>
	/// Linear search over the displays created here, matching on reference equality of target.
	/// </summary>
	public CharacterDisplay GetCharacterDisplay(Entity entity)
	{
		foreach (CharacterDisplay characterDisplay in characterDisplayList)
		{
			if (characterDisplay.target == entity)
			{
				return characterDisplay;
			}
		}
		return null;
	}
}
