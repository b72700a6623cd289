using System;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

/// <summary>
/// One wave of a mission: its subwaves, built from the mission's subwave data, spawn their enemies
/// over time once the wave is spawned. A wave waits (for the player's call or its start time) until
/// Spawn, spawns once, and is done when every subwave has finished spawning.
/// </summary>
public class Wave
{
	public WaveDM waveDM;
	public List<Subwave> subwaves;

	/// <summary>
	/// True until the wave is called or its time comes; the wave markers wait on it.
	/// </summary>
	public bool waiting = true;

	public bool hasSpawned { get; private set; }

	/// <summary>
	/// Mission time at which the wave's markers were shown, or -1 while they are not.
	/// </summary>
	public float waveMarkerSpawnedAt = -1f;

	/// <summary>
	/// Raised once, when the wave spawns; listeners may unsubscribe from inside it.
	/// </summary>
	public event Action<Wave> onWaveSpawned;

	private int finishedSubwaves;

	/// <summary>
	/// Subwave ids with no entry in subWavesDM (a group the data lacks) are left out of the wave.
	/// </summary>
	public Wave(WaveDM waveDM, Dictionary<string, SubwaveDM> subWavesDM)
	{
		this.waveDM = waveDM;
		subwaves = new List<Subwave>();

		if (waveDM.subwaveIds == null)
		{
			return;
		}

		foreach (string subwaveId in waveDM.subwaveIds)
		{
			SubwaveDM subwaveDM;
			if (subWavesDM == null || !subWavesDM.TryGetValue(subwaveId, out subwaveDM) || subwaveDM == null)
			{
				Log.Warning("Wave {0}: subwave {1} not found, skipping it", waveDM.id, subwaveId);
				continue;
			}

			Subwave subwave = new Subwave(subwaveDM, this);
			subwave.onSubwaveFinished += SubwaveFinishedHandler;
			subwaves.Add(subwave);
		}
	}

	public int subwavesCount
	{
		get { return subwaves.Count; }
	}

	/// <summary>
	/// True once the wave has spawned and every one of its subwaves has spawned all its enemies.
	/// </summary>
	public bool isDone
	{
		get { return hasSpawned && finishedSubwaves >= subwaves.Count; }
	}

	/// <summary>
	/// Makes this the mission's current wave and starts every subwave; each one then waits its own
	/// delay and spawns its enemy group. A second call does nothing.
	/// </summary>
	public void Spawn()
	{
		if (hasSpawned)
		{
			Log.Warning("Wave {0} has already spawned", waveDM.id);
			return;
		}

		hasSpawned = true;
		waiting = false;

		MissionController missionController = DisposableSingleton<MissionController>.instance;
		if (missionController != null)
		{
			missionController.currentWave = this;
		}

		if (onWaveSpawned != null)
		{
			onWaveSpawned(this);
		}

		MiniGameManager miniGameManager = DisposableSingleton<MiniGameManager>.instance;
		if (miniGameManager != null)
		{
			miniGameManager.FireOnWaveStarted(this);
		}

		foreach (Subwave subwave in subwaves)
		{
			subwave.Spawn();
		}
	}

	private void SubwaveFinishedHandler(Subwave subwave)
	{
		subwave.onSubwaveFinished -= SubwaveFinishedHandler;
		finishedSubwaves++;
	}
}
