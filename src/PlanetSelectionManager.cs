/*
 * Holds the planets of the row and the one picked by a tap. PlanetsReady is true only when every
 * planet has placed itself, and also for an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlanetSelectionManager : DisposableSingleton<PlanetSelectionManager>
{
    public PlanetPrefabBehaviour selectedPlanet;
    public List<PlanetPrefabBehaviour> planets = new List<PlanetPrefabBehaviour>();

    public bool PlanetsReady()
    {
        foreach(PlanetPrefabBehaviour planet in planets)
        {
            if (!planet.ready)
            {
                return false;
            }
        }
        return true;
    }
}
