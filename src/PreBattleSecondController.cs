/*
 * Second pre-battle screen, for choosing heroes. Start resolves the scene model and sends the
 * player back when an event challenge's event is no longer active. It then either locks every slot
 * for a no-heroes challenge or lays the deck out across the slots. Slot taps go to ChangeHero,
 * which opens the hero screen, and Next forwards the whole model to the third pre-battle scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PreBattleSecondController : SceneController {

	/// <summary>
	/// Extends the first screen's model with the chosen difficulty and optional challenge settings,
	/// all of which OnNextButton copies unchanged.
	/// </summary>
	public class Model : PreBattleFirstController.Model {
		public int difficulty;
		public ChallengeDM challengeDm;
		public int challengeLevel;
		public bool challengeBoost;
	}
	
	public CharacterSelectionSlot[] characters;
	public UIButton nextButton;
	
	private Model model;

	private IEnumerator Start() {
		yield return StartCoroutine(InitializationManager.instance.WaitForOnline());
		model = SceneTransitionManager.CurrentSceneDM as Model;
		if (model == null) {
			model = new Model {
				world = ClientDataModel.current.worldsDM["C01W01"],
				mission = ClientDataModel.current.missionsDM["C01W01M01"],
				difficulty = 1,
				challengeLevel = 1
			};
		}
		
		bool heroesBlocked = false;
		if (model.challengeDm != null) {
			// A challenge requires a current event in the ACTIVE state; otherwise the player is
			// returned from the event and setup stops.
			if (SWTDEventManager.instance.currentEvent == null || SWTDEventManager.instance.currentEvent.state != SWTDEventState.ACTIVE) {
				SWTDEventManager.instance.ReturnFromEvent();
				yield break;
			}
			
			StartCoroutine(SWTDEventManager.instance.CheckDayEndCoroutine());
			
			NoHeroesChallengeTypeDM noHeroesChallengeDM = model.challengeDm.GetChallengeTypeDM<NoHeroesChallengeTypeDM>();
			if (noHeroesChallengeDM != null) {
				heroesBlocked = true;
			}
		}
		
		if (heroesBlocked) {
			UpdateNoHeroesChallengeUI();
		} else {
			UpdateCharactersUI();
			
			// When a hero slot has newly unlocked, the unlocked slots are updated and a popup
			// announces it.
			if (MissionUtils.HasUnlockedHeroSlot()) {
				MissionUtils.UpdateUnlockedHeroSlots();
				PopupManager.ShowPopup(PopupDataModel.Ok(
					AppLocalization.instance.Get("PreBattle_UnlockedSlot_Title"),
					AppLocalization.instance.Get("PreBattle_UnlockedSlot_Msg"),
					SceneRegistry.PopUpScene));
			}
		}
	}
	
	public void UpdateNoHeroesChallengeUI() {
		// Next stays enabled even though no heroes are placed.
		nextButton.isEnabled = true;
		
		foreach(CharacterSelectionSlot currentCharacter in characters) {
			currentCharacter.PlaceEventLockedView();
		}
	}
	
	public void UpdateCharactersUI() {
		UserProfile userProfile = UserProfileManager.instance.userProfile;
		
		var heroes = new List<HeroInstance>(userProfile.currentDeck.Values);
		nextButton.isEnabled = heroes.Count > 0;
		
		// Fills the slots in three passes that share i: deck heroes up to the number of hero
		// slots, then add views for the remaining open slots, then locked views for the rest. With
		// 1 hero, 2 hero slots and 3 slot objects, slot 0 shows the hero, slot 1 shows the add
		// view and slot 2 is locked.
		int i = 0;
		for (; i < heroes.Count && i < userProfile.heroSlots && i < characters.Length; ++i)
		{
			characters[i].SetHero(heroes[i], model == null || model.world == null ? string.Empty : model.world.id, ChangeHero);
		}
		for (; i < userProfile.heroSlots && i < characters.Length; ++i)
		{
			characters[i].PlaceAddView(ChangeHero);
		}
		
		for (; i < characters.Length; ++i)
		{
			// Passing UpdateCharactersUI lets a locked slot request a full rebuild.
			characters[i].PlaceLockedView(ChangeHero, UpdateCharactersUI);
		}
	}
	
	/// <summary>
	/// A tap on an empty slot (null hero) when the deck already holds as many heroes as the player
	/// owns on the current side shows a Cancel/Ok popup leading to the gacha shop. Any other tap
	/// opens the equip view for that hero.
	/// </summary>
	private void ChangeHero(HeroInstance heroInstance) {
		UserProfile userProfile = UserProfileManager.instance.userProfile;
				
		int currentSideHeroesCount =0;
		foreach (HeroInstance hero in userProfile.heroes.Values){
			if (hero.heroDM.forceSide == userProfile.currentSide) {
				currentSideHeroesCount++;
			}
		}		
		if (heroInstance == null && userProfile.currentDeck.Count == currentSideHeroesCount) {
			Action callback = () => {
				SceneTransitionManager.PushToScene(SceneRegistry.GachaScene, new GachaController.Model {
					type = GachaController.ModelType.GACHA_SHOP
				});
			};
			
			PopupManager.ShowPopup(PopupDataModel.CancelOk(
				AppLocalization.instance.Get("PrebattleCharacter_CantAdd_Title"),
				AppLocalization.instance.Get("PrebattleCharacter_CantAdd_Msg"),
				callback));
		} else {
			SceneTransitionManager.PushToScene(SceneRegistry.GachaScene, new GachaController.Model {
				type = GachaController.ModelType.EQUIP,
				selectedHero = heroInstance
			});
		}
	}
	
	public void OnNextButton() {
		SceneTransitionManager.PushToScene(SceneRegistry.PreBattleThirdScene, new Model {
			world = model.world,
			mission = model.mission,
			difficulty = model.difficulty,
			
			challengeDm = model.challengeDm,
			challengeLevel = model.challengeLevel,
			challengeBoost = model.challengeBoost
		});
	}
}
