/*
 * Fills in the info panel shown beside a spot option and moves it away from the screen edges. Each
 * Configure overload writes a title and description, taken from a tower model or from debris. The
 * tower overloads also show either unit stats or tower stats, by tower class, with values computed
 * for the mission's force side. Every frame, Update checks where the panel sits on screen and
 * reparents it to the display's left or right anchor when it gets near an edge.
 */
using BridaFen.Common.Singleton;
using UnityEngine;

public class BuildableSpotDescription : MonoBehaviour 
{
	/// <summary>
	/// Fraction of the viewport width treated as the edge zone on each side.
	/// </summary>
	const float MARGIN = 0.1f;
	public UILabel titleLabel, descriptionLabel, towerDamageLabel, unitDamageLabel;
    public GameObject statsContainer;
    public UILabel speedLabel;
    // optional GameObjects - (should be enabled based on whether they contain tower or unit stats)
    public GameObject unitsStatsContainer, towerStatsContainer;
    public UILabel unitHPLabel;

	bool _isLeft;
	public bool isLeft
	{
		set
		{
			// When there is no factory the assignment is ignored and _isLeft keeps its old value.
			if (DisposableSingleton<BuildableSpotDisplayFactory>.instance == null)
			{
				return;
			}
				
			_isLeft = value;
			if (_isLeft)
			{
				transform.parent = DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display.descriptionPositionLeft;
				// Zeroing the local position snaps the panel onto the anchor it was just parented
				// to.
				transform.localPosition = Vector3.zero;
			}
			else
			{
				transform.parent = DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display.descriptionPositionRight;
				transform.localPosition = Vector3.zero;
			}
		}
	}
		
	void Start()
	{
		Update();
	}

	void Update()
	{
		if (DisposableSingleton<UIManager>.instance == null)
		{
			return;
		}
		
		// Viewport x runs from 0 at the left edge of the camera view to 1 at the right edge.
		var pos = DisposableSingleton<UIManager>.instance.mainCamera.WorldToViewportPoint(this.transform.position);
		// Example: at x = 0.05 the panel moves to the right anchor, and at x = 0.95 it moves to
		// the left one; between 0.1 and 0.9 it stays where it is.
		if (pos.x <= MARGIN)
		{
			isLeft = false;
		}
		if (pos.x >= 1.0f-MARGIN)
		{
			isLeft = true;
		}
	}

	public void Configure(TowerDM towerDM)
	{
		// With no mini-game running, the light side is used so the stats can still be computed.
		var forceSide = ForceSide.NONE;
		if (DisposableSingleton<MiniGameManager>.instance == null)
		{
			Log.Warning("Is right to spawn a buildable spot description without a mission running?");
			forceSide = ForceSide.LIGHT_SIDE;
		}
		else
		{
            forceSide = DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.missionDm.forceSide;
		}

		titleLabel.text = towerDM.name;
		descriptionLabel.text = towerDM.description;

        this.speedLabel.text = towerDM.speedText;

        // The stats block has to be switched back on here because the debris overload hides it.
        this.statsContainer.SetActive(true);
        if (towerDM.towerClass == TowerClass.ARMY)
        {
            unitsStatsContainer.SetActive(true);
            towerStatsContainer.SetActive(false);
            unitHPLabel.text = towerDM.CalculateBaseSpawnHP(forceSide).ToString();
            unitDamageLabel.text = towerDM.CalculateBaseDamage(forceSide, TowerDM.StatModifier.All).ToString();
        }
        else
        {
            unitsStatsContainer.SetActive(false);
            towerStatsContainer.SetActive(true);
            // Multi-target towers show per-target damage times the number of targets, e.g. 40
            // damage on 3 targets shows 120.
            int val = towerDM.CalculateBaseDamage(forceSide, TowerDM.StatModifier.All);
            if (towerDM.towerType == TowerType.MULTITARGETRANGE)
            {
                val *= towerDM.CalculateBaseTargetsAmount(forceSide);
            }
            towerDamageLabel.text = val.ToString();
        }

        // Unlike the arena overload, this one also activates the panel and applies the force side
        // to it.
        gameObject.SetActive(true);
        gameObject.SetForceSide(forceSide);
    }

    public void Configure(TowerDM towerDM, ArenaTowerSetupDetail towerSetupDetails)
    {
        var forceSide = ForceSide.NONE;
        if (DisposableSingleton<MiniGameManager>.instance == null)
        {
            Log.Warning("Is right to spawn a buildable spot description without a mission running?");
            forceSide = ForceSide.LIGHT_SIDE;
        }
        else
        {
            forceSide = DisposableSingleton<MiniGameManager>.instance.model.missionDefinition.missionDm.forceSide;
        }

        titleLabel.text = towerDM.name;
        descriptionLabel.text = towerDM.description;

        this.speedLabel.text = towerDM.speedText;

        this.statsContainer.SetActive(true);
        if (towerDM.towerClass == TowerClass.ARMY)
        {
            unitsStatsContainer.SetActive(true);
            towerStatsContainer.SetActive(false);
            unitHPLabel.text = towerDM.CalculateBaseSpawnHP(forceSide).ToString("N0");
            unitDamageLabel.text = towerDM.CalculateBaseDamage(forceSide, TowerDM.StatModifier.All).ToString("N0");
        }
        else
        {
            unitsStatsContainer.SetActive(false);
            towerStatsContainer.SetActive(true);
            int val = towerDM.CalculateBaseDamage(forceSide, TowerDM.StatModifier.All);
            if (towerDM.towerType == TowerType.MULTITARGETRANGE)
            {
                val *= towerDM.CalculateBaseTargetsAmount(forceSide);
            }
            towerDamageLabel.text = val.ToString("N0");
        }
    }

    /// <summary>
    /// Debris title and description are looked up as localization keys, and the stats block is
    /// hidden.
    /// </summary>
    public void Configure(DebrisEntity debris)
	{
		titleLabel.text = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(debris.debrisEntityDM.name);
		descriptionLabel.text = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get(debris.debrisEntityDM.description);

        this.statsContainer.SetActive(false);
	}
}
