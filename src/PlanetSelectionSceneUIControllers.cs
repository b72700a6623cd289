/*
 * Shows or hides a fixed set of scene objects together. The two empty subclasses give
 * StageSelectionUIManager one field type per stage, so it can show one group while hiding the
 * other.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanetSelectionSceneUIController : MonoBehaviour
{
    public List<GameObject> items;

    public void show()
    {
        foreach (GameObject gO in items)
        {
            gO.SetActive(true);
        }
    }

    public void hide()
    {
        foreach (GameObject gO in items)
        {
            gO.SetActive(false);
        }
    }
}

public class PlanetSelectionScenePlanetSelectionUIController : PlanetSelectionSceneUIController
{
    
}
public class PlanetSelectionSceneStageSelectionUIController : PlanetSelectionSceneUIController
{
    
}
