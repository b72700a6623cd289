using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// The champions the player takes into the mission. Configuring it with the selected deck lands
/// each champion on one of the map's hero starting spots, in deck order; mission B's tutorial lands
/// its heroes itself, one escape pod at a time.
/// </summary>
public class Arsenal : DisposableSingleton<Arsenal>
{
	public List<ChampionInstance> currentDeck { get; private set; }

	public void Configure(Dictionary<string, ChampionInstance> selectedDeck)
	{
		currentDeck = selectedDeck != null ? new List<ChampionInstance>(selectedDeck.Values) : new List<ChampionInstance>();

		if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MissionB_Begin)
		{
			return;
		}

		MissionController missionController = DisposableSingleton<MissionController>.instance;
		HeroInitialSpot[] spots = missionController.map != null ? missionController.map.heroInitialSpots : null;
		if (spots == null || spots.Length == 0)
		{
			Log.Warning("Arsenal: the map has no hero starting spots, {0} champions left out", currentDeck.Count);
			return;
		}

		for (int i = 0; i < currentDeck.Count; i++)
		{
			if (i >= spots.Length)
			{
				Log.Warning("Arsenal: more champions ({0}) than hero starting spots ({1})", currentDeck.Count, spots.Length);
				break;
			}

			Vector2 spotPosition = VectorUtils.GetPosition2D(spots[i].transform.position);
			DisposableSingleton<EntityFactory>.instance.CreateHero(currentDeck[i], spotPosition, null);
		}
	}
}
