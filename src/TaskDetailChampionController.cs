/*
 * Manages the champion slots of a task detail view. For each owned champion of the task's side,
 * Configure records a mask of unmet requirements per slot; it then blocks extra slots and fills
 * the rest from the task's saved champions. Tapping a slot opens a selector of eligible champions,
 * whose result returns through UpdateChampions into that slot. If no free champion fits, a
 * requirements popup opens instead, showing the requirements no free champion meets. Each update
 * recomputes the slot views, conflicts and total luck, then calls updateCb.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using BridaFen.Common;

public class TaskDetailChampionController : MonoBehaviour {
	
	/// <summary>
	/// Per-champion cache: isSelected marks use in any slot, and reqSlots holds the
	/// unmet-requirement mask for each slot.
	/// </summary>
	private class ChampionRequirementCheck {
		public string id;
		public bool isSelected;
		public int[] reqSlots;
		public ChampionRequirementCheck(string c, int slots) {
			id = c;
			reqSlots = new int[slots];
		}
	}

	public TaskCharacterSelectionSlot[] championSlots;
	public UILabel baseLuckLabel;
	public UILabel championsLuckLabel;
	public UILabel totalLuckLabel;
	
	public Action<OfferCategory> storeCb;
	public Action updateCb;
		
	public ChampionInstance[] selectedChampions { get; private set; }
	public float totalLuck { get; private set; }
	
	private Dictionary<string, ChampionRequirementCheck> availableChampions;
	private TaskDM taskDM;
	private int currentSlot;
	private bool[] conflictSlots;
	
	public void Configure(TaskDM t)
	{	
		taskDM = t;
		baseLuckLabel.text = taskDM.baseChance.ToString("P2");
		
		availableChampions = new Dictionary<string, ChampionRequirementCheck>();
		foreach (ChampionInstance champ in UserProfileManager.instance.userProfile.champions.Values) {
			if (champ.championDM.forceSide != taskDM.forceSide) {
				continue ;
			}
			ChampionRequirementCheck c = new ChampionRequirementCheck(champ.id, taskDM.reqSlots);
			for (int i=0; i < taskDM.reqSlots; i++) {
				c.reqSlots[i] = CheckChampionRequirements (champ, taskDM.championReqs[i]);
			}
			availableChampions.Add(champ.id, c);
		}
		
		for (int i=taskDM.reqSlots; i < championSlots.Length; i++) {
			championSlots[i].PlaceBlockedView();
		}
		
		selectedChampions = new ChampionInstance[taskDM.reqSlots];
		conflictSlots = new bool[taskDM.reqSlots];
		// A value of -1 makes UpdateChampions copy the whole list into the slots instead of
		// filling one slot.
		currentSlot = -1;
		UpdateChampions(taskDM.progress.champions);
	}
	
	private int CheckChampionRequirements(ChampionInstance champ, TaskChampionRequirementDM reqDM)
	{
		// Bits 1, 2, 4 and 8 mark an unmet class, champion, level or rarity. A level 3 champion
		// against a requirement of only level 5 gets 4.
		int flags = 0;
		if (reqDM.req_ChampionClass != ChampionClass.NONE && champ.championDM.championClass != reqDM.req_ChampionClass ) {
			flags += 1;
		}
		if (!string.IsNullOrEmpty(reqDM.championId) && champ.championId != reqDM.championId) {
			flags += 2;
		}
		if (reqDM.championLevel > 0 && reqDM.championLevel > champ.level) {
			flags += 4;
		}
		if (reqDM.championRarity > 0 && reqDM.championRarity > champ.rarityLevel) {
			flags += 8;
		}
		return flags;
	}
	
	private bool IsChampionAvailable(ChampionRequirementCheck c, int i, bool checkInTask)
	{
		// A champion is free when it is not in another slot and meets every requirement of slot i.
		// checkInTask also excludes champions busy in a task.
		return 
			!c.isSelected && 
			c.reqSlots[i] == 0 &&
			(!checkInTask || !UserProfileManager.instance.userProfile.champions[c.id].isInTask);
	}
	
	private void UpdateChampions(List<ChampionInstance> champions)
	{
		// A null list leaves the slots unchanged.
		if (champions == null) {
			return ;
		}
		if (currentSlot < 0) {
			for (int i=0; i < selectedChampions.Length; i++) {
				selectedChampions[i] = (i < champions.Count) ? champions[i] : null;
			}
		} else {
			// An empty selection clears the slot being edited.
			selectedChampions[currentSlot] = (champions.Count == 0) ? null : champions[0];
		}
		
		foreach (ChampionRequirementCheck c in availableChampions.Values) {
			c.isSelected = false;
		}
		
		float champsLuck = 0f;
		
		foreach (var champ in selectedChampions) {
			if (champ != null) {
				availableChampions[champ.id].isSelected = true;
				champsLuck += champ.luck;
			}
		}
		
		for (int i=0; i < selectedChampions.Length; i++) {
			// The copy gives each slot callback its own index. Any runs at once, so it can use i
			// directly.
			int index = i;
			if (selectedChampions[i] == null) {
				// A slot is in conflict when no free champion outside a task meets all of its
				// requirements.
				conflictSlots[i] = !availableChampions.Values.Any(c => IsChampionAvailable(c, i, true));
				championSlots[i].PlaceTaskAddView(taskDM.championReqs[i], taskDM.forceSide, conflictSlots[i], (cc => OnChampionSelected(cc, index)));
			} else {
				conflictSlots[i] = false;
				championSlots[i].PlaceChampionView(selectedChampions[i], (c => OnChampionSelected(c, index)));
			}
		}
		
		// Luck values are fractions shown as percentages with two decimals. For example, 0.25 base
		// plus 0.1 from champions gives 35.00%.
		totalLuck = taskDM.baseChance + champsLuck;
		championsLuckLabel.text = champsLuck.ToString("P2");
		totalLuckLabel.text = totalLuck.ToString("P2");
		
		if (updateCb != null) {
			updateCb();
		}
	}
		
	private void OnChampionSelected(ChampionInstance selectedChamp, int index)
	{
		if (conflictSlots[index]) {
			// Non-conflict slots get 0. Conflict slots start at -1 (all bits) and are ANDed with
			// each free champion's mask, keeping only the requirements none of them meets: masks 4
			// and 6 leave 4.
			int[] flags = new int[taskDM.reqSlots];
			for (int i=0; i < taskDM.reqSlots; i++) {
				flags[i] = conflictSlots[i] ? -1 : 0;
				if (!conflictSlots[i]) {
					continue ;
				}
				foreach (ChampionRequirementCheck c in availableChampions.Values) {
					if (!c.isSelected && !UserProfileManager.instance.userProfile.champions[c.id].isInTask) {
						flags[i] &= c.reqSlots[i];
					}
				}
			}
			PopupManager.ShowPopup(PopupDataModel.TaskChampionRequirements(taskDM, flags, () => storeCb(OfferCategory.HERO)));
		} else {
			// The slot's current champion stays in the list. Champions busy in a task are not
			// filtered out here.
			List<ChampionInstance> champions = (
				from c in availableChampions.Values 
				where IsChampionAvailable(c, index, false) || (selectedChamp != null && c.id == selectedChamp.id) 
				select UserProfileManager.instance.userProfile.champions[c.id]
			).ToList();
		
		
			List<ChampionInstance> selected = new List<ChampionInstance>();
			if (selectedChamp != null) {
				selected.Add(selectedChamp);
			}
			// Records which slot the selector result will fill.
			currentSlot = index;
			
			if (!TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.TaskChampionSlot) {
				TutorialState.Advance();
			}
			
			PopupManager.ShowPopup(new ChampionSelectorPopupController.Model() {
				champions = champions,
				selectedChampions = selected,
				maxSelectedChampion = 1,
				callback = UpdateChampions,
				forceSide = taskDM.forceSide,
				selectorType = ChampionSelectorPopupController.SelectorType.TASK,
				scene = SceneRegistry.ChampionSelectorPopupScene
				});
		}
	}
	
	public void EnableButtons(bool enable)
	{
		foreach (CharacterSelectionSlot s in championSlots) {
			UIButton b = s.GetComponent<UIButton>();
			b.isEnabled = enable;
		}
	}
}
