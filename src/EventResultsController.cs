/*
 * Builds the list of per-day results for the current event. Start shows a loading popup, waits
 * until the client is online and leaves the event if none is active. It then requests the
 * historical results and polls each frame until the callback arrives. After that it makes one
 * entry per day of the current event, sorted by day index, pairs each day with its result and
 * gives the list to a scrollable table.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class EventResultsController : SceneController {

	public ScrollableList table;

	Dictionary<string, EventDayDM> eventDays;

	public class DayResultInfo {
		public EventDayDM day;
		public ChallengeHistoricalResult dayResult;
	}

	List<DayResultInfo> pastDayResults = new List<DayResultInfo>();

	IEnumerator Start() {
		var loadingPopUpIndex = LoadingPopupManager.ShowLoadingPopup();
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

		if (!SWTDEventManager.instance.IsAnyEventActive()) {
			SWTDEventManager.instance.ReturnFromEvent();
			yield break;
		}

		eventDays = SWTDEventManager.instance.managerController.GetEventDays();

		// Set by the callback even on error, so the wait below ends either way, and then with an
		// empty response.
		bool responseReceived = false;
		List<ChallengeHistoricalResult> response = new List<ChallengeHistoricalResult>();

		SessionManager.instance.EventHistoricalResults(SWTDEventManager.instance.currentEvent.id, (Error err, EventGetHistoricalResultResponse resp) => {
			if (err == null) {
				response.AddRange(resp.payload);
				response.Sort(SortPastResults);
			}
			responseReceived = true;
		});

		while (!responseReceived) {
			yield return null;
		}

		// Build property of past results
		if (eventDays != null) {
			// The manager returns days of every event, so only days of the current event are kept.
			foreach (var eventDayPair in eventDays.Values) {
				if (eventDayPair.eventId != SWTDEventManager.instance.currentEvent.id) {
					continue;
				}
				pastDayResults.Add(new DayResultInfo() { day = eventDayPair });
			}
		}
		// Ordering by dayIndex makes table position match day order, for example days 3, 1 and 2
		// show as 1, 2, 3.
		pastDayResults.Sort((a, b) => {
			return a.day.dayIndex - b.day.dayIndex;
		});
		foreach (var day in pastDayResults) {
			// Find gives null when a day has no result, and the row then shows placeholders.
			day.dayResult = response.Find((a) => {
				return a.dayId == day.day.id;
			});
		}

		// The delegate is set before ReloadData, which may build instances at once.
		table.SetConfigureInstanceDelegate(ConfigureDailyInstance);
		table.ReloadData(pastDayResults.Count);
		LoadingPopupManager.ClearLoadingPopup(loadingPopUpIndex);
	}

	void ConfigureDailyInstance(Transform t, int pos) {
		DayResultItemController controller = t.GetComponent<DayResultItemController>();
		controller.Configure(this.pastDayResults[pos]);
	}

	/// <summary>
	/// Orders results by their day's index, putting results whose day is not found first; for
	/// indexes 3 and 1 it returns 2, so the second one sorts first.
	/// </summary>
	int SortPastResults(ChallengeHistoricalResult a, ChallengeHistoricalResult b) {
		var dayAIndex = eventDays.TryGetValue(a.dayId);
		var dayBIndex = eventDays.TryGetValue(b.dayId);
		if (dayAIndex == null && dayBIndex == null)
			return 0;
		else if (dayAIndex == null)
			return -1;
		else if (dayBIndex == null)
			return 1;

		return dayAIndex.dayIndex - dayBIndex.dayIndex;
	}
}
