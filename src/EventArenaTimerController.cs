/*
 * Counts the arena's time limit down in real mini-game time and shows it as minutes and seconds.
 * Initialize loads the initial limit, and the normal countdown starts on mission start. When a
 * countdown ends, the timer is hidden and both counters reset to zero. The internal completion
 * handler then runs, and only after it are onArenaTimerCompleted listeners told. A finished normal
 * countdown asks for a special wave; if one spawns, its limit starts a special-wave countdown,
 * otherwise the game ends as times up.
 */
using System;
using System.Collections;
using UnityEngine;
using BridaFen.Common.Singleton;

public class EventArenaTimerController : DisposableSingleton<EventArenaTimerController>, IEventArenaBaseController
{
	public GameObject timerContainer;
	public UILabel timeLeftIndicator;

	public event Action<TimerType> onArenaTimerCompleted;

	//---------------------------------------------------------------------------------------------

	public enum TimerType
	{
		NormalTimer,
		SpecialWaveTimer,
	}

	private IEnumerator currentTimer;

	[NonSerialized]
	public int timeLeft;

	[NonSerialized]
	public float elapsedTime;

	public int arenaTimeLeft
	{
		get
		{
			// Gives the remaining time rounded up: timeLeft 60 with elapsedTime 12.4 gives 47.6,
			// shown as 48.
			return (timeLeft - elapsedTime).CeilToInt();
		}
	}

	//----------------------------------------------------------------------------------------------

	private void Awake()
	{
		HideTimer();
	}

	public void Initialize()
	{
		// start timer
		SetTimeLeft(ClientDataModel.current.arenaControlVarsDM.arenaInitialTimeLimit);
		SetTimerText(timeLeft);
		DisposableSingleton<EventArenaMissionController>.instance.onMissionStarted += HandleonMissionStarted;
	}

	public void End()
	{
		EndTimer();
	}

	private void HandleonMissionStarted()
	{
		StartTimer(TimerType.NormalTimer);
	}

	public void HideTimer()
	{
		timerContainer.SetActive(false);
	}

	public void ShowTimer()
	{
		timerContainer.SetActive(true);
	}

	public void SetTimeLeft(int timeLeft)
	{
		this.timeLeft = timeLeft;
	}

	public void AddSecondsToTimer(int seconds)
	{
		timeLeft += seconds;
	}

	public void StartTimer(TimerType timerType)
	{
		// Only one countdown runs at a time; a new start stops the previous one.
		if (currentTimer != null)
		{
			StopCoroutine(currentTimer);
		}

		currentTimer = UpdateTimerCoroutine(timerType);
		StartCoroutine(currentTimer);
	}

	private void SetTimerText(int timeInMillis)
	{
		// The value is split as whole seconds. For example, 125 gives minutes 2 and seconds 5,
		// passed to the label as "02" and "05".
		int hours = timeInMillis / 3600;
		int minutes = timeInMillis / 60 - hours * 60;
		int seconds = Mathf.Max(0, timeInMillis - minutes * 60);

		if (timeLeftIndicator != null)
		{
			timeLeftIndicator.SetLocalizationParameters(minutes.ToString("D2"), seconds.ToString("D2"));
		}
	}

	private IEnumerator UpdateTimerCoroutine(TimerType timerType)
	{
		ShowTimer();

		int currentDiscretTime = 0;
		while (elapsedTime < timeLeft)
		{
			elapsedTime += MiniGameRealTime.instance.deltaTime;
			// The label changes only when the rounded-up elapsed time crosses a whole second, not
			// every frame.
			if (elapsedTime.CeilToInt() != currentDiscretTime)
			{
				currentDiscretTime = elapsedTime.CeilToInt();
				int currentTimeLeft = timeLeft - currentDiscretTime;
				SetTimerText(currentTimeLeft);
			}
			yield return null;
		}

		HideTimer();

		// Because timeLeft is zeroed here, the special-wave countdown runs for exactly
		// arenaSpecialWaveTimeLimit seconds once AddSecondsToTimer adds it.
		elapsedTime = timeLeft = 0;

		HandleonArenaTimerCompleted(timerType);

		if (onArenaTimerCompleted != null)
		{
			onArenaTimerCompleted(timerType);
		}
	}

	public void EndTimer()
	{
		if (currentTimer != null)
		{
			StopCoroutine(currentTimer);
		}
	}

	private void HandleonArenaTimerCompleted(TimerType timerType)
	{
		if (timerType == TimerType.NormalTimer)
		{
			// Subscribing before CreateSpecialWave lets the handler catch a spawn notice raised
			// during that call.
			DisposableSingleton<MiniGameManager>.instance.specialWaveManager.onSpecialWaveSpawned += HandleonSpecialWaveSpawned;
			DisposableSingleton<MiniGameManager>.instance.CreateSpecialWave();
		}
		else
		{
			// Time's up everywhere
			if (DisposableSingleton<MiniGameManager>.instance.specialWaveManager != null
			    && DisposableSingleton<MiniGameManager>.instance.specialWaveManager.wasSpecialWaveCreated)
			{
				// A special wave that was created and outlived its countdown is flagged as
				// escaped, and the game still finishes as a win.
				DisposableSingleton<MiniGameManager>.instance.specialWaveManager.didSpecialWaveEscaped = true;
				DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.WIN);
			}
			else
			{
				DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.TIMES_UP);
			}
		}
	}

	private void HandleonSpecialWaveSpawned(string specialWaveId)
	{
		Log.Debug("HandleonSpecialWaveSpawned specialWaveId {0}", specialWaveId);
		if (string.IsNullOrEmpty(specialWaveId))
		{
			// No special wave spawned, Game Over
			Log.Debug("HandleonSpecialWaveSpawned TIME'S UP! result {0}", MissionResult.TIMES_UP);
			DisposableSingleton<MiniGameManager>.instance.GameFinished(MissionResult.TIMES_UP);
		}
		else
		{
			AddSecondsToTimer(ClientDataModel.current.arenaControlVarsDM.arenaSpecialWaveTimeLimit);
			StartTimer(TimerType.SpecialWaveTimer);
		}
 	}
}
