/*
 * Offers to build one tower type on the open spot. Configure sets the icon and cost through the
 * base class, then applies tutorial gating and the mini-game's blocked-tower list. Confirming
 * starts the spot's build coroutine with the cached build cost. A tap advances the build tutorial
 * step, runs the base tap, and shows a red range ring and a build preview at the spot.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotButtonTowerBuild : BuildableSpotButton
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

        // TUTORIAL TRIGGER
        if (!TutorialState.IsDone)
        {
            // During the tutorial, only the ranged tower at the build-ranged-tower step stays
            // usable and gets a pointing arrow; every other tower button is disabled, dimmed and
            // repainted over the next frames.
            if (TutorialState.currentStep == TutorialState.Step.MissionA_BuildRangedTower1 && towerDM.towerType == TowerType.RANGED)
            {
                DisposableSingleton<UIManager>.instance.CreateTutorialArrowDisplayForUI(
                    TutorialState.Step.MissionA_BuildRangedTower1, 
                    this.transform,
                    0);
            }
            else
            {
                button.isEnabled = false;
                button.enabled = false;
                this.button.UpdateColor(false, true);
                StartCoroutine(UpdateButtonForTutorial());

                isDimmed = true;
            }
        }
        // -/- TUTORIAL TRIGGER

        if (DisposableSingleton<MiniGameManager>.instance.blockedTowersToBuild.ContainsKey(towerDM.id))
        {
            button.isEnabled = false;
            this.button.UpdateColor(true, true);
            lockedIcon.SetActive(true);
        }
        else
        {
            // This runs after the tutorial block, so an unblocked tower gets isEnabled set back to
            // true here; button.enabled and the dimming from the tutorial branch are left as they
            // were.
            button.isEnabled = true;
            this.button.UpdateColor(true, true);
            lockedIcon.SetActive(false);
        }
    }

	public override void YesAction()
	{
		// The coroutine is hosted on the entity factory rather than on this button, so it keeps
		// running even if the button's object goes inactive.
		DisposableSingleton<EntityFactory>.instance.StartCoroutine(
			DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.BuildCoroutine(towerDM, buildCost)
		);
	}

	public override void OnTap()
	{
		// TUTORIAL TRIGGER BUILD IN SEQUENCE
		if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MissionA_BuildRangedTower1) 
        { 
			// The step advances before base.OnTap runs, and base.OnTap then checks for the upgrade
			// step.
			TutorialState.Advance(); 
		}
		// -/- TUTORIAL TRIGGER BUILD IN SEQUENCE

		base.OnTap();
		display.buidableSpot.ShowRangeIndicator(this.towerDM.detectionRange, Color.red);
		DisposableSingleton<UIManager>.instance.ShowBuildPreview(
			this.towerDM,
			display.buidableSpot.transform
		);
	}
}
