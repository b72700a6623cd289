/*
 * Shows the hero won from a gacha pull. Start waits for online and falls back to the first owned
 * hero when no animation model was passed. It then chooses the pod texture and particle by gacha
 * type and side, fills the hero and skill labels, and loads the hero's 3D asset behind a small
 * loading popup. Next it times the skill-tier display from the current animator clip, waits for
 * that clip to end, and plays an upgrade effect for repeated heroes. It turns achievement popups
 * back on and shows them, then runs the post-tutorial checks that decide which buttons appear.
 * Continue and Back route by where the pull came from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GachaResultsController : SceneController
{
	public Texture basicPodLightSideTexture;
	public Texture premiumPodLightSideTexture;
	public Texture basicPodDarkSideTexture;
	public Texture premiumPodDarkSideTexture;

	public GameObject basicPodParticle;
	public GameObject premiumPodParticle;
	public UITexture podTexture;

	public UILabel heroNameLabel;
	public UILabel heroLevelLabel;
	public UILabel heroAttackTypeLabel;
	public UILabel descriptionLabel;
	public UILabel skillNameLabel;
	public UILabel skillDescriptionLabel;
	public UIButton continueButton;
	public GameObject gachaAgainButton;
	
	public PrefabProxy prefabProxy;
	public HeroUpgradeEffect newHeroEffect;
	
	public Animator sceneAnimator;
	
	public GachaHeroSkillTiers gachaTiers;
	
	public GameObject mainContainer;
	
	public HomeButtonController homeButton;
	
	GachaAnimationController.Model model;
	
	IEnumerator Start()
	{
		yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

		mainContainer.SetActive(false);
		
		// With no animation model, the first hero in the collection is shown, and Continue returns
		// to the gacha scene.
		model = sceneModel as GachaAnimationController.Model;
		if (model == null)
		{
			List<HeroInstance> heroList = new List<HeroInstance>(Singleton<UserProfileManager>.instance.userProfile.heroes.Values);
			if (heroList.Count > 0)
			{
				model = new GachaAnimationController.Model();
				model.heroInstanceId = heroList[0].id;
			}
			else
			{
				// This should never happen - popping to gacha scene.
				SceneTransitionManager.PopScene();
				yield break;
			}

			model.previousScene = SceneRegistry.GachaScene;
		}
		
		ForceSide currentSide = Singleton<UserProfileManager>.instance.userProfile.currentSide;
		// A gacha type other than BASIC or PREMIUM leaves the texture unchanged and turns off both
		// particles.
		switch (model.gachaType)
		{
		case GachaType.BASIC:
			if (currentSide == ForceSide.DARK_SIDE)
				podTexture.mainTexture = basicPodDarkSideTexture;
			else
				podTexture.mainTexture = basicPodLightSideTexture;
			break;
		case GachaType.PREMIUM:
			if (currentSide == ForceSide.DARK_SIDE)
				podTexture.mainTexture = premiumPodDarkSideTexture;
			else
				podTexture.mainTexture = premiumPodLightSideTexture;
			break;
		}
		basicPodParticle.SetActive(model.gachaType == GachaType.BASIC);
		premiumPodParticle.SetActive(model.gachaType == GachaType.PREMIUM);
		
		// Both buttons stay hidden until CheckPostTutorial decides which ones to show.
		continueButton.gameObject.SetActive(false);
		gachaAgainButton.SetActive(false);
		
		HeroInstance hero = Singleton<UserProfileManager>.instance.userProfile.heroes[model.heroInstanceId];
		
		heroNameLabel.text = hero.heroDM.name;
		heroLevelLabel.SetLocalizationParameters(hero.level);
		heroAttackTypeLabel.text = Singleton<AppLocalization>.instance.Get(hero.heroDM.attackType.ToString());
		descriptionLabel.text = hero.heroDM.attackDescription;
		
		skillNameLabel.text = hero.skillDM.name;
		skillDescriptionLabel.text = hero.skillDM.description;
		
		// SEVERAL TIMES WE FOUND THE 3D HERO DIDN'T LOAD!
		// WE DON'T KNOW WHY, NOTHING WE CAN DO IF NOT CACHED. SO, WE ADD A MINI
		// LOADING POPUP THAT WILL BE ABLE TO AT LEAST REPAIR BROKEN ASSETS
		int loadingPopUp = LoadingPopupManager.ShowLoadingPopup(0.0f, LoadingParams.Small);		
		
		yield return StartCoroutine(prefabProxy.ChangeAssetCoroutine(hero.heroDM.metaGameAsset, hero.heroDM.metaGameBundleId));
		
		// The clip is read before the animator is enabled, so its length is known when the tier
		// delay is set.
		AnimationInfo[] states = sceneAnimator.GetCurrentAnimationClipState(0);		// 0 = base layer
		AnimationClip clip = null;
		if (states != null && states.Length > 0)
		{
			clip = states[0].clip;
		}
		
		float clipLength = clip != null ? clip.length : 0f;
		// For example, a 3 s clip gives a 4 s delay after a skill level-up and 3.5 s otherwise.
		// With no clip, the delay is 1 s or 0.5 s.
		float delaySeconds = model.skillLevelUp ?  clipLength + 1f : clipLength + 0.5f;
		gachaTiers.Configure(hero, true, delaySeconds);

		// The loading popup is cleared once the load finishes, whether or not the asset arrived.
		LoadingPopupManager.ClearLoadingPopup(loadingPopUp);
		
		sceneAnimator.enabled = true;
		
		// Waiting one frame lets the freshly enabled animator start before the clip timer begins.
		yield return null;
		
		if (clip != null)
		{
			// The wait uses scaled Time.time, so a changed time scale stretches or shortens it.
			float clipEndTime = clip.length + Time.time;
			while (Time.time < clipEndTime)
			{
				yield return null;
			}
		}
		
		// An upgradeLevel above 1 is the same condition that marks a repeated hero in
		// CheckPostTutorial.
		if (hero.upgradeLevel > 1)
		{
			HeroUpgradeEffect.EffectType upgradeEffectType = model.skillLevelUp ?
				HeroUpgradeEffect.EffectType.UPGRADED_SKILL_LEVEL :
				HeroUpgradeEffect.EffectType.UPGRADED_EVOLVE_LEVEL;
			newHeroEffect.ShowEffect(upgradeEffectType);
		}
		
		// Achievement popups were turned off when the purchase started.
		Singleton<AchievementUtils>.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
		yield return StartCoroutine(Singleton<AchievementUtils>.instance.ShowPopUpCoroutine());

		StartCoroutine(CheckPostTutorial());
	}

	IEnumerator CheckPostTutorial()
	{
		// The first of the checks below that applies decides which buttons appear. Only the last
		// case shows Gacha Again as well.
		bool isFirstGachaCompleted = PostTutorialState.IsStepCompleted(PostTutorialState.Step.GetFirstGachaHero);
		bool isSecondGachaCompleted = PostTutorialState.IsStepCompleted(PostTutorialState.Step.GetSecondGachaHero);
		HeroInstance hero = Singleton<UserProfileManager>.instance.userProfile.heroes[model.heroInstanceId];
		bool isFirstRepeatedHero = false;
		if (!Singleton<DynamicTutorialsState>.instance.isStepCompleted("DT_DuplicateHero") && hero.upgradeLevel > 1)
		{
			isFirstRepeatedHero = true;
		}
		
		// The tutorial steps apply only to pulls that started from side selection.
		if (model.previousScene == SceneRegistry.SideSelectionScene)
		{
			if (!isFirstGachaCompleted || !isSecondGachaCompleted)
			{
				yield return new WaitForSeconds(2.5f);

				string title = null;
				string msg = null;
				System.Action cb = null;
				// Only one step is handled per pull, and the first gacha step takes priority over
				// the second.
				if (!isFirstGachaCompleted)
				{
					title = Singleton<AppLocalization>.instance.Get("PostTutorial_FirstHeroGacha_Title");
					msg = string.Format(Singleton<AppLocalization>.instance.Get("PostTutorial_FirstHeroGacha_Msg"), hero.heroDM.name);

					cb = () => PostTutorialState.CompleteStep(PostTutorialState.Step.GetFirstGachaHero);
				}
				else if (!isSecondGachaCompleted)
				{
					title = Singleton<AppLocalization>.instance.Get("PostTutorial_SecondHeroGacha_Title");
					msg = string.Format(Singleton<AppLocalization>.instance.Get("PostTutorial_SecondHeroGacha_Msg"), hero.heroDM.name);

					cb = () => PostTutorialState.CompleteStep(PostTutorialState.Step.GetSecondGachaHero);
				}
				
				PopupManager.ShowPopup(PopupDataModel.Ok(title, msg, cb, SceneRegistry.PopUpScene));

				continueButton.gameObject.SetActive(true);
				yield break;
			}
		}
		
		// The first repeated hero, while the duplicate-hero tutorial is unfinished, gets that
		// tutorial after 2.5 s and only the Continue button.
		if (isFirstRepeatedHero)
		{
			yield return new WaitForSeconds(2.5f);
			Singleton<DynamicTutorialsState>.instance.CheckStepById("DT_DuplicateHero", null);
			continueButton.gameObject.SetActive(true);
		}
		else
		{
			continueButton.gameObject.SetActive(true);
			gachaAgainButton.SetActive(true);
		}
	}
	
	public void OnContinueClick()
	{
		if (model.isFirstGacha)
		{
			Reporting.TutorialStep("GachaCompleteDialogContinue", 47, string.Empty);
		}

		// Side selection leads on to planet selection, event mode returns to the promotion scene,
		// and every other mode returns to the gacha scene.
		if (model.previousScene == SceneRegistry.SideSelectionScene)
		{
			SceneTransitionManager.PushWithPromotions(SceneRegistry.PlanetSelectionScene);
		}
		else if (model.popupMode == GachaPopUpController.ModeType.EVENT)
		{
			// Fake side to force promotion.
			Singleton<UserProfileManager>.instance.userProfile.currentSide = ForceSide.NONE;
			
			SceneTransitionManager.PopToScene(SceneRegistry.EventChampionPromotion);
		}
		else
		{
			HeroInstance heroInstance = Singleton<UserProfileManager>.instance.userProfile.heroes[model.heroInstanceId];
			GachaController.HeroOwned heroOwned = new GachaController.HeroOwned() {
				heroInstance = heroInstance,
				heroDM = heroInstance.heroDM
			};
			// Only FROM_EQUIP is kept; NORMAL and any other mode that reaches here map to NORMAL.
			GachaController.ModelType type = model.popupMode == GachaPopUpController.ModeType.FROM_EQUIP ? GachaController.ModelType.FROM_EQUIP : GachaController.ModelType.NORMAL;
			// An empty selected id passes null, so the gacha scene gets no selected hero.
			HeroInstance selectedHero = string.IsNullOrEmpty(model.selectedHeroId) ? null : Singleton<UserProfileManager>.instance.userProfile.heroes[model.selectedHeroId];
			
			SceneTransitionManager.PopToScene(
				SceneRegistry.GachaScene,
				new GachaController.Model() { heroOwned = heroOwned, type = type, selectedHero = selectedHero }
			);
		}
	}
	
	public void OnGachaAgainClick()
	{
		// Reopens the gacha popup with the same mode and selected hero, so the next pull routes
		// back the same way.
		PopupManager.ShowPopup(PopupDataModel.GachaPopUp(null, model.popupMode, model.selectedHeroId));
	}
	
	/// <summary>
	/// Back follows the same routing as Continue.
	/// </summary>
	public override void OnBackButton()
	{
		OnContinueClick();
	}
	
	public void OnHomeButton()
	{
		// The current side is cleared to NONE before going home, as on the event path.
		Singleton<UserProfileManager>.instance.userProfile.currentSide = ForceSide.NONE;

		homeButton.OnHomeButton();
	}
}
