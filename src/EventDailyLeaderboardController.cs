/*
 * Shows a challenge event's current-day status and lets the player page through results of earlier
 * days. Start waits until online, leaves for the event center when no challenge event is active,
 * and fills the title, day, timer and tier labels. It then starts ConfigurePastResults, which
 * fetches historical results, drops the current day's result, sorts the rest by day and builds one
 * bullet per result. currentResult is static, so the selected past result carries over between
 * visits. It is also the shared index that UpdatePastResult, the arrow handlers and OnRewardsClick
 * all read.
 */
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using System.Collections;
using UnityEngine;

public class EventDailyLeaderboardController : SceneController
{
    public UILabel                          titleLabel;
    public UILabel                          tierLabel;
    public UILabel                          dayLabel;
    public TimerController                  dayTimer;
    public GameObject                       pastDaysContainer;
    public GameObject                       noPastDaysContainer;
    public UILabel                          pastDayLabel;
    public UILabel                          pastPositionLabel;
    public UILabel                          pastPointsLabel;
    public UILabel                          pastTierLabel;
    public EventLeaderboardSwitch           leftArrowButton;
    public EventLeaderboardSwitch           rightArrowButton;
    public GameObject                       bulletPrefab;
    public Transform                        bulletsContainer;
    public float                            bulletSize;
    /// <summary>
    /// One switch per past result, in the same order as the sorted pastResults. UpdatePastResult
    /// turns on only the one at currentResult.
    /// </summary>
    private EventLeaderboardSwitch[]        bullets;

    private List<ChallengeHistoricalResult> pastResults;
    /// <summary>
    /// Event days keyed by day id, assigned in the results callback. They are used both to sort
    /// results and to label the selected result's day.
    /// </summary>
    private Dictionary<string, EventDayDM>  eventDays;

    public static int                       currentResult;

    private IEnumerator Start()
    {
        yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

        if (!SWTDEventManager.instance.IsEventOfTypeActive(SWTDEventType.CHALLENGE))
        {
            // Without an active challenge event, the past-results area is replaced by its empty
            // notice before the scene pops back.
            Log.Error("No event available!!!");
            pastDaysContainer.SetActive(false);
            noPastDaysContainer.SetActive(true);
            SceneTransitionManager.PopToScene(SceneRegistry.EventCenterScene);
            yield break;
        }

        EventDayDM currentDay = SWTDEventManager.instance.currentEventDay;
        if (currentDay == null)
        {
            // Without a current day, both labels get 0, and the timer and tier label are left
            // unset.
            titleLabel.SetLocalizationParameters(0);
            dayLabel.SetLocalizationParameters(0);
        }
        else
        {
            titleLabel.SetLocalizationParameters(currentDay.dayIndex);
            dayLabel.SetLocalizationParameters(currentDay.dayIndex);
            dayTimer.SetEndTime(currentDay.endTs);

            // The tier text is the localized value of "Bracket_" followed by the current bracket.
            tierLabel.SetLocalizationParameters(AppLocalization.instance.Get("Bracket_" + SWTDEventManager.instance.currentBracket));
        }
        // Started but not awaited, so Start finishes while the results are still loading.
        StartCoroutine(ConfigurePastResults());
    }

    private IEnumerator ConfigurePastResults()
    {
        // Both containers stay hidden while the request is pending, so neither the list nor the
        // empty notice shows early.
        pastDaysContainer.SetActive(false);
        noPastDaysContainer.SetActive(false);

        // Starts empty, so a failed request leaves zero results and later shows the empty notice.
        pastResults = new List<ChallengeHistoricalResult>();
        bool ready = false;
        SessionManager.instance.EventHistoricalResults(SWTDEventManager.instance.currentEvent.id, (err, resp) =>
        {
            if (err == null)
            {
                pastResults = new List<ChallengeHistoricalResult>(resp.payload);
                EventDayDM currentDay = SWTDEventManager.instance.currentEventDay;
                if (currentDay != null)
                {
                    // The current day's result is removed, so only results from other days are
                    // listed.
                    pastResults.RemoveAll(r => r.dayId == currentDay.id);
                }
                eventDays = SWTDEventManager.instance.managerController.GetEventDays();

                pastResults.Sort(SortPastResults);
            }
            // Set on both success and error, so the wait loop below ends once the callback has
            // run.
            ready = true;
        });

        while (!ready)
        {
            // Each check yields one frame.
            yield return 0;
        }

        int n = pastResults.Count;
        pastDaysContainer.SetActive(n > 0);
        noPastDaysContainer.SetActive(n == 0);

        if (n > 0)
        {
            // The static index is reset to the latest day when negative or beyond the current
            // list.
            if (currentResult < 0 || currentResult >= n)
            {
                // Example: a stored index of 4 with only 3 results becomes 2, the last and latest
                // entry after sorting.
                currentResult = n - 1;
            }

            // The container is offset left by half the row's span so the row is centred. With n =
            // 3 and bulletSize 20, the offset is 20 while the bullets sit at x 0, 20 and 40,
            // putting the middle bullet at the container's former origin.
            bulletsContainer.AddLocalPosition(0.5f * (n - 1) * bulletSize * Vector3.left);
            bullets = new EventLeaderboardSwitch[n];
            float currentX = 0;

            for (int i = 0; i < n; i++, currentX += bulletSize)
            {
                GameObject bullet = Instantiate(bulletPrefab) as GameObject;
                bullet.transform.parent = bulletsContainer;
                // Assigning transform.parent keeps the world scale, so the prefab's local scale is
                // restored explicitly.
                bullet.transform.localScale = bulletPrefab.transform.localScale;
                bullet.transform.localPosition = currentX * Vector3.right;
                bullets[i] = bullet.GetComponent<EventLeaderboardSwitch>();
            }

            UpdatePastResult();
        }
    }

    private int SortPastResults(ChallengeHistoricalResult a, ChallengeHistoricalResult b)
    {
        // A day id without an entry in eventDays gives a null day here.
        EventDayDM dayA = eventDays.TryGetValue(a.dayId);
        EventDayDM dayB = eventDays.TryGetValue(b.dayId);

        if (dayA == null && dayB == null)
        {
            return 0;
        }
        else if (dayA == null)
        {
            // Results whose day is unknown sort before every known day, and two unknown days
            // compare equal.
            return -1;
        }
        else if (dayB == null)
        {
            return 1;
        }
        else
        {
            // Ascending by dayIndex: day 3 against day 1 returns 2, so day 1 comes first and the
            // latest day ends up last.
            return dayA.dayIndex - dayB.dayIndex;
        }
    }

    private void UpdatePastResult()
    {
        // An arrow is on only when there is a result on its side of currentResult.
        leftArrowButton.SetActive(currentResult > 0);
        rightArrowButton.SetActive(currentResult < pastResults.Count - 1);

        for (int i = 0; i < bullets.Length; i++)
        {
            bullets[i].SetActive(currentResult == i);
        }

        ChallengeHistoricalResult result = pastResults[currentResult];
        EventDayDM dayValue = (eventDays == null) ? null : eventDays.TryGetValue(result.dayId);
        // -1 is shown when the result's day id has no known day.
        pastDayLabel.SetLocalizationParameters(dayValue == null ? -1 : dayValue.dayIndex);

        pastPositionLabel.text = result.ranking.ToString();
        pastPointsLabel.text = result.points.ToString();
        pastTierLabel.text = AppLocalization.instance.Get("Bracket_" + (int)result.bracket);
    }

    public void OnPreviousResultClick()
    {
        // Clamped so that repeated clicks stay at the first result.
        currentResult = Mathf.Max(0, currentResult - 1);
        UpdatePastResult();
    }

    public void OnNextResultClick()
    {
        // Clamped so that repeated clicks stay at the last result.
        currentResult = Mathf.Min(pastResults.Count - 1, currentResult + 1);
        UpdatePastResult();
    }

    public void OnRewardsClick()
    {
        // Indexes pastResults at currentResult, so at least one result must be loaded. A
        // successful reply with a payload opens the previous-result scene; anything else is only
        // logged.
        string dayId = pastResults[currentResult].dayId;
        SessionManager.instance.EventLastDayRewards(dayId, (err, resp) =>
        {
            if (err == null && resp.payload != null)
            {
                SceneTransitionManager.PushToScene(SceneRegistry.EventPreviousResult, new EventPreviousResultController.Model
                {
                    eventDataCollect = resp.payload,
                });
            }
            else
            {
                Log.Error("No rewards for day id = " + dayId);
            }
        });
    }
}
