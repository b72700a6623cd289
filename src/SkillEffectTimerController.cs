using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections;
using BridaFen.Common;

/// <summary>
/// Shows a shrinking fill for timed effects; destroys its own game object when every timer has run
/// out.
/// </summary>
public class SkillEffectTimerController : MonoBehaviour
{
    public UISprite counterSprite;

    private bool started;

    public enum ConfigureType
    {
        UpdateLatest, // it will set the endTime to the latest call time...
        Stack // it will work as a stack structure adding this new timeOut as the latest addition...
    }

    private class TimerData
    {
        public float timeOut;
        public float startTime;
        public float endTime;
        // has this specific timer finished...
        public bool IsFinished { get { return MiniGameRealTime.instance.time < endTime; } }
    }

    private List<TimerData> timerStack = new List<TimerData>();

    public void Configure(float timeOut = 0, SkillEffectTimerController.ConfigureType configureType = ConfigureType.Stack)
    {        
        // A zero or negative timeout adds no time; a counter that never started has nothing left
        // to count down when the time is already past, so it removes itself.
        if (timeOut <= 0)
        {
            if (timeOut < 0 && !started)
            {
                Destroy(gameObject);
            }
            return;
        }

        // Without a sprite the fill cannot be shown, so the object removes itself instead of
        // running.
        if (counterSprite == null)
        {
            Log.Warning(this, "Counter sprite not set... destroying this instance ...");
            Destroy(gameObject);
            return;
        }

        if (started)
        {
            if (configureType == ConfigureType.UpdateLatest)
            {
                // updates the latest endTime to the latest call time...
                timerStack[timerStack.Count - 1].endTime = timerStack[timerStack.Count - 1].endTime + timeOut;
                timerStack[timerStack.Count - 1].timeOut = timerStack[timerStack.Count - 1].timeOut + timeOut;
                return;
            }
            else if (configureType == ConfigureType.Stack)
            {
                // endTime is left unset here; UpdateTimer derives it from startTime and timeOut
                // when this entry reaches the top.
                timerStack.Add(new TimerData()
                {
                    timeOut = timeOut,
                    startTime = MiniGameRealTime.instance.time                    
                });
                return;
            }
        }

        timerStack.Add(new TimerData()
        {
            timeOut = timeOut,
            startTime = MiniGameRealTime.instance.time
        });

        StartCoroutine(UpdateTimer());
        Log.Debug("Created timer with seconds: {0}... endTime: {1}. Current: {2}", timeOut, timerStack[timerStack.Count - 1].endTime, MiniGameRealTime.instance.time);
    }
    
    private IEnumerator UpdateTimer()
    {
        started = true;

        while (timerStack.Count > 0)
        {
            // Only the newest timer is shown; a timer stacked during the run is picked up after
            // the current one finishes, and its elapsed time counts from when it was added.
            var currentTimer = timerStack[timerStack.Count - 1];
            currentTimer.endTime = currentTimer.startTime + currentTimer.timeOut;

            while (true)
            {
                // be able to update stack timers with old values...
                currentTimer.timeOut = currentTimer.endTime - currentTimer.startTime;
                var elapsed = MiniGameRealTime.instance.time - currentTimer.startTime;
                var percent = elapsed / currentTimer.timeOut;

                if (percent >= 1)
                {
                    break;
                }

                counterSprite.fillAmount = 1 - percent;
                yield return null;
            }

            timerStack.Remove(currentTimer);
        }

        Log.Debug("SkillEffectTimer finished... Time: {0}", MiniGameRealTime.instance.time);
        Destroy(gameObject);
    }
}
