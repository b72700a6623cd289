using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Sets off an animation on the map when a given wave starts, such as a door opening for the boss
/// wave. Waves count from 1 in the order they spawn.
/// </summary>
public class MiniGameAnimTriggerByWave : MonoBehaviour
{
	public int waveNumber = 1;
	public string triggerName = "trigger";
	public Animator animator;

	void Start()
	{
		if (animator == null)
		{
			animator = GetComponentInChildren<Animator>();
		}
		DisposableSingleton<MiniGameManager>.instance.onWaveStarted += HandleWaveStarted;
	}

	void OnDestroy()
	{
		MiniGameManager miniGameManager = FindObjectOfType<MiniGameManager>();
		if (miniGameManager != null)
		{
			miniGameManager.onWaveStarted -= HandleWaveStarted;
		}
	}

	private void HandleWaveStarted(Wave wave)
	{
		// The rule book has counted the wave by the time it starts.
		if (DisposableSingleton<MissionController>.instance.wavesSpawned != waveNumber || animator == null)
		{
			return;
		}
		animator.SetTrigger(triggerName);
	}
}
