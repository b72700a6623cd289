/*
 * Shows the player's standing for the current arena event day and lets them page through their
 * results from earlier days. Start waits until the game is online. If no arena event is active, it
 * leaves for the event center; otherwise it fills the current-day labels and timer and starts
 * ConfigurePastResults. That coroutine fetches the historical results, drops the current day,
 * sorts the rest by day index and builds one bullet per result. UpdatePastResult then redraws the
 * arrows, bullets and labels for the static currentResult index, which the previous and next
 * handlers move within bounds.
 */
using System;
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaDailyLeaderboardController : SceneController
{
	public UILabel titleLabel;
	public UILabel tierLabel;
	public UILabel dayLabel;
	public TimerController dayTimer;
	public GameObject pastDaysContainer;
	public GameObject noPastDaysContainer;
	public UILabel pastDayLabel;
	public UILabel pastPositionLabel;
	public UILabel pastPointsLabel;
	public UILabel pastTierLabel;
	public EventLeaderboardSwitch leftArrowButton;
	public EventLeaderboardSwitch rightArrowButton;

	public GameObject bulletPrefab;
	public Transform bulletsContainer;
	public float bulletSize;
	private EventLeaderboardSwitch[] bullets;

	private List<EventHistoricalResult> pastResults;
	private Dictionary<string, EventDayDM> eventDays;

	/// <summary>
	/// Index into pastResults of the day being shown. It is static, so the selection carries over
	/// to later instances of this scene; an out-of-range value is reset to the last result.
	/// </summary>
	public static int currentResult;

	IEnumerator Start()
	{
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		UserProfile userProf = UserProfileManager.instance.userProfile;

		if (!SWTDEventManager.instance.IsEventOfTypeActive(SWTDEventType.ARENA))
		{
			Log.Error("No event available!!!");
			pastDaysContainer.SetActive(false);
			noPastDaysContainer.SetActive(true);
			SceneTransitionManager.PopToScene(SceneRegistry.EventCenterScene);
			yield break;
		}

		ArenaEventBasicData data = userProf.arenaEventUserData;

		EventDayDM currentDay = SWTDEventManager.instance.currentEventDay;
		// With no current day, both labels show day 0, and the timer and tier label are left as
		// they are.
		if (currentDay == null)
		{
			titleLabel.SetLocalizationParameters(0);
			dayLabel.SetLocalizationParameters(0);
		}
		else
		{
			titleLabel.SetLocalizationParameters(currentDay.dayIndex);
			dayLabel.SetLocalizationParameters(currentDay.dayIndex);
			dayTimer.SetEndTime(currentDay.endTs);
			// The bracket number becomes a localization key, so bracket 2 reads "Bracket_2".
			tierLabel.SetLocalizationParameters(AppLocalization.instance.Get("Bracket_" + data.currentBracket));
		}

		StartCoroutine(ConfigurePastResults());
	}

	IEnumerator ConfigurePastResults()
	{
		pastDaysContainer.SetActive(false);
		noPastDaysContainer.SetActive(false);
		// Starting from an empty list means a failed request leaves a count of zero, which shows
		// the no-past-days container.
		pastResults = new List<EventHistoricalResult>();
		// The callback sets this flag on both success and error, so the wait loop below ends
		// either way.
		bool ready = false;
		SessionManager.instance.ArenaHistoricalResults(SWTDEventManager.instance.currentEvent.id, (err, resp) =>
		{
			if (err == null)
			{
				pastResults = new List<EventHistoricalResult>(resp.payload);
				EventDayDM currentDay = SWTDEventManager.instance.currentEventDay;
				if (currentDay != null)		// will never be null, as having results implies having an event
				{
					// The day still running is removed, so only finished days can be browsed.
					pastResults.RemoveAll(r => r.dayId == currentDay.id);
				}
				// The day map has to be loaded before Sort, because SortPastResults looks up every
				// result's day in it.
				eventDays = SWTDEventManager.instance.managerController.GetEventDays();
				pastResults.Sort(SortPastResults);
			}
			ready = true;
		});

		while (!ready) yield return 0;

		int n = pastResults.Count;
		pastDaysContainer.SetActive(n > 0);
		noPastDaysContainer.SetActive(n == 0);

		if (n > 0)
		{
			// For example, with 3 results and a stored index of 5, the index becomes 2, the latest
			// day after sorting.
			if (currentResult < 0 || currentResult >= n) currentResult = n - 1;
			// Shifts the container left by half the row width so the bullets are centered: with n
			// = 3 and bulletSize 20 it moves left by 20, and bullets placed at 0, 20 and 40 end up
			// at -20, 0 and 20.
			bulletsContainer.AddLocalPosition(0.5f * (n - 1) * bulletSize * Vector3.left);
			bullets = new EventLeaderboardSwitch[n];
			float x = 0;
			for (int i = 0; i < n; i++)
			{
				GameObject go = Instantiate(bulletPrefab) as GameObject;
				go.transform.parent = bulletsContainer;
				go.transform.localScale = bulletPrefab.transform.localScale;
				go.transform.localPosition = x * Vector3.right;
				x += bulletSize;
				bullets[i] = go.GetComponent<EventLeaderboardSwitch>();
			}
			UpdatePastResult();
		}
	}

	/// <summary>
	/// Compares by day index, ascending. Results whose day id is not in eventDays sort before known
	/// days, and two unknown days compare as equal.
	/// </summary>
	private int SortPastResults(EventHistoricalResult a, EventHistoricalResult b)
	{
		EventDayDM eventDayA = eventDays.TryGetValue(a.dayId);
		EventDayDM eventDayB = eventDays.TryGetValue(b.dayId);
		if (eventDayA == null && eventDayB == null)
			return 0;
		else if (eventDayA == null)
			return -1;
		else if (eventDayB == null)
			return 1;
		else
			return eventDayA.dayIndex - eventDayB.dayIndex;
	}

	private void UpdatePastResult()
	{
		// The left arrow is hidden on the first result and the right arrow on the last.
		leftArrowButton.SetActive(currentResult > 0);
		rightArrowButton.SetActive(currentResult < pastResults.Count - 1);
		for (int i = 0; i < bullets.Length; i++)
		{
			bullets[i].SetActive(currentResult == i);
		}

		EventHistoricalResult res = pastResults[currentResult];
		// A day that cannot be found shows -1 in the label.
		EventDayDM day = eventDays == null ? null : eventDays.TryGetValue(res.dayId);
		pastDayLabel.SetLocalizationParameters(day == null ? -1 : day.dayIndex);
		pastPositionLabel.text = res.ranking.ToString();
		pastPointsLabel.text = res.points.ToString();
		pastTierLabel.text = AppLocalization.instance.Get("Bracket_" + (int)res.bracket);
	}

	public void OnPreviousResultClick()
	{
		// Clamped at 0, so repeated clicks on the first result leave it unchanged.
		currentResult = Mathf.Max(0, currentResult - 1);
		UpdatePastResult();
	}

	public void OnNextResultClick()
	{
		// Clamped at the last index, for the same reason.
		currentResult = Mathf.Min(pastResults.Count - 1, currentResult + 1);
		UpdatePastResult();
	}

	public void OnRewardsClick()
	{
		// The day id is read before the request starts, so the error log names the day that was
		// asked for even if the selection changes meanwhile.
		string dayId = pastResults[currentResult].dayId;
		SessionManager.instance.EventLastDayRewards(dayId, (err, resp) =>
		{
			if (err == null && resp.payload != null)
			{
				SceneTransitionManager.PushToScene(SceneRegistry.EventPreviousResult, new EventPreviousResultController.Model() { eventDataCollect = resp.payload });
			}
			else
			{
				Log.Error("No rewards for day id = " + dayId);
			}
		});
	}
}
