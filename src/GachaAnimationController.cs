/*
 * Plays the pod-opening sequence after a store purchase and then routes to the next scene. Its
 * Model turns a bank purchase response into a queue of champion ids and a queue of
 * duplicate-champion counts. The champion and badge results scenes receive this same model and
 * each dequeues one entry per scene. Start hides every animator, waits for online, skins the ship
 * and pods by pod quality, shows the animators one at a time, and then leaves through
 * GoToNextScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

public class GachaAnimationController : SceneController
{
	[System.Serializable]
	public struct TexturePack
	{
		public Texture shipTexture;
		public Texture basicPodTexture1;
		public Texture basicPodTexture2;
		public Texture premiumPodTexture1;
		public Texture premiumPodTexture2;
	}
	public TexturePack lightSideTexturePack;
	public TexturePack darkSideTexturePack;

	public Renderer shipRenderer;
	public Renderer podRenderer1;
	public Renderer podRenderer2;

	public GameObject basicPodParticle;
	public GameObject premiumPodParticle;

	public float finishDelay;

	public Animator[] animators;
	public string[] animatorIdleStates;

	[System.Serializable]
	public struct AudioClipDelay
	{
		public AudioClip clip;
		public float delaySeconds;
	}
	public AudioClipDelay[] audioClipsDelay;

	public class Model : SceneModel
	{
		public SceneRegistry previousScene;
		public StoreController.Model storeModel;
		public Quality podQuality;
		public Queue<string> championResultsIds;
		public Queue<KeyValuePair<string,int>> badgeResults;
		public bool wasChampionHired = true;

		public Model() {}

		/// <summary>
		/// Each CHAMPION reward id is queued in response order, and each duplicated id is counted:
		/// duplicates [a, b, a] give badge entries (a,2) and (b,1). A null response returns before
		/// either queue is built, leaving both null, and podQuality is set to Basic whatever the
		/// response holds.
		/// </summary>
		public Model(BankBuyOfferResponseObject resp)
		{
			if (resp == null)
			{
				Log.Error("Null response object!!!");
				return;
			}

			championResultsIds = new Queue<string>();
			podQuality = Quality.Basic;
			foreach (RewardItem r in resp.rewardItems ?? new RewardItem[0])
			{
				if (r.rewardType == RewardType.CHAMPION)
				{
					championResultsIds.Enqueue(r.rewardId);
				}
			}

			Dictionary<string,int> idMap = new Dictionary<string, int>();
			if (resp.duplicatedChampions != null)
			{
				foreach (string duplicate in resp.duplicatedChampions)
				{
					if (idMap.ContainsKey(duplicate))
					{
						idMap[duplicate]++;
					} else {
						idMap.Add(duplicate, 1);
					}
				}
			}
			badgeResults = new Queue<KeyValuePair<string,int>>();
			foreach (KeyValuePair<string,int> kp in idMap)
			{
				badgeResults.Enqueue(kp);
			}
		}
	}

	Model model;
	bool leaving;

	IEnumerator Start()
	{
		foreach (Animator anim in animators)
		{
			anim.gameObject.SetActive(false);
		}

		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		model = SceneTransitionManager.CurrentSceneDM as Model;
		if (model == null)
		{
			model = new Model();
		}

		// The side is fixed to light, so the ternary below always picks the light-side pack.
		ForceSide currentSide = ForceSide.LIGHT_SIDE;
		Quality podQuality = model.podQuality;

		TexturePack pack = currentSide == ForceSide.LIGHT_SIDE ? lightSideTexturePack : darkSideTexturePack;
		
		shipRenderer.material.mainTexture = pack.shipTexture;
		podRenderer1.material.mainTexture = podQuality == Quality.Basic ? pack.basicPodTexture1 : pack.premiumPodTexture1;
		podRenderer2.material.mainTexture = podQuality == Quality.Basic ? pack.basicPodTexture2 : pack.premiumPodTexture2;
		basicPodParticle.SetActive(podQuality == Quality.Basic);
		premiumPodParticle.SetActive(podQuality == Quality.Premium);

		// The loop runs over the shorter of the two arrays, and audioClipsDelay is read with the
		// same index, so it needs at least that many entries. Each animator is shown and given one
		// frame before its sound plays. Layer 0 is then polled every frame until it reaches its
		// idle state. Every animator but the last is hidden afterwards, so the final one stays on
		// screen.
		for (int i = 0; i < animators.Length && i < animatorIdleStates.Length; i++)
		{
			Animator anim = animators[i];
			anim.gameObject.SetActive(true);
			yield return null;
			Singleton<AudioManager>.instance.PlaySfx(audioClipsDelay[i].clip, audioClipsDelay[i].delaySeconds);

			while (!anim.GetCurrentAnimatorStateInfo(0).IsName(animatorIdleStates[i]))
			{
				yield return null;
			}
			if (i < animators.Length - 1)
			{
				anim.gameObject.SetActive(false);
			}
		}

		// finishDelay is only waited while sound effects are enabled; otherwise the scene leaves
		// right after the last idle state.
		if (Singleton<AudioManager>.instance.isSFXEnabled)
		{
			yield return new WaitForSeconds(finishDelay);
		}
		GoToNextScene();
	}

	/// <summary>
	/// Until Start has resolved a model, the back button does nothing.
	/// </summary>
	public override void OnBackButton()
	{
		if (model == null)
		{
			return;
		}
		GoToNextScene();
	}

	void GoToNextScene()
	{
		// Leaves once, whether the back button or the end of the animations comes first.
		if (leaving)
		{
			return;
		}
		leaving = true;
		SceneTransitionManager.nextTransitionDuration = 1f;
		// Routing priority: the store-results tutorial step first, then any queued champions, then
		// any queued badges, then a return to the store with its saved model, and otherwise a
		// plain pop.
		if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.Store_Results)
		{
			SceneTransitionManager.PushToScene(SceneRegistry.TutorialBeginScene, null);
		} else if (model.championResultsIds != null && model.championResultsIds.Count > 0) {
			Log.Debug("[SWTD-6731] GachaAnimationController: championResultsIds.count {0}", model.championResultsIds.Count);
			SceneTransitionManager.PushToScene(SceneRegistry.GachaChampionResultsScene, model);
		} else if (model.badgeResults != null && model.badgeResults.Count > 0) {
			Log.Debug("[SWTD-6731] GachaAnimationController: badgeResults.count {0}", model.badgeResults.Count);
			SceneTransitionManager.PushToScene(SceneRegistry.GachaBadgeResultsScene, model);
		} else if (model.previousScene == SceneRegistry.StoreScene) {
			SceneTransitionManager.PopToScene(SceneRegistry.StoreScene, model.storeModel);
		} else {
			SceneTransitionManager.PopScene();
		}
	}
}
