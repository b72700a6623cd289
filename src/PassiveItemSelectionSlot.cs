/*
 * Shows one passive item that the player can toggle on or off before a mission, and keeps two
 * pieces of shared state in step. The first is the static PreBattleThirdController.passiveItems id
 * list, which the isSelected setter updates. The second is
 * softCurrencyAmount.tempSoftCurrencyChange, a running pending spend that Configure and
 * OnItemClick lower by the cost on selection and raise again on deselection. Configure must run
 * before clicks do anything, because OnItemClick ignores a slot with no item.
 */
using UnityEngine;
using System.Collections.Generic;

public class PassiveItemSelectionSlot : MonoBehaviour
{
	public SoftCurrencyAmountController softCurrencyAmount;
	public GameObject offContainer;
	public GameObject onContainer;
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel costLabel;
	
	System.Action<string> openShop;
	public List<ItemColorConfig> selectedStateColorConfigs;
	public List<ItemColorConfig> unSelectedStateColorConfigs;
	
	PassiveItemDM _passiveItemsDM;
	public PassiveItemDM passiveItemsDM
	{
		get
		{
			return _passiveItemsDM;
		}
	}

	bool _isSelected;
	/// <summary>
	/// Setting this redraws the slot and then adds the id to the shared list only if it is missing,
	/// or removes it only if it is present, so repeated sets never duplicate an id. It does not
	/// change the pending currency amount; callers adjust that themselves.
	/// </summary>
	public bool isSelected
	{
		get
		{
			return _isSelected;
		}
		set
		{
			_isSelected = value;
			UpdatePassiveSprite();

			if(passiveItemsDM != null)
			{
				bool wasSelected = PreBattleThirdController.passiveItems.Contains(passiveItemsDM.id);

				if (_isSelected && !wasSelected)
				{
					PreBattleThirdController.passiveItems.Add(passiveItemsDM.id);
				}
				else if (!_isSelected && wasSelected)
				{
					PreBattleThirdController.passiveItems.Remove(passiveItemsDM.id);
				}
			}
		}
	}
	
	public void Configure(PassiveItemDM item, System.Action<string> _openShop)
	{
		_passiveItemsDM = item;
		openShop = _openShop;

		int cost = passiveItemsDM.cost;

		// A remembered selection survives only if current soft currency still covers the cost. For
		// example, with 50 available and a cost of 80 the slot comes up unselected, and the setter
		// drops the id from the shared list.
		isSelected = PreBattleThirdController.passiveItems.Contains (item.id) && softCurrencyAmount.currentSoftCurrency >= cost;

		costLabel.text =  cost.ToString();
		nameLabel.text =  item.skillDM.name;
		descriptionLabel.text = item.skillDM.description;

		// Reserves the cost as a negative pending change, the same way a click-to-select does.
		if(_isSelected)
		{
			softCurrencyAmount.tempSoftCurrencyChange -= cost;
		}
	}

	void UpdatePassiveSprite()
	{
		offContainer.SetActive (!isSelected);
		onContainer.SetActive (isSelected);

		if (isSelected) {
			for(int i=0; i < selectedStateColorConfigs.Count; i++)
			{
				selectedStateColorConfigs[i].ApplyColor();
			}
		}
		else{
			for(int i=0; i < unSelectedStateColorConfigs.Count; i++)
			{
				unSelectedStateColorConfigs[i].ApplyColor();
			}
		}


	}

	/// <summary>
	/// With a cost of 30 and 20 available, an unselected slot stays off and opens the shop with an
	/// empty id, which the scene controller turns into a not-enough-currency prompt. Deselecting
	/// gives the cost back to the pending change.
	/// </summary>
	public void OnItemClick()
	{
		if(passiveItemsDM != null)
		{
			int cost = passiveItemsDM.cost;

			if(_isSelected)
			{
				isSelected = false;
				softCurrencyAmount.tempSoftCurrencyChange += cost;
			}
			else
			{
				if(softCurrencyAmount.currentSoftCurrency < cost)
				{
					if(openShop != null)
					{
						openShop(string.Empty);
					}
				}
				else
				{
					isSelected = true;
					softCurrencyAmount.tempSoftCurrencyChange -= cost;
				}
			}
		}
	}

	/// <summary>
	/// Serializable so that the colour lists can be filled in the inspector; each entry recolours
	/// one widget.
	/// </summary>
	[System.Serializable]
	public struct ItemColorConfig
	{
		public UIWidget item;
		public Color color;
		public void ApplyColor()
		{
			item.color = color;
		}
	}
}
