/*
 * Lists the rewards earned at mission end. Begin builds one list of tutorial, normal and
 * first-clear rewards, with any first-win bonus applied, and lays it out as staggered items. It
 * then waits out the stagger and either finishes or opens a roulette popup that calls Finish when
 * done. Finish snaps every item to its final state, lays out the roulette rewards, and only then
 * enables item clicks. currentDelay is shared by the layout and the wait, so the order
 * ConfigureList then AnimationCoroutine matters.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MiniGameEndingRewardsController : MiniGameEndingAnimationController
{
	public class RewardStruct
	{
		public RewardItem reward;
		public int bonusAmount;
		public MiniGameEndingRewardsListItemController.ListItemType itemType;
	}
	
	public MiniGameEndingRewardsListItemController rewardPrefab;
	public Transform normalRewardsPos;
	public Transform rouletteRewardsPos;
	public Transform tutorialPos;
	public float rewardsDelay;
	public float rewardsDistance = 100;
	public int maxRowItems;
	
	private Animator animator;
	private MiniGameEndingPopUpController.Model model;
	private List<RewardStruct> rouletteRewards;
	
	/// <summary>
	/// Starts at the length of the intro clip and grows by rewardsDelay for each laid-out item. It
	/// serves both as each item's reveal delay and as the wait before finishing.
	/// </summary>
	private float currentDelay;
	
	private bool animationEnded;
	
	private string tutorialBadgeId;
	
	private bool IsInTutorial
	{
		get
		{
			return !TutorialState.IsDone && TutorialState.currentStep == TutorialState.Step.MissionA_TransitionOut;
		}
	}
	
	private void Awake()
	{
		animator = GetComponent<Animator>();
		// Reads the state the animator starts in, so item reveals begin after its clip.
		currentDelay = animator.GetCurrentAnimatorStateInfo(0).length;
	}
	
	public override void Begin(MiniGameEndingPopUpController.Model m)
	{
		model = m;
		
		List<RewardStruct> rewardList = new List<RewardStruct>();
		

		
		if (IsInTutorial)
		{
			// Tutorial hack: set player's badge count to the rarity badge cost
			var user = UserProfileManager.instance.userProfile;
			var cost = TutorialHardcodeManager.tutorialChampion.startingRarityDM.badgesCost;
			tutorialBadgeId = TutorialHardcodeManager.tutorialChampion.badge_currencyId;
			var reqItems = TutorialHardcodeManager.tutorialChampion.championRaritiesDM[0].perksDM[0].reqItems;
			// Writes currencies straight into the profile, setting the badge count to the rarity
			// cost and each required item to its amount. These entries are listed first.
			user.currencies[tutorialBadgeId] = cost;
			
			rewardList.Add(new RewardStruct
				{
					reward = new RewardItem
					{
						rewardId = tutorialBadgeId,
							rewardAmount = cost,
					},
				});
			
			foreach(var reqItem in reqItems)
			{
				user.currencies[reqItem.currencyId] = reqItem.amount;
				
				rewardList.Add(new RewardStruct
				{
					reward = new RewardItem
					{
						rewardId = reqItem.currencyId,
						rewardAmount = reqItem.amount,
					},
				}
				);
			}
		}

		
		Dictionary<string, RewardItem> normalRewards = RewardUtils.GroupMissionRewards(model.rewardSetId);
		
		foreach (RewardItem r in normalRewards.Values)
		{
			rewardList.Add(new RewardStruct { reward = r });
		}
		
		Dictionary<string, RewardItem> firstClearRewards = RewardUtils.GroupMissionRewards(model.firstClearRewardSetId);
		
		foreach (RewardItem r in firstClearRewards.Values)
		{
			rewardList.Add(new RewardStruct {
				reward = r,
				itemType = MiniGameEndingRewardsListItemController.ListItemType.FIRST_CLEAR,
			});
		}
		
		// First-win bonus applies only to the soft currency entry and is the extra amount after
		// rounding up. For example, 101 × 1.5 = 151.5 rounds up to 152, a bonus of 51. First-clear
		// entries keep their tag but still get the bonus.
		if (!IsInTutorial && model.firstWinMultiplier > 1.0f)
		{
			rewardList.ForEach(r => {
				if (r.reward.rewardId == KnownCurrency.softCurrency.ToString())
				{
					r.bonusAmount = Mathf.CeilToInt(r.reward.rewardAmount * model.firstWinMultiplier) - r.reward.rewardAmount;
					if (r.itemType == MiniGameEndingRewardsListItemController.ListItemType.NORMAL)
						r.itemType = MiniGameEndingRewardsListItemController.ListItemType.FIRST_WIN;
				}
			});				
		}
		
		ConfigureList(rewardList, normalRewardsPos);
		
		// Roulette rewards
		Dictionary<string, RewardItem> rouletteRewardDict = RewardUtils.GroupRewards(model.rouletteRewards);

		rouletteRewards = new List<RewardStruct>();
		foreach (RewardItem r in rouletteRewardDict.Values)
		{
			rouletteRewards.Add(new RewardStruct
				{
					reward = r,
					itemType = MiniGameEndingRewardsListItemController.ListItemType.ROULETTE,
				}
			);
		}
		
		// Start animation
		StartCoroutine(AnimationCoroutine());
	}
	
	private IEnumerator AnimationCoroutine()
	{
		// Waits for the whole stagger plus one step. For example, an intro of 1.0 s, rewardsDelay
		// 0.25 and three items give delays 1.0, 1.25 and 1.5, and the wait here is 1.75 s.
		yield return new WaitForSeconds(currentDelay);
		
		if (rouletteRewards.Count == 0)
			Finish();
		else
			PopupManager.ShowPopup(PopupDataModel.RoulettePopupModel(model.rouletteRewards, Finish));
	}
	
	private void ConfigureList(List<RewardStruct> rewards, Transform parent)
	{
		// Add items
		int numRows = Mathf.Min(rewards.Count, maxRowItems);
		
		for(int i = 0; i < numRows; i++)
		{
			// Reward item
			MiniGameEndingRewardsListItemController rewardItem = Instantiate(rewardPrefab) as MiniGameEndingRewardsListItemController;
			parent.MakeChild(rewardItem.transform, parent.gameObject.layer);
			// Centres the row on parent. For example, with three items 100 apart, the x positions
			// are -100, 0 and 100.
			rewardItem.transform.localPosition = (i - 0.5f * (numRows - 1)) * rewardsDistance * Vector3.right;
			RewardStruct r = rewards[i];
			rewardItem.Configure(r.reward, r.itemType, currentDelay, r.bonusAmount, OnRewardItemClick);
			if (IsInTutorial && r.reward.rewardId == tutorialBadgeId)
			{
				// Moves the tutorial marker onto the badge item.
				tutorialPos.position = rewardItem.transform.position;
			}
			currentDelay += rewardsDelay;
		}
		
		parent.gameObject.SetForceSide(model.forceSide);
		
	}
	
	private void OnRewardItemClick(RewardItem rewardItem)
	{
		if(IsInTutorial)
			return;
		
		if (animationEnded)
		{
			PopupManager.ShowPopup(PopupDataModel.GachaResultsInfoPopup(rewardItem));
		}
	}
	
	public override void Finish()
	{
		Log.Info("[SWTD-6365] MiniGameEndingRewardsController.Finish +");
		StopAllCoroutines();
		
		// Finishing each item cancels its pending reveal and writes the amount plus bonus.
		MiniGameEndingRewardsListItemController[] lis = GetComponentsInChildren<MiniGameEndingRewardsListItemController>();
		foreach(MiniGameEndingRewardsListItemController li in lis)
			li.Finish();
		
		if (IsInTutorial)
		{
			TutorialState.Advance();
		}
		
		// Roulette items appear at once, because the list item ignores the delay for that type.
		ConfigureList(rouletteRewards, rouletteRewardsPos);


		Log.Info("[SWTD-6365] MiniGameEndingRewardsController before Finish ");
		base.Finish();
		Log.Info("[SWTD-6365] MiniGameEndingRewardsController after Finish ");
		// Set after base.Finish, so item clicks open details only once everything has been shown.
		animationEnded = true;
		Log.Info("[SWTD-6365] MiniGameEndingRewardsController.Finish -");
	}
}
