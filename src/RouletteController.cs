/*
 * Post-battle roulette screen. Start hides the wheel and the continue button, waits for online,
 * takes the reward from the post-battle model, picks one of three sources to fill the reward text
 * and icon, then shows the wheel. Update reveals continue and the texts once the wheel animation
 * has played through. Continuing goes to the tutorial, the event board or the experience scene.
 */
using UnityEngine;
using System.Collections;

public class RouletteController : SceneController {
	
	public Animator roulleteAnimator;
	public UIButton continueButton;
	public RelicPrefabSwitch relicProxy;
	public GameObject softCurrencyTexture;
	public GameObject hardCurrencyTexture;
	public GameObject eventCurrencyTexture;
	public GameObject frenzyTexture;
	public UILabel rewardLabel;
	public UILabel youEarnLabel;
	
	
	private PostBattleController.Model model;
	/// <summary>
	/// Text built by the Configure methods and written to rewardLabel both in Start and in Update.
	/// </summary>
	private string rewardString;
	
	private IEnumerator Start() {
		roulleteAnimator.gameObject.SetActive(false);
		continueButton.gameObject.SetActive(false);
		
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		
		youEarnLabel.text = AppLocalization.instance.Get("UI_RoulleteYouEarn");
		
		
		// Reuse model of post battle scene
		model =  SceneTransitionManager.CurrentSceneDM as PostBattleController.Model;
		// Without a model, picks a sample reward: Random.Range(0, 300) returns 0 to 299, so each
		// of the three branches has a one-in-three chance.
		if (model == null) {
			model = new PostBattleController.Model ();
			int rand = Random.Range( 0, 300 );
			if (rand < 100) {
				model.rouletteReward = ClientDataModel.current.achievementsRewardsDM["ARHLA0004"].rewardItems[ 0 ];
			} else if (rand < 200) {
				model.rouletteReward = ClientDataModel.current.achievementsRewardsDM["ARKA0001"].rewardItems[ 0 ];
			} else {
				// Relic BF
				model.rouletteReward = new RewardItem();
				model.rouletteReward.rewardId = "RHAS00001";
				model.rouletteReward.rewardType = RewardType.RELICS;
				model.rouletteReward.rewardAmount = 1;
			}
		} 
		
		RewardItem rewardItem = model.rouletteReward;
		
			
		// Sources are tried in order: a reward item with an id, then the first item of a reward
		// set, then frenzy. If none applies, an error is logged and no reward text is set.
		if ( rewardItem != null && !string.IsNullOrEmpty(rewardItem.rewardId) ) {
			ConfigureReward( rewardItem );
		} else if ( !string.IsNullOrEmpty( model.rouletteRewardSetId ) ) {
			// Get reward set
			ConfigureRewardSet();
		} else if (UserProfileManager.instance.userProfile.IsInFrenzy)  {
			ConfigureFrenzy();
		} else {
			Log.Error ("NO ROULETTE REWARD");
		}
		
		rewardLabel.text = rewardString;
		
		roulleteAnimator.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Picks the icon and formatted text by reward type: soft currency or the current event's free
	/// currency, a relic looked up by id, or an ASC_POUCH shown as hard currency with a balance
	/// refresh started. Other types and unknown currency ids log an error.
	/// </summary>
	private void ConfigureReward( RewardItem rewardItem ) {
		switch (rewardItem.rewardType ) {
			case RewardType.CURRENCY:
				SWTDEventDM eve = SWTDEventManager.instance.currentEvent;
			
				if ( rewardItem.rewardId == KnownCurrency.softCurrency.ToString() ) {
					softCurrencyTexture.SetActive(true);
					rewardString =  string.Format( AppLocalization.instance.Get("UI_Roulette_RewardCurrency_SoftCurrency"), rewardItem.rewardAmount );
				} else if ( eve != null && rewardItem.rewardId == eve.free_CurrencyId ) {
					eventCurrencyTexture.SetActive(true);
					rewardString =  string.Format( AppLocalization.instance.Get("UI_Roulette_RewardCurrency_EventCurrency"), rewardItem.rewardAmount );
				} else {
					Log.Error("Reward type not found rewardItem.rewardId:" + rewardItem.rewardId);
				}              
				break;
				
			case RewardType.RELICS:
				RelicDM relicDM;
                if ( ClientDataModel.current.relicsDM.TryGetValue(rewardItem.rewardId, out relicDM) ) {
					rewardString =  string.Format( AppLocalization.instance.Get("UI_Roulette_RewardRelic"), rewardItem.rewardAmount, relicDM.name );
				} else {
					Log.Error("Can't get Relic rewardItem.rewardId:" + rewardItem.rewardId);
				}
			
				relicProxy.gameObject.SetActive(true);
				relicProxy.Configure(relicDM);
				break;
				
			case RewardType.ASC_POUCH:	
				AscPackDM ascPackDM;
                if ( ClientDataModel.current.ascPacksDM.TryGetValue(rewardItem.rewardId, out ascPackDM) ) {
					rewardString =  string.Format( AppLocalization.instance.Get("UI_Roulette_RewardCurrency_HardCurrency"), rewardItem.rewardAmount, AppLocalization.instance.localizedHardCurrency );
				} else {
					Log.Error("Can't get ASC_POUCH rewardItem.rewardId:" + rewardItem.rewardId);
				}
				
				hardCurrencyTexture.SetActive(true);
				StartCoroutine( IAPManager.instance.UpdateHardCurrency() );					
				break;
		
			default:
				Log.Error("Reward type not found rewardItem.rewardId:" + rewardItem.rewardId);
				break;
		}
	}
	
	/// <summary>
	/// Uses only the first item of the event roulette reward set; a missing or empty set logs an
	/// error and leaves the reward unconfigured.
	/// </summary>
	private void ConfigureRewardSet( ) {
		RewardSetDM rewardSetDM = ClientDataModel.current.eventRouletteRewardSetsDM.TryGetValue(model.rouletteRewardSetId);
			
		if (rewardSetDM == null || rewardSetDM.rewardItems.Length == 0 ) {
			Log.Error("Reward set not found for id: " + model.rouletteRewardSetId);
			return;
		}
		
		ConfigureReward( rewardSetDM.rewardItems[0] );
	}
	
	private void ConfigureFrenzy() {
		frenzyTexture.SetActive(true);
		rewardString = AppLocalization.instance.Get("UI_Roulette_RewardCurrency_Frenzy");
	}
	
	/// <summary>
	/// A normalizedTime of at least 1 on layer 0 means the current state has played through once;
	/// from then on, the button and both labels are set again every frame.
	/// </summary>
	private void Update() {
		if (roulleteAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
			continueButton.gameObject.SetActive(true);
			rewardLabel.text = rewardString;
			youEarnLabel.text = AppLocalization.instance.Get("UI_RoulleteYouEarn");
		}
	}

	/// <summary>
	/// The back button acts the same as continue.
	/// </summary>
	public override void OnBackButton () {
		OnNextButton();
	}

	/// <summary>
	/// Before the tutorial is done, the tutorial path runs. Otherwise event play pops back to the
	/// event board, and normal play passes the same model on to the experience scene.
	/// </summary>
	public void OnNextButton() {
		if (!TutorialState.IsDone) {
			StartCoroutine(OnTutorialContinueCoroutine());
		} else if (model.isPlayingEvent) {
			SceneTransitionManager.PopToScene(SceneRegistry.PreBattleEventBoardScene);
		} else {
			SceneTransitionManager.PushToScene(SceneRegistry.PostBattleExperienceScene, model);
		}
	}
	
	/// <summary>
	/// At the name creation step, goes straight to the tutorial start scene and reports the step.
	/// Otherwise it waits for the loading popup to fade in before pushing the transition scene and
	/// advancing the tutorial.
	/// </summary>
	private IEnumerator OnTutorialContinueCoroutine() {
		if (TutorialState.currentStep == TutorialState.Step.NameCreation) {
			SceneTransitionManager.PushToScene(SceneRegistry.TutorialBeginScene);
			Reporting.TutorialStep("TutorialMission2CompleteClick", 45, string.Empty);
		} else {
			
			yield return StartCoroutine(LoadingPopupManager.ShowLoadingPopUpWithFadeIn(SceneTransition.TransitionType.ScreenShot, null, LoadingParams.Full | LoadingParams.BgmMusic ));
			
			SceneTransitionManager.PushToScene(SceneRegistry.TutorialEmptyTransitionScene);
			TutorialState.Advance();
		}
	}
	
}
