/*
 * Runs the post-battle XP screen. Begin pairs each pre-battle champion with its post-battle copy
 * from the current arena or normal deck and configures the slots. A coroutine then fades the panel
 * in, runs every slot's bar animation and counts the completion callbacks until all are done.
 * Finish is reached at the end or called early to skip. It snaps the final state, fades out, waits
 * for any level-up popup and only then calls the base Finish.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

[RequireComponent(typeof(UIPanel))]
public class MiniGameEndingExperienceController : MiniGameEndingAnimationController {
	public GameObject characterSlotsContainer;
	public PostBattleSlotController[] characterSlots;
	public PostBattleSlotController playerRankSlot;

	public AudioClip xpBarSfx;

	// Arena

	public GameObject arenaCharacterSlotsContainer;
	public PostBattleSlotController[] arenaCharacterSlots;

	UIPanel  _panel;
	MiniGameEndingPopUpController.Model _model;
	Tweener _currentTweener;
	AudioManager.RepeatingSfx sfx;

	bool isPlayingArena;

	bool skipped;

	void Awake() {
		_panel = GetComponent<UIPanel>();
		// The panel starts invisible; AnimationCoroutine fades it to full alpha before any bar
		// moves.
		_panel.alpha = 0;
		skipped = false;
	}

	override public void Begin(MiniGameEndingPopUpController.Model m) {
		_model = m;

		// The arena layout is used only when the mission is an arena mission and the arena XP
		// feature is on; otherwise arena missions use the normal slots.
		isPlayingArena = _model.missionType == MiniGameEndingPopUpController.MissionType.ARENA && ClientDataModel.current.IsFeatureEnabled(FeatureType.ARENA_EVENT_XP);

		characterSlotsContainer.SetActive(!isPlayingArena);
		playerRankSlot.gameObject.SetActive(!isPlayingArena);

		arenaCharacterSlotsContainer.SetActive(isPlayingArena);

		var up = UserProfileManager.instance.userProfile;

		int i;

		if( isPlayingArena ) {

			for(i = 0 ; i < _model.oldHeroes.Count && i < arenaCharacterSlots.Length ; i++) {
				ChampionInstance oldChampion = _model.oldHeroes[i];
				ChampionInstance newChampion = null;
				// A champion missing from the deck leaves newChampion null, so the slot gets the
				// old instance twice and shows no XP gain.
				up.currentArenaDeck( _model.forceSide ).TryGetValue(oldChampion.id, out newChampion);
				arenaCharacterSlots[i].Configure(oldChampion, newChampion == null ? oldChampion : newChampion, _model.firstWinMultiplier);
			}

			// Slots beyond the number of champions are switched to the empty look.
			for(; i < arenaCharacterSlots.Length ; i++) {
				arenaCharacterSlots[i].Configure();
			}

		} else {

			for(i = 0 ; i < _model.oldHeroes.Count && i < characterSlots.Length ; i++) {
				ChampionInstance oldChampion = _model.oldHeroes[i];
				ChampionInstance newChampion = null;
				up.currentDeck( _model.forceSide ).TryGetValue(oldChampion.id, out newChampion);
				characterSlots[i].Configure(oldChampion, newChampion == null ? oldChampion : newChampion, _model.firstWinMultiplier);
			}
			
			for(; i < characterSlots.Length ; i++) {
				characterSlots[i].Configure();
			}
		
		}

		playerRankSlot.Configure(_model.oldRankXp, _model.oldRank, _model.firstWinMultiplier);

		StartCoroutine(AnimationCoroutine());
	}

	IEnumerator AnimationCoroutine() {

		_currentTweener = HOTween.To(_panel, 1.0f, "alpha", 1);
		while(!_currentTweener.isComplete){
			yield return null;
		}
		_currentTweener = null;

		int ready = 0;
		// Arena counts only the arena slots; the normal layout adds one for the player-rank slot.
		// Each ShowAnimation, empty slots included, calls its callback once when it ends, so ready
		// can reach goal.
		int goal = isPlayingArena ? arenaCharacterSlots.Length : characterSlots.Length + 1;

		if( isPlayingArena ) {

			foreach( var slot in arenaCharacterSlots ) {
				var slotCopy = slot;
				StartCoroutine(slotCopy.ShowAnimation(() => {
					ready++;
				}));
			}

		} else {

			foreach( var slot in characterSlots ) {
				var slotCopy = slot;
				StartCoroutine(slotCopy.ShowAnimation(() => {
					ready++;
				}));
			}

			StartCoroutine(playerRankSlot.ShowAnimation(() => {
				ready++;
			}));
		}

		sfx = AudioManager.instance.PlayRepeatingSfx(xpBarSfx, 0f, 0f);

		while(ready < goal) {
			yield return null;
		}

		Finish();
	}

	override public void Finish() {

		if (skipped)
			return;
		
		skipped = true;

		// Kills a fade-in that is still running so it cannot overwrite the alpha set below.
		if( _currentTweener != null ) _currentTweener.Kill();

		_currentTweener = null;

		foreach( PostBattleSlotController psc in characterSlots)
			psc.SkipAnimation();

		playerRankSlot.SkipAnimation ();

		// OnDisable is called directly here only to stop the repeating XP bar sound.
		OnDisable ();

		// Stops coroutines started on this component, including the slot ShowAnimation enumerators
		// started here. Bar coroutines the slots started on themselves keep running and pick up
		// the skip flag at their next segment.
		StopAllCoroutines();

		_panel.alpha = 1;

		var newRank = UserProfileManager.instance.userProfile.playerRank;
		if (_model.oldRank != newRank)
		{
			var paramsDictionary = new Dictionary<string, object>();
			paramsDictionary.Add("fb_level", newRank);
			FB.AppEvents.LogEvent("fb_mobile_level_achieved", null, paramsDictionary);
		}

		StartCoroutine(FinishCoroutine());
	}

	private IEnumerator FinishCoroutine() {
		// Holds the final state for one second, then fades out over one second before any level-up
		// popup.
		yield return new WaitForSeconds(1.0f);
		Tweener t = HOTween.To(_panel, 1, "alpha", 0);
		while(!t.isComplete){
			yield return null;
		}
		LevelUpUtils.instance.ShowPopUp();
		yield return StartCoroutine(LevelUpUtils.instance.WaitForCompletition());
		// Only now does the base deactivate the object and call finishCb, so the next ending step
		// waits for the level-up popup.
		base.Finish();
	}

	void OnDisable() {
		if(sfx != null && sfx.isPlaying) {
			sfx.Stop(0f);
		}
	}
}
