using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotButtonSell : BuildableSpotButton
{
	protected override bool needConfirmation { get { return true; } }

	public override bool CanConfirm()
	{
		// Selling earns coins, so it is always confirmable.
		return true;
	}

	public override void Configure(TowerDM towerDM)
	{
		var tower = DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.occupant as TowerEntity;
		_towerDM = towerDM;
		// Shows the occupant's sell price, not the cost from towerDM. This assumes the spot holds
		// a TowerEntity.
		label.text = tower.sellPrice.ToString();
		isDimmed = false;

        // DISABLE SELL BUTTON IN THE TUTORIAL UNTIL A CERTAIN AMOUNT OF TIME HAS PASSED
        if (!TutorialState.IsDone)
        {
            // The button stays disabled while the tutorial is not done.
            button.enabled = false;
            button.UpdateColor(false, true);
            StartCoroutine(UpdateButtonForTutorial());
        }
        // -/- DISABLE SELL BUTTON IN THE TUTORIAL UNTIL A CERTAIN AMOUNT OF TIME HAS PASSED
        

        gameObject.SetForceSide(DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide);
	}

	public override void YesAction()
	{
		var tower = DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.occupant as TowerEntity;
		if (tower == null)
		{
			Log.Error ("tower is null!");
			return;
		}
		tower.OnSell ();
	}

    protected override void ConfigureDescription(BuildableSpotDescription description)
	{
		// Hide the description
		description.gameObject.SetActive(false);
	}
}
