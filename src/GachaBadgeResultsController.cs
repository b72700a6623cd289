/*
 * Shows one duplicate-champion badge reward per scene instance. Start dequeues the next entry from
 * the shared gacha model, fills in the name and badge quantity, and loads the champion art and
 * badge icon. It then slides the animated panel in once the scene transition ends. GoToNextScene
 * pushes this same scene again while entries remain, so each entry gets its own pass, and
 * afterwards it returns to the store or pops. Without a model it previews the first champion in
 * the data.
 */
using UnityEngine;
using System.Collections;
using BridaFen.Common.Singleton;
using System.Collections.Generic;
using System.Linq;

public class GachaBadgeResultsController : SceneController
{
	public Animator animator;
	public float delay;

	public Transform inScenePos;
	public Transform outScenePos;

	public GameObject sfxContainer;

	public PrefabProxy championProxy;
	public RewardIconHandler badgeProxy;

	public UILabel nameLabel;
	public UILabel quantityLabel;

	GachaAnimationController.Model model;

	/// <summary>
	/// The panel starts off-screen with its animator disabled, so nothing plays until Start is
	/// ready for the entrance.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		animator.enabled = false;
		animator.transform.position = outScenePos.position;
		sfxContainer.SetActive(false);
	}

	IEnumerator Start()
	{
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		model = SceneTransitionManager.CurrentSceneDM as GachaAnimationController.Model;

		if (model == null)
		{
			ChampionDM randomChampion = ClientDataModel.current.championsDM.Values.FirstOrDefault();
			if (randomChampion == null)
			{
				SceneTransitionManager.PopScene();
				yield break;
			}
			model = new GachaAnimationController.Model();
			model.badgeResults = new Queue<KeyValuePair<string,int>>();
			model.badgeResults.Enqueue(new KeyValuePair<string,int>(randomChampion.id, 1));
		}

		if (model.badgeResults.Count == 0)
		{
			Log.Error("Couldn't retrieve next badge result");
			yield break;
		}

		KeyValuePair<string,int> result = model.badgeResults.Dequeue();
		string championId = result.Key;
		ChampionDM championDM = ClientDataModel.current.championsDM.TryGetValue(championId);
		if (championDM == null)
		{
			Log.Error("Null champion for id {0}", championId);
		}
		else
		{
			nameLabel.text = championDM.name;
			// The shown amount is the per-duplicate badge count times the duplicate count: 5
			// badges with a count of 2 shows 10.
			quantityLabel.text = (championDM.duplicateConversionBadges * result.Value).ToString();

			sfxContainer.SetForceSide(championDM.forceSide);

			yield return StartCoroutine(championProxy.ChangeAssetCoroutine(championDM.metaGameAsset, championDM.metaGameBundleId, -1, true));
			yield return StartCoroutine(badgeProxy.SetIcon(RewardType.CURRENCY, championDM.badge_currencyId));
		}

		// Once the transition ends, the animator is enabled and the panel is moved into place a
		// frame later. The scene then waits the length of the current state plus delay before
		// moving on.
		while (SceneTransitionManager.isInTransition)
		{
			yield return null;
		}
		animator.enabled = true;
		yield return null;
		animator.transform.position = inScenePos.position;
		yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);

		yield return new WaitForSeconds(delay);
		GoToNextScene();
	}

	public override void OnBackButton()
	{
		GoToNextScene();
	}

	void GoToNextScene()
	{
		if (model.badgeResults.Count > 0) {
			Log.Debug("[SWTD-6731] GachaBadgeResultsController: badgeResults.Count {0} {1}", model.badgeResults.Count, TimeUtility.ServerTs);
			SceneTransitionManager.PushToScene(SceneRegistry.GachaBadgeResultsScene, model);
		} else if (model.previousScene == SceneRegistry.StoreScene) {
			SceneTransitionManager.PopToScene(SceneRegistry.StoreScene, model.storeModel);
		} else {
			SceneTransitionManager.PopScene();
		}
	}
}
