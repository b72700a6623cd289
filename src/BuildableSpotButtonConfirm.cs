/*
 * Runs the confirm control of a spot display. Configure stores a price, an enabled-check callback
 * and the occupant, then Update runs every frame to decide whether the control is enabled and
 * which of its two sprites shows. A tap asks the open spot display to MakeAction with no button,
 * no confirmation flag and no description callback.
 */
using System;
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotButtonConfirm : MonoBehaviour 
{
    public GameObject spriteOff;
    public GameObject spriteOn;

    protected virtual bool canAfford { get { return DisposableSingleton<Wallet>.instance != null ? DisposableSingleton<Wallet>.instance.HasEnoughCoins(price) : false; } }

    IBuilding tower;
    Func<bool> isEnabledMethod;
    int price;
    UIButton _button;

    protected UIButton button
    {
        get
        {
            if (_button == null)
            {
                _button = GetComponentInChildren<UIButton>();
            }
            return _button;
        }
    }

    /// <summary>
    /// Each singleton link is checked, so a tap made while no spot display is open does nothing.
    /// </summary>
    public void OnTap()
	{
        if (DisposableSingleton<BuildableSpotDisplayFactory>.instance == null) return;
        if (DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot == null) return;
        if (DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display == null) return;
        DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display.MakeAction(null, false, null);
	}

	public void Configure(int _price, Func<bool> _isEnabledMethod, IBuilding occupant)
	{
        tower = occupant;
        price = _price;
        isEnabledMethod = _isEnabledMethod;
        gameObject.SetForceSide(DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide);
        // Calling Update directly sets the enabled state and the sprites right away, without
        // waiting for the next frame.
        Update();
	}

    void Update()
    {
        // A tower occupant that is upgrading keeps the control disabled whatever the callback
        // returns; an occupant that is not a TowerEntity never counts as upgrading.
        bool isUpgrading = (tower != null && tower is TowerEntity) ? (tower as TowerEntity).isUpgrading : false;
        button.enabled = isEnabledMethod.Invoke() && !isUpgrading;
        spriteOn.SetActive(button.enabled);
        spriteOff.SetActive(!button.enabled);
    }
}
