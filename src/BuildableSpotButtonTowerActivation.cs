/*
 * Offers to activate the arena timed tower on the open spot. Configure() caches the occupying
 * tower and shows its activation cost. Price and the description both come from that tower's timed
 * component, and confirming calls Activate on it. A client feature flag decides whether a
 * confirmation step is needed, and Update re-checks the button's state every frame.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotButtonTowerActivation : BuildableSpotButton
{    
	protected override bool needConfirmation { get { return ClientDataModel.current.IsFeatureEnabled(FeatureType.ARENA_TOWER_CONFIRMATION); } }

	TowerEntity tower;

	public override int price
	{
		get { return tower.arenaTimedTowerComponent.towerDetails.towerCost; }
	}

	public override void Configure(TowerDM towerDm)
	{
		Log.Error ("We should not configure the button with a tower dm");
		Update();
	}

	public override bool CanConfirm()
	{
        return DisposableSingleton<Wallet>.instance != null ? DisposableSingleton<Wallet>.instance.HasEnoughCoins(this.price) : false;
	}

	protected override void ConfigureDescription(BuildableSpotDescription description)
	{
		description.Configure(tower.towerDM, tower.arenaTimedTowerComponent.towerDetails);
	}
		
	public void Configure()
	{
		this.tower = DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.occupant as TowerEntity;

		if (tower == null)
		{
			Log.Error ("debris is null!");
			return;
		}

		// "N0" adds group separators and no decimals, e.g. 12500 shows as "12,500" under an en-US
		// culture.
		this.label.text = this.tower.arenaTimedTowerComponent.towerDetails.towerCost.ToString("N0");
		gameObject.SetForceSide(DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide);
	}

	public override void YesAction()
	{
		if (tower == null)
		{
			Log.Error (this, "tower is null?");
			return;
		}
		tower.arenaTimedTowerComponent.Activate ();
	}

	void Update()
	{
		if (DisposableSingleton<Wallet>.instance == null)
		{
			return;
		}

		// Coins are checked here only when no confirmation step follows. With confirmation on, the
		// button stays enabled and undimmed even when the wallet is short.
		if (needConfirmation == false && !DisposableSingleton<Wallet>.instance.HasEnoughCoins(this.price))
		{
            button.isEnabled = false;
            button.UpdateColor(false, true);
            isDimmed = true;
		}
		else
		{
			button.UpdateColor (true, true);
            button.isEnabled = true;
            isDimmed = false;
		}
	}
}
