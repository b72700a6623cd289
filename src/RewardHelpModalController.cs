/*
 * Fills and shows a sliding help modal for one reward: a champion reward gets stats, skill text
 * and a portrait, and any other reward gets a description and an icon. Configure picks the panel,
 * writes the labels, asks the slider manager to show the modal, and then starts a coroutine for
 * the artwork. The item icon handler and the champion portrait are created on first use and kept.
 * The last shown reward id and champion id are stored so that artwork is only reloaded when the id
 * changes. A null reward hides the modal instead.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RewardHelpModalController : MonoBehaviour
{
	#region Structs/Enum/Inner Classes

	/// <summary>
	/// Inspector references for the non-champion panel plus the cached icon handler; being a
	/// struct, its cache and id persist only because they are reached through the controller's
	/// field, as Configure does.
	/// </summary>
	[System.Serializable]
	public struct ItemConfig
	{
		public GameObject container;
		public UILabel descriptionLabel;

		public GameObject iconHandlerContainer;
		public RewardIconHandler iconHandlerPrefab;

		/// <summary>
		/// Id of the reward whose icon was last requested; Configure compares against it to skip
		/// reloading the same icon.
		/// </summary>
		public string currentRewardId { get; set; }

		private RewardIconHandler _iconHandlerInstance;
		public RewardIconHandler iconHandlerInstance
		{
			get
			{
				// The first access instantiates the prefab and parents it under the container on
				// the container's layer; later accesses return the same instance.
				if (_iconHandlerInstance == null)
				{
					_iconHandlerInstance = Instantiate(iconHandlerPrefab) as RewardIconHandler;
					iconHandlerContainer.transform.MakeChild(_iconHandlerInstance.gameObject.transform, iconHandlerContainer.layer);
				}
				return _iconHandlerInstance;
			}
		}
	}
	
	/// <summary>
	/// References for the champion panel; the two stats containers are toggled so that only one of
	/// full or current stats is visible.
	/// </summary>
	[System.Serializable]
	public struct ChampionConfig
	{
		public GameObject container;
		public GameObject fullStatsLabelContainer;
		public GameObject currentStatsLabelContainer;
		public UILabel attackLabel;
		public UILabel hpLabel;
		public UILabel luckLabel;
		public UILabel skillNameLabel;
		public UILabel skillDescriptionLabel;
		
		public GameObject portraitDetailsContainer;
		/// <summary>
		/// Set by the load callback in LoadChampionPortrait on first use, then reused through
		/// SetDetails.
		/// </summary>
		public PortraitDetailsManager portrait { get; set; }
		/// <summary>
		/// Id of the champion whose portrait image was last loaded; LoadChampionPortrait compares
		/// against it to skip a reload.
		/// </summary>
		public string currentChampionId { get; set; }

	}

	#endregion

	#region Exposed
	
	public SlidingModalsManager sliderManager;
	public AnimatedSlideWithOffset modal;
	public UILabel helpTitleLabel;
	public ItemConfig itemConfig;
	public ChampionConfig championConfig;

	#endregion
	
	#region Custom Methods

	/// <summary>
	/// showCurrentChampionStats switches between the values of the user's owned champion and the
	/// base values at the champion's starting rarity.
	/// </summary>
	public void Configure(RewardItem rewardItem, bool showCurrentChampionStats = false)
	{
		if (rewardItem == null)
		{
			sliderManager.HideModal(modal, false);
			return;
		}
		bool isChampion = (rewardItem.rewardType == RewardType.CHAMPION);
		helpTitleLabel.text = rewardItem.name;
		championConfig.container.SetActive(isChampion);
		itemConfig.container.SetActive(!isChampion);

		// Champion Help Config
		ChampionDM champ = null;
		ChampionInstance champInstance = null;
		
		if(isChampion)
		{
			championConfig.currentStatsLabelContainer.SetActive(showCurrentChampionStats);
			championConfig.fullStatsLabelContainer.SetActive(!showCurrentChampionStats);
			
			// If the id is not found or has no starting rarity, the stats and skill labels keep
			// their previous text, but the modal still shows.
			champ = ClientDataModel.current.championsDM.TryGetValue(rewardItem.rewardId);
			
			if (champ != null && champ.startingRarityDM != null) 
			{
				Dictionary<UserProfile.StatType, float> stats = new Dictionary<UserProfile.StatType, float>();
				SkillDM skillDM = null;

				if (showCurrentChampionStats)
				{
					// background highlight color is equal to the current rarity (of the user's owned champion) color
					// showCurrentChampionStats will be true only when the user's already completed the quest/get the item wanted
					champInstance = BridaFen.Common.Singleton.Singleton<UserProfileManager>.instance.userProfile.champions.Values.FirstOrDefault(s => s.championId.Equals(champ.id));

					// This branch reads the owned instance directly, so the champion must be in
					// the user's profile whenever the current stats are requested.
					stats[UserProfile.StatType.Attack] = champInstance.attack;
					stats[UserProfile.StatType.Hp] = champInstance.hp;
					championConfig.luckLabel.text = champInstance.luck.ToString("0.##");
					skillDM = ClientDataModel.current.skillsDM.TryGetValue(champInstance.championRarityDM.skillId);
				}
				else
				{
					// background highlight color is equal to the rarity of the champion in the quest/item
					// showCurrentChampionStats will be false when the user hasn't completed the quest/got the item needed by the user
					stats = UserProfile.GetFullChampionStats(
						champ, 
						champ.startingRarityDM, 
						new UserProfile.StatType[] {
							UserProfile.StatType.Attack,
							UserProfile.StatType.Hp
						}
					);
					championConfig.luckLabel.text = champ.baseLuck.ToString("0.##");
					// The skill shown comes from the champion's maximum rarity, while the owned
					// branch uses the instance's current rarity.
					skillDM = ClientDataModel.current.skillsDM.TryGetValue(champ.maxChampionRarityDM.skillId);
				}
					
				// Stats are rounded up, so an attack of 41.2 shows as 42.
				championConfig.attackLabel.text = stats[UserProfile.StatType.Attack].CeilToInt().ToString();
				championConfig.hpLabel.text = stats[UserProfile.StatType.Hp].CeilToInt().ToString();
				

				if (skillDM != null)
				{
					championConfig.skillNameLabel.text = skillDM.name;
					championConfig.skillDescriptionLabel.text = skillDM.description;
				}
			}
		}
		else // Item Help Config
		{
			itemConfig.descriptionLabel.text = rewardItem.description;
		}
		
		// The modal is shown before any artwork is loaded; the icon or portrait loads afterwards
		// in a coroutine.
		sliderManager.ShowModal(modal);
		
		// The portrait coroutine runs for every found champion because its display flags depend on
		// showCurrentChampionStats; the item icon is only requested when the reward id differs
		// from the last one.
		if (isChampion && champ != null)
		{
			ChampionCollectionController.Structs.ChampionInfo champinfo = new ChampionCollectionController.Structs.ChampionInfo() {
				championDM = champ, championInstance = champInstance
			};
			StartCoroutine(LoadChampionPortrait(champinfo, showCurrentChampionStats));
		}
		else if (!isChampion && !rewardItem.rewardId.Equals(itemConfig.currentRewardId))
		{
			StartCoroutine(itemConfig.iconHandlerInstance.SetIcon(rewardItem.rewardType, rewardItem.rewardId));
			// Recorded right after the coroutine starts, so a repeat call with the same id skips
			// it even if that load has not finished yet.
			itemConfig.currentRewardId = rewardItem.rewardId;
		}
	}

	/// <summary>
	/// Builds the display flags (levels only for the owned-champion view), creates or reconfigures
	/// the portrait, then swaps the image only for a new champion id.
	/// </summary>
	private IEnumerator LoadChampionPortrait(ChampionCollectionController.Structs.ChampionInfo championInfo, bool showCurrentChampionStats)
	{
		PortraitDetailsManager.ShowOptions portraitConfig = showCurrentChampionStats ?
			PortraitDetailsManager.ShowOptions.Stars | PortraitDetailsManager.ShowOptions.Levels |
			PortraitDetailsManager.ShowOptions.Name | PortraitDetailsManager.ShowOptions.Title
			:
			PortraitDetailsManager.ShowOptions.Stars |
			PortraitDetailsManager.ShowOptions.Name | PortraitDetailsManager.ShowOptions.Title;

		// On first use the portrait is created with the flags applied and stored by the callback;
		// later calls reconfigure the existing one with the champion info, which carries the owned
		// instance when there is one.
		if (championConfig.portrait == null)
		{
			yield return StartCoroutine(PortraitDetailsManager.LoadPortraitDetailsCoroutine(
				PortraitDetailsManager.ImageType.Portrait, 
				championInfo.championDM.id, 
				championConfig.portraitDetailsContainer, 
				portraitConfig,
				(PortraitDetailsManager result) => { championConfig.portrait = result; }
				));
		}
		else
		{
			championConfig.portrait.SetDetails(
				championInfo,
				portraitConfig,
				null);
		}

		// Runs only after the creation branch has finished, because it needs
		// championConfig.portrait to be set.
		if (!championInfo.championDM.id.Equals(championConfig.currentChampionId))
		{
			yield return StartCoroutine(championConfig.portrait.LoadChampionPortrait(
				championInfo.championDM,
				PortraitDetailsManager.ImageType.Portrait,
				true));
			
			championConfig.currentChampionId = championInfo.championDM.id;
		}
	}

	/// <summary>
	/// Uses the manager's default second argument, unlike the null-reward path in Configure, which
	/// passes false.
	/// </summary>
	public void CloseModal()
	{
		sliderManager.HideModal(modal);
	}
	#endregion
}
