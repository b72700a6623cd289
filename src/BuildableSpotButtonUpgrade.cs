/*
 * Offers to upgrade the tower on the open spot to the configured tower model. Configure shows the
 * cost, disables the button during the tutorial except at the upgrade step, and marks the button
 * locked when the mini-game blocks that tower. Confirming calls Upgrade on the occupying tower
 * with the cached cost. A tap shows a red range ring for every tower type except spawners.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotButtonUpgrade : BuildableSpotButton
{    
    public GameObject lockedIcon;

    protected override bool needConfirmation { get { return true; } }

    public override bool CanConfirm()
    {
        return DisposableSingleton<Wallet>.instance != null ? DisposableSingleton<Wallet>.instance.HasEnoughCoins(this.price) : false;
    }

	public override void Configure(TowerDM towerDM)
	{
		base.Configure (towerDM);
		label.text = buildCost.ToString();

		// DISABLES THE WHOLE COMPONENT IN THE TUTORIAL UNTIL IT'S TIME FOR THE SUBSEQUENT STEP #UPGRADETWR
		if (!TutorialState.IsDone && TutorialState.currentStep != TutorialState.Step.MissionB_UpgradeTower1) 
        { 
			button.isEnabled = false;
			button.enabled = false;
			this.button.UpdateColor(false, true);
			StartCoroutine(UpdateButtonForTutorial());
		}
		// -/- DISABLES THE WHOLE COMPONENT IN THE TUTORIAL UNTIL IT'S TIME FOR THE SUBSEQUENT STEP #UPGRADETWR

        if (DisposableSingleton<MiniGameManager>.instance.blockedTowersToBuild.ContainsKey(towerDM.id))
        {
            // There is no else branch here, unlike the build button, so an unblocked tower keeps
            // whatever isEnabled and lockedIcon state it already had.
            button.isEnabled = false;
            this.button.UpdateColor(true, true);
            lockedIcon.SetActive(true);
        }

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
		tower.Upgrade (towerDM, buildCost);
	}

	public override void OnTap()
	{
		// base.OnTap is what advances the tutorial when it is at the upgrade step.
		base.OnTap();
        if (towerDM.towerType != TowerType.SPAWNER)
        {
            display.buidableSpot.ShowRangeIndicator(this.towerDM.detectionRange, Color.red);
        }
	}
}
