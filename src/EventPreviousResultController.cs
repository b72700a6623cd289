/*
 * Shows the rewards collected for an event day, and a bracket promotion when there is one. Start
 * waits until the client is online, reads the model passed by the scene transition and then builds
 * one reward item per reward. Leaving the scene goes to the event center or back, depending on the
 * model and on the scene that opened this one.
 */
using BridaFen.Common.Singleton;
using System.Collections;
using UnityEngine;

public class EventPreviousResultController : SceneController {

	public class Model : SceneModel {
		public EventCollectedData eventDataCollect;
		public bool forceEventCenter;
	}

	public GameObject eventRewardItem;
	public GameObject rewardContainer;
	public GameObject emptyContainer;
	public GameObject promotionContainer;
	public UILabel promotionLabel;

	EventRewardItemController[] rewards;

	Model model;

	IEnumerator Start() {
		var onlineState = InitializationManager.instance.WaitForOnline();
		// The transition model and the manager data are read only after the wait ends.
		yield return StartCoroutine(onlineState);
		model = SceneTransitionManager.CurrentSceneDM as Model;
		// With no model passed in, a sample with 9 random rewards and a diamond bracket is used
		// instead.
		if (model == null) { //for testing
			model = new Model();
			model.eventDataCollect = new EventCollectedData();
			model.eventDataCollect.change = false;
			model.eventDataCollect.bracket = Bracket.DIAMOND;
			model.eventDataCollect.rewards = RewardUtils.CreateRandomRewards(9);
			model.forceEventCenter = false;
		}

		// The empty view shows only when there is neither a promotion nor any reward.
		emptyContainer.SetActive(!model.eventDataCollect.change && model.eventDataCollect.rewards.Length == 0);

		LoadRewards();
	}

	void LoadRewards() {
		if (model.eventDataCollect.change) {
			this.promotionContainer.SetActive(true);
			this.promotionLabel.SetLocalizationParameters(AppLocalization.instance.Get("Bracket_" + (int)model.eventDataCollect.bracket));
		}
		foreach (var item in model.eventDataCollect.rewards) {
			CreateRewardItem().SetRewardItem(item);
		}
	}

	EventRewardItemController CreateRewardItem() {
		var newObj = Instantiate(eventRewardItem) as GameObject;
		EventRewardItemController rewardItem = newObj.GetComponent<EventRewardItemController>();
		// Setting the parent keeps the world transform, so the scale is reset to one to match the
		// container's space.
		newObj.transform.parent = rewardContainer.transform;
		newObj.transform.localScale = Vector3.one;
		return rewardItem;
	}


	public void GotToNextScene() {

		// forceEventCenter takes priority over the previous scene; coming from planet selection
		// opens the event center, and anything else uses the normal back behaviour.
		if (model.forceEventCenter) {
			SceneTransitionManager.PopToScene(SceneRegistry.EventCenterScene);
		} else if (model._previous._scene == SceneRegistry.PlanetSelectionScene) {
			SceneTransitionManager.PushWithPromotions(SceneRegistry.EventCenterScene);
		} else {
			base.OnBackButton();
		}
	}


	public override void OnBackButton() {
		GotToNextScene();
	}
}
