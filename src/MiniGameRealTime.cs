/*
 * Runs a game clock that scales Unity's frame delta by a settable factor. Setting that factor also
 * sets Time.fixedDeltaTime and calls every registered receiver with the new value. Pausing saves
 * the factor and sets it to 0, and resuming restores it. The time property sums only scaled
 * deltas, so it stops while paused.
 */
using UnityEngine;
using BridaFen.Common.Singleton;
using System.Collections;

public class MiniGameRealTime : Singleton<MiniGameRealTime> 
{
	
	private const float _miniGameFixedTimeScale	= 1.0f;
	private const float _miniGameTimeScale 		= 1.0f;
	
    private const float _uiTimeScale			= 1.0f;
	private const float _uiFixedTimeScale		= 0.1f;

	private float _accumulatedRealTime			= 0.0f;
	private float _currentMiniGameTimeScale		= _miniGameTimeScale;

	private GenericCallbackListManager<float> timeScaleChangeReceivers = new GenericCallbackListManager<float>();

	public void AddTimeScaleChangeReceiver(int index, System.Action<float> value)
	{
		timeScaleChangeReceivers.AddReceiver(index, value);		
	}
	
	public void RemoveTimeScaleChangeReceiver(int index)
	{
		timeScaleChangeReceivers.RemoveReceiver(index);	
	}

	public float time
	{
		get { return _accumulatedRealTime; }
	}

    public float deltaTime
    {
        get { return UnityEngine.Time.deltaTime * _factor; }        
    }

    /// <summary>
    /// Waits frame by frame until scaled time has used up the seconds. While paused, deltaTime is
    /// 0, so the wait does not finish.
    /// </summary>
    public IEnumerator Wait(float seconds)
    {
        while (seconds > 0.0f)
        {
            seconds -= deltaTime;
			
			yield return null;
			
        }

        yield return 1;
    }

	private float _factor = 1;

	public float timeScale
	{
		get { return _factor; }
		set 
		{
			_factor = value;
			UpdateFixedTimeUpdate(_factor);
			timeScaleChangeReceivers.ExecuteReceiverCallbacks(_factor);
		}
	}

	private void UpdateFixedTimeUpdate(float newTimeScale)
	{
		// Factor 1 gives 1/1.2 ≈ 0.833 s per physics step, factor 2 about 0.417 s, and factor 0
		// falls back to 0.1 s.
		if(newTimeScale == 0)
			Time.fixedDeltaTime = _uiFixedTimeScale;
		else 
			Time.fixedDeltaTime = (1f/(1.2f * newTimeScale));
	}
	
	public void SetMiniGameTimeSettings()
	{
		// The timeScale setter already sets fixedDeltaTime, so the assignment after it must come
		// second to take effect.
		timeScale = _miniGameTimeScale;
		Time.fixedDeltaTime = _miniGameFixedTimeScale;
	}
	
	public void ResetTimeSettings()
	{
		timeScale = _uiTimeScale;
		Time.fixedDeltaTime = _uiFixedTimeScale;
	}
    
    public void PauseTime()
    {
		// Without this guard, a second pause would overwrite the saved factor with 0.
		if(isInPause)
			return;
		
        _currentMiniGameTimeScale = timeScale;
        timeScale = 0.0f;
    }
    
    public void ResumeTime()
    {
		if(!isInPause)
			return;
		
        timeScale = _currentMiniGameTimeScale;
    }
	
	public bool isInPause { get { return timeScale == 0.0f; } }

	private void Update()
    {
        _accumulatedRealTime += deltaTime;
    }
}
