using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Notices when the player reaches a new rank and shows the level-up popup for it. While
/// showLevelUpPopup is off (a mission, an animated rank bar) the level-up is kept until ShowPopUp is
/// called; several rank-ups in a row make one popup, from the first old rank to the last new one.
/// </summary>
public class LevelUpUtils : Singleton<LevelUpUtils>
{
	[HideInInspector] public bool showLevelUpPopup = true;

	/// <summary>
	/// -1 while no level-up waits to be shown.
	/// </summary>
	int pendingOldRank = -1;
	int pendingNewRank = -1;

	IEnumerator currentPopupCoroutine;

	/// <summary>
	/// The manager listened to: kept, so that OnDestroy (on quitting, after the manager may have gone)
	/// does not make a new one.
	/// </summary>
	UserProfileManager profileManager;

	protected override void Awake()
	{
		base.Awake();
		profileManager = UserProfileManager.instance;
		profileManager.onRankUp += OnRankUp;
	}

	protected override void OnDestroy()
	{
		if (profileManager != null)
		{
			profileManager.onRankUp -= OnRankUp;
		}
		base.OnDestroy();
	}

	void OnRankUp(BasicUserData oldData, BasicUserData newData)
	{
		int oldRank = UserProgressionUtils.PlayerXpToRank(oldData.playerRankPoints);
		int newRank = UserProgressionUtils.PlayerXpToRank(newData.playerRankPoints);
		if (newRank <= oldRank)
		{
			return;
		}

		if (pendingOldRank < 0)
		{
			pendingOldRank = oldRank;
		}
		pendingNewRank = newRank;

		if (showLevelUpPopup)
		{
			ShowPopUp();
		}
	}

	/// <summary>
	/// Shows the waiting level-up, if any. Only one popup runs at a time; a level-up that comes while
	/// it is open is shown after it.
	/// </summary>
	public void ShowPopUp()
	{
		if (currentPopupCoroutine == null && pendingOldRank >= 0)
		{
			currentPopupCoroutine = ShowPopUpCoroutine();
			StartCoroutine(currentPopupCoroutine);
		}
	}

	/// <summary>
	/// Yields until no level-up popup is open.
	/// </summary>
	public IEnumerator WaitForCompletition()
	{
		while (currentPopupCoroutine != null)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Forgets a level-up that waits to be shown.
	/// </summary>
	public void Reset()
	{
		pendingOldRank = -1;
		pendingNewRank = -1;
	}

	IEnumerator ShowPopUpCoroutine()
	{
		while (pendingOldRank >= 0)
		{
			int oldRank = pendingOldRank;
			int newRank = pendingNewRank;
			Reset();

			PopupDataModel popupModel = PopupDataModel.LevelUpModel(oldRank, newRank, RaisesEnergyCap(oldRank, newRank));
			PopupManager.ShowPopup(popupModel);

			while (!popupModel._destroy)
			{
				yield return null;
			}
		}

		currentPopupCoroutine = null;
	}

	/// <summary>
	/// Ranks past the last one count as the last one, as in the unlock text.
	/// </summary>
	static bool RaisesEnergyCap(int oldRank, int newRank)
	{
		int maxRank = ClientDataModel.current.generalConfigDM.maxPlayerRank;
		oldRank = Mathf.Min(oldRank, maxRank);
		newRank = Mathf.Min(newRank, maxRank);
		return oldRank != newRank && UserProgressionUtils.MaxMissionEnergy(newRank) > UserProgressionUtils.MaxMissionEnergy(oldRank);
	}
}
