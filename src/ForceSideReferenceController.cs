/*
 * Activates only the object matching a force side (dark, light or none) and records the side in
 * localForceSide. Null references are skipped, and the component also runs in edit mode.
 */
using UnityEngine;

using BridaFen.Common;

[ExecuteInEditMode]
public class ForceSideReferenceController : ForceSideUIController
{
	public GameObject lightSideGameObject;
	public GameObject darkSideGameObject;
	public GameObject neutralSideGameObejct;

	public override void UpdateSide(ForceSide forceSide)
	{
		localForceSide = forceSide;

		SetActive(darkSideGameObject, false);
		SetActive(lightSideGameObject, false);
		SetActive(neutralSideGameObejct, false);

		// A side value outside these three cases leaves all three objects hidden.
		switch (forceSide) 
		{
		case ForceSide.DARK_SIDE:
			SetActive(darkSideGameObject, true);
			break;
		case ForceSide.LIGHT_SIDE:
			SetActive(lightSideGameObject, true);
			break;
		case ForceSide.NONE:
			SetActive(neutralSideGameObejct, true);
			break;
		default:
			break;
		}
	}

	void SetActive(GameObject go, bool active)
	{
		if (go == null)
			return;
		
		go.SetActive(active);
	}

	/// <summary>
	/// Checks light, then dark, then neutral and returns the first one active on its own, or null
	/// when none is.
	/// </summary>
	public GameObject GetActiveGameObject()
	{
		if (lightSideGameObject != null && lightSideGameObject.activeSelf)
		{
			return lightSideGameObject;
		}

		if (darkSideGameObject != null && darkSideGameObject.activeSelf)
		{
			return darkSideGameObject;
		}

		if (neutralSideGameObejct != null && neutralSideGameObejct.activeSelf)
		{
			return neutralSideGameObejct;
		}

		return null;
	}
}
