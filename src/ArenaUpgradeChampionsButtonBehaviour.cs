using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// The arena button that upgrades the champions for the wave being fought: it can be pressed once
/// per wave, and is ready again when the next wave starts.
/// </summary>
public class ArenaUpgradeChampionsButtonBehaviour : MonoBehaviour
{
	public UIButton button;

	private bool isAvailable;

	public void Configure()
	{
		if (button == null)
		{
			button = GetComponentInChildren<UIButton>();
		}
		DisposableSingleton<MiniGameManager>.instance.onWaveStarted += HandleWaveStarted;
		SetAvailable(true);
	}

	/// <summary>
	/// NGUI sends OnClick to the pressed button's object.
	/// </summary>
	void OnClick()
	{
		if (!isAvailable)
		{
			return;
		}

		DisposableSingleton<MiniGameManager>.instance.upgradeChampionsActive = true;
		SetAvailable(false);
	}

	private void HandleWaveStarted(Wave wave)
	{
		DisposableSingleton<MiniGameManager>.instance.upgradeChampionsActive = false;
		SetAvailable(true);
	}

	private void SetAvailable(bool available)
	{
		isAvailable = available;
		if (button != null)
		{
			button.isEnabled = available;
		}
	}
}
