/*
 * Extends TimerController with a bar that fills from startTime to endTime on every Update. It sets
 * the bar's UIProgressBar if it has one, and otherwise the sprite's fillAmount.
 */
using UnityEngine;

public class TaskTimerController : TimerController
{
    public UISprite barSprite;

    /// <summary>
    /// The progress bar used inside the fill sprite;
    /// </summary>
    UIProgressBar progressBar;

    long startTime;

    void Awake()
    {
        // The start defaults to the time of creation unless SetStartTime replaces it.
        startTime = TimeUtility.ServerTs;
        
        if(barSprite != null)
            progressBar = barSprite.GetComponent<UIProgressBar>();
    }

    public void SetStartTime(long startTime)
    {
        this.startTime = startTime;
    }

    protected override void Update()
    {
        base.Update();

        if (barSprite == null)
            return;

        long curTime = TimeUtility.ServerTs;
        float progress = 1.0f;
        // Once endTime is reached, progress stays at 1. Example: start 1000, end 3000 and now 2000
        // give 0.5.
        if (curTime < endTime)
        {
            progress = (1.0f * (curTime - startTime)) / (1.0f * (endTime - startTime));
        }

        if (progressBar == null)
            barSprite.fillAmount = progress;
        else
            progressBar.value = progress;
    }
}
