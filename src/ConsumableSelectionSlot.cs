using UnityEngine;
using System;

/// <summary>
/// Component used to represent a single support card in the middle of choosing a challenge.
/// </summary>
public class ConsumableSelectionSlot : MonoBehaviour 
{
	/// <summary>
	/// Game object representing the "ON" state of the item.
	/// </summary>
	public GameObject onContainer;

	/// <summary>
	/// Game object representing the "OFF" state of the item.
	/// </summary>
	public GameObject offContainer;

	/// <summary>
	/// Container for the locked state.
	/// </summary>
	public GameObject lockContainer;

	/// <summary>
	/// The sprite component of the card art.
	/// </summary>
	public UISprite consumableSprite;

	/// <summary>
	/// The label holding the number of cards available for the player in the support card's context.
	/// </summary>
	public UILabel quantityLabel;

	/// <summary>
	/// The label holding the name of the item.
	/// </summary>
	public UILabel nameLabel;

	/// <summary>
	/// Called with the consumable id to open its shop.
	/// </summary>
	System.Action<string> openShop;

	/// <summary>
	/// Called with the consumable to show its skill details.
	/// </summary>
	System.Action<ConsumableDM> changeSkillLabel;

	ConsumableDM _consumableDM;
	public ConsumableDM consumableDM
	{
		get
		{
			return _consumableDM;
		}
	}

	/// <summary>
	/// Configures the component as unavailable.
	/// </summary>
	public void Configure()
	{
		collider.enabled = false;
		onContainer.SetActive(false);
		offContainer.SetActive(false);
		lockContainer.SetActive(true);
	}

	/// <summary>
	/// Configures the component with the given consumable.
	/// </summary>
	/// <param name="a_consumableDM">Consumable DM.</param>
	/// <param name="_openShop">Open shop.</param>
	/// <param name="_changeSkillLabel">Change skill label.</param>
	public void Configure(ConsumableDM a_consumableDM, System.Action<string> _openShop, System.Action<ConsumableDM> _changeSkillLabel)
	{
		_consumableDM = a_consumableDM;
		openShop = _openShop;
		changeSkillLabel = _changeSkillLabel;
		nameLabel.text =  consumableDM.skillDM.name;
		int amount = consumableDM.quantity;
		quantityLabel.text = amount.ToString ();
		onContainer.SetActive ( amount > 0 );
		offContainer.SetActive (amount == 0);
		consumableSprite.spriteName = amount == 0 ? consumableDM.asset2dOff : consumableDM.asset2dOn;
	}

	public void OnConsumableClick()
	{
		// Clicks before the slot is configured with a consumable are ignored.
		if(consumableDM != null && changeSkillLabel != null)
		{
			changeSkillLabel(consumableDM);
		}
	}

	public void OnConsumableShopClick()
	{
		if(consumableDM != null && openShop != null)
		{
			openShop(consumableDM.id);
		}
	}
}
