/*
 * Holds the overlay items drawn over one entity, keyed by item type. Each item is placed in one of
 * two containers. Assigning a CharacterEntity as target creates these containers and subscribes to
 * its HP changes, which are forwarded to the HP_BAR item.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterDisplay : MonoBehaviour
{
	public enum DisplayPosition
	{
		LOWER,
		UPPER
	}

	public Transform lowerContainer;

	public Transform upperContainer;

	private Entity _target;

	/// <summary>
	/// Holds at most one item per type; CharacterDisplayFactory adds to it and removes from it.
	/// </summary>
	public Dictionary<CharacterDisplayItem.ItemType, CharacterDisplayItem> items = new Dictionary<CharacterDisplayItem.ItemType, CharacterDisplayItem>();

	public Entity target
	{
		get
		{
			return _target;
		}
		set
		{
			_target = value;
			// Only character entities get containers and HP updates. For any other target, or when
			// no target is set, both containers stay null.
			if (_target is CharacterEntity)
			{
				CharacterEntity characterEntity = _target as CharacterEntity;
				characterEntity.onHpModified += HpModifiedHandler;
				Initialize();
			}
		}
	}

	private void Initialize()
	{
		lowerContainer = new GameObject("lowerContainer").transform;
		lowerContainer.parent = base.transform;
		lowerContainer.localScale = Vector3.one;
		lowerContainer.localPosition = Vector3.zero;
		// Both containers are pushed 300 units along world -z after their local placement.
		lowerContainer.position -= Vector3.forward * 300f;
		upperContainer = new GameObject("upperContainer").transform;
		upperContainer.parent = base.transform;
		upperContainer.localScale = Vector3.one;
		// The upper container sits at the target's total height, so upper items appear above the
		// model.
		upperContainer.localPosition = new Vector3(0f, target.totalHeight, 0f);
		upperContainer.position -= Vector3.forward * 300f;
	}

	private void HpModifiedHandler(CharacterEntity character)
	{
		// An HP change that arrives before the HP bar exists is logged and dropped.
		if (!items.ContainsKey(CharacterDisplayItem.ItemType.HP_BAR))
		{
			Log.Warning("CharacterDisplay.HpModifiedHandler: missing hp display item");
			return;
		}
		HpCharacterDisplayItem hpCharacterDisplayItem = items[CharacterDisplayItem.ItemType.HP_BAR] as HpCharacterDisplayItem;
		if (hpCharacterDisplayItem == null)
		{
			Log.Warning("CharacterDisplay.HpModifiedHandler: cannot convert display item to hp display item");
		}
		else
		{
			hpCharacterDisplayItem.UpdateChangeHp(character);
		}
	}
}
