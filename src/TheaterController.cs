using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The stage a champion is shown on in the reward, offer and gacha screens: a prefab with its own
/// camera. It draws into the part of the screen between two corners of the screen's UI, with the
/// screen's character container moved onto its stage, so the champion loaded there stands in the
/// theater.
/// </summary>
public class TheaterController : MonoBehaviour
{
	/// <summary>
	/// An enemy put on a stage as a target: which enemy, and how many hits it takes before it falls.
	/// </summary>
	[Serializable]
	public class DummyEnemyDef
	{
		public string enemyDmId;
		public int hp = 1;
	}

	public Camera theaterCamera;
	public Transform characterSpot;
	public GameObject stage;

	GameObject characterContainer;

	/// <summary>
	/// Fits the theater's camera to the screen area between corner1 and corner2 (as uiCamera sees
	/// them), puts the character container on the stage in the theater's layer, and colors the stage
	/// for the champion's side. Ends a frame later, once the theater has been laid out.
	/// </summary>
	public IEnumerator InitializationCoroutine(ChampionDM championDM, Camera uiCamera, Transform corner1, Transform corner2, GameObject characterContainer)
	{
		this.characterContainer = characterContainer;

		if (theaterCamera == null)
		{
			theaterCamera = GetComponentInChildren<Camera>();
		}

		if (theaterCamera != null && uiCamera != null && corner1 != null && corner2 != null)
		{
			Vector3 a = uiCamera.WorldToViewportPoint(corner1.position);
			Vector3 b = uiCamera.WorldToViewportPoint(corner2.position);
			float xMin = Mathf.Clamp01(Mathf.Min(a.x, b.x));
			float yMin = Mathf.Clamp01(Mathf.Min(a.y, b.y));
			float xMax = Mathf.Clamp01(Mathf.Max(a.x, b.x));
			float yMax = Mathf.Clamp01(Mathf.Max(a.y, b.y));
			theaterCamera.rect = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
			// Drawn over the UI camera that holds the corners.
			theaterCamera.depth = uiCamera.depth + 1;
		}

		if (characterContainer != null)
		{
			Transform spot = characterSpot != null ? characterSpot : transform;
			spot.MakeChild(characterContainer.transform, gameObject.layer);
		}

		if (championDM != null)
		{
			gameObject.SetForceSide(championDM.forceSide);
		}

		yield return null;
	}

	public void Show()
	{
		SetVisible(true);
	}

	public void Hide()
	{
		SetVisible(false);
	}

	void SetVisible(bool visible)
	{
		if (theaterCamera != null)
		{
			theaterCamera.enabled = visible;
		}
		if (stage != null)
		{
			stage.SetActive(visible);
		}
		if (characterContainer != null)
		{
			characterContainer.SetActive(visible);
		}
	}
}
