/*
 * Finds spawn and particle containers by scene path when it wakes.
 */
using UnityEngine;

public class DummyMissionController : MissionController
{	
	public void Awake()
	{
		spawnsContainer = GameObject.Find("3d/Spawns").transform;
		particlesContainer = GameObject.Find("3d/Particles").transform;
	}
}
