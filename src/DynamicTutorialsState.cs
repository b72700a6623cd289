using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;

/// <summary>
/// Knows which dynamic tutorials (DynamicTutorialsDM) the player has seen, and shows one the first
/// time the player meets it: a step seen on this device is kept in the tutorial store, one reported
/// to the server comes back in the profile's tutorialsViewed. One tutorial popup shows at a time;
/// other checks wait for it to close.
/// </summary>
public class DynamicTutorialsState : Singleton<DynamicTutorialsState>
{
	const string viewedKeyPrefix = "DynamicTutorialViewed_";

	bool showing;

	/// <summary>
	/// An empty id is never completed.
	/// </summary>
	public bool isStepCompleted(string stepId)
	{
		if (string.IsNullOrEmpty(stepId))
		{
			return false;
		}

		if (KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).Contains(viewedKeyPrefix + stepId))
		{
			return true;
		}

		UserProfile profile = UserProfileManager.instance.userProfile;
		return profile != null && profile.tutorialsViewed != null && Array.IndexOf(profile.tutorialsViewed, stepId) >= 0;
	}

	/// <summary>
	/// Shows the tutorial the first time; the popup reports it as viewed once its last page is passed.
	/// onFinished runs when the popup closes, or at once when there is nothing to show (the step is
	/// completed, or the data model has no such tutorial).
	/// </summary>
	public void CheckStepById(string stepId, ForceSide forceSide = ForceSide.NONE, Action onFinished = null)
	{
		StartCoroutine(ShowStepCoroutine(stepId, forceSide, true, onFinished));
	}

	/// <summary>
	/// Shows a tutorial again, whether or not it was seen, without reporting it.
	/// </summary>
	public void ShowPopUp(string stepId, ForceSide forceSide)
	{
		StartCoroutine(ShowStepCoroutine(stepId, forceSide, false, null));
	}

	/// <summary>
	/// At a wave of a mission, shows the mission's own tutorials not seen yet: those tied to the
	/// mission on the side being played. Grouped tutorials (arena, rate this app) have triggers of
	/// their own and are left out.
	/// </summary>
	public void CheckWave(string missionId, string waveId, ForceSide forceSide)
	{
		if (ClientDataModel.current == null || ClientDataModel.current.dynamicTutorialsDM == null || string.IsNullOrEmpty(missionId))
		{
			return;
		}

		foreach (DynamicTutorialsDM tutorial in ClientDataModel.current.dynamicTutorialsDM.Values)
		{
			if (!string.IsNullOrEmpty(tutorial.groupKey) || !IsMissionTutorial(tutorial, missionId, forceSide) || isStepCompleted(tutorial.id))
			{
				continue;
			}

			Log.Debug("DynamicTutorialsState: tutorial {0} at wave {1} of mission {2}", tutorial.id, waveId, missionId);
			CheckStepById(tutorial.id, forceSide);
		}
	}

	/// <summary>
	/// Records the steps as seen, here and on the server, without showing them.
	/// </summary>
	public void MarkAllStepsAsViewed(IEnumerable<DynamicTutorialsDM> steps)
	{
		string[] ids = steps.Where(s => s != null && !string.IsNullOrEmpty(s.id)).Select(s => s.id).ToArray();
		if (ids.Length == 0)
		{
			return;
		}

		foreach (string id in ids)
		{
			MarkViewed(id);
		}
		Singleton<SessionManager>.instance.MarkTutorialAsViewed(ids, response => { });
	}

	static bool IsMissionTutorial(DynamicTutorialsDM tutorial, string missionId, ForceSide forceSide)
	{
		bool light = missionId == tutorial.lightside_missionId;
		bool dark = missionId == tutorial.darkside_missionId;
		switch (forceSide)
		{
			case ForceSide.LIGHT_SIDE:
				return light;
			case ForceSide.DARK_SIDE:
				return dark;
			default:
				return light || dark;
		}
	}

	void MarkViewed(string stepId)
	{
		KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).SetValueAsync<bool>(viewedKeyPrefix + stepId, true);
	}

	IEnumerator ShowStepCoroutine(string stepId, ForceSide forceSide, bool firstTime, Action onFinished)
	{
		while (showing)
		{
			yield return null;
		}

		DynamicTutorialsDM tutorial = null;
		if (!string.IsNullOrEmpty(stepId) && ClientDataModel.current != null && ClientDataModel.current.dynamicTutorialsDM != null)
		{
			ClientDataModel.current.dynamicTutorialsDM.TryGetValue(stepId, out tutorial);
		}

		if (tutorial == null || tutorial.popups == null || tutorial.popups.Length == 0)
		{
			Log.Warning("DynamicTutorialsState: no tutorial pages for step {0}", stepId);
		}
		else if (!firstTime || !isStepCompleted(stepId))
		{
			showing = true;
			DynamicTutorialPopupController.Model model = new DynamicTutorialPopupController.Model
			{
				dynamicTutorialsDM = tutorial,
				forceSide = forceSide,
				save = firstTime,
				scene = SceneRegistry.DynamicTutorialPopupScene
			};
			PopupManager.ShowPopup(model);

			while (!model._destroy)
			{
				yield return null;
			}

			if (firstTime)
			{
				MarkViewed(stepId);
			}
			showing = false;
		}

		if (onFinished != null)
		{
			onFinished();
		}
	}
}
