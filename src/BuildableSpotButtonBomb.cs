/*
 * Offers to bomb the debris that occupies the open spot. Configure() caches that debris and shows
 * its bomb cost, and price and CanConfirm check that cost against the wallet. Confirming calls
 * Bomb on the debris. The TowerDM overload only logs an error, so callers must use the
 * parameterless Configure.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotButtonBomb : BuildableSpotButton
{
	DebrisEntity debris;

	protected override bool needConfirmation { get { return true; } }

	public override int price
	{
		get { return debris.GetBombCost(); }
	}

    public override bool CanConfirm()
    {
        return DisposableSingleton<Wallet>.instance != null ? DisposableSingleton<Wallet>.instance.HasEnoughCoins(this.price) : false;
    }

    public override void Configure(TowerDM towerDm)
	{
		Log.Error ("We should not configure the button with a tower dm");
	}
		
	protected override void ConfigureDescription(BuildableSpotDescription description)
	{
		description.Configure(debris);
	}

	public void Configure()
	{
		this.debris = DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.occupant as DebrisEntity;

		if (debris == null)
		{
			Log.Error ("debris is null!");
			return;
		}

		this.label.text = this.debris.GetBombCost().ToString();
		gameObject.SetForceSide(DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide);
	}

	public override void YesAction()
	{
		if (debris == null)
		{
			Log.Error ("debris is null!");
			return;
		}
		
		debris.Bomb ();
	}
}
