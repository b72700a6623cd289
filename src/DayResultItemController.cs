/*
 * Fills one row of the per-day results list from a DayResultInfo. When the day has a result it
 * shows the ranking, the points and the localized bracket name, and it enables a rewards button.
 * Otherwise it shows placeholders. Clicking the button asks the session for that day's rewards and
 * pushes the previous-result scene with them.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class DayResultItemController : MonoBehaviour {

	public UILabel positionLabel;
	public UILabel dayLabel;
	public UILabel pointsLabel;
	public UILabel tierLabel;

	public GameObject rewardsButton;

	/// <summary>
	/// Kept from Configure so the click handler knows which day to ask about.
	/// </summary>
	ChallengeHistoricalResult result;

	public void Configure(EventResultsController.DayResultInfo _dayInfo) {
		this.dayLabel.SetLocalizationParameters(_dayInfo.day.dayIndex);
		result = _dayInfo.dayResult;
		if (result != null) {
			this.positionLabel.text = result.ranking.ToString();
			this.pointsLabel.text = result.points.ToString();
			this.tierLabel.text = AppLocalization.instance.Get("Bracket_" + (int)result.bracket);
			rewardsButton.SetActive(true);
		} else {
			this.positionLabel.text = "_";
			this.pointsLabel.text = "_";
			this.tierLabel.text = "_";
			rewardsButton.SetActive(false);
		}
	}

	/// <summary>
	/// Reached only through the button, which Configure enables only when result is not null.
	/// </summary>
	public void OnSeeRewardsClick() {
		var dayId = result.dayId;
		SessionManager.instance.EventLastDayRewards(dayId, (Error err, EventGetLastDayRewardsResponse resp) => {
			// A failed request or an empty payload only logs; the scene stays where it is.
			if (err == null && resp.payload != null) {
				SceneTransitionManager.PushToScene(SceneRegistry.EventPreviousResult, new EventPreviousResultController.Model() { eventDataCollect = resp.payload });
			} else {
				Log.Error("No rewards for day id = " + dayId);
			}
		});
	}
}
