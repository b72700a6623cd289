/*
 * Drives the option buttons shown around a buildable spot. A configured tower model supplies the
 * icon and a cost that is computed once and then cached. A tap records this button as the
 * display's selection, then hands the open spot display this button's YesAction and a callback
 * that fills the description panel. Subclasses change what an option does by overriding price, the
 * confirmation rule, the description callback and YesAction.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotButton : DimmableButton
{
	protected TowerDM _towerDM;

	public BuildableSpotDisplay display { get; set; }
	protected int buildCost
	{
		get
		{
			// -1 marks the cost as not yet computed; a computed cost below zero would be
			// recalculated on every read.
			if (_buildCost < 0)
			{
				_buildCost = towerDM.CalculateBaseBuildCost (DisposableSingleton<MissionController>.instance.missionDM.forceSide);
			}
			return _buildCost;
		}
	}
	private int _buildCost = -1;

	public TowerDM towerDM
	{
		get { return _towerDM; }
	}

	public override int price
	{
		get { return buildCost; }
	}

	public virtual void Configure(TowerDM towerDM)
	{
		_towerDM = towerDM;
		this.foreground.spriteName = towerDM.icon;
		isDimmed = false;
		gameObject.SetForceSide(DisposableSingleton<CharacterDisplayFactory>.instance.playerForceSide);
	}

    public virtual bool CanConfirm()
    {
        return false;
    }

    public override void OnTap()
	{
        // TUTORIAL TRIGGER UPGRADE TOWER
        if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MissionB_UpgradeTower1)
        {
            TutorialState.Advance();
        }
        // -/- TUTORIAL TRIGGER UPGRADE TOWER
        
        display.selectedButton = this;
		// Both calls go through the spot currently held by the display factory, so the button acts
		// on whichever spot is open at tap time.
		DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display.yesAction = YesAction;
		DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display.MakeAction(this, needConfirmation, ConfigureDescription);
	}

	protected virtual void ConfigureDescription(BuildableSpotDescription description)
	{
		description.Configure(towerDM);
	}

	public override void YesAction()
	{

	}

    /// <summary>
    /// Repaints the button colour on each of the next two frames, then yields once more before
    /// finishing.
    /// </summary>
    protected IEnumerator UpdateButtonForTutorial()
    {
        yield return null;
        button.UpdateColor(button.isEnabled, true);
        yield return null;
        button.UpdateColor(button.isEnabled, true);
        yield return null;
    }
}
