/*
 * Single reward entry in the end-of-mission list. Configure sets up the icon, amount and type
 * badges, then either shows the item at once (roulette) or waits for a delay. After the delay it
 * scales in, starts the animator and, when there is a bonus, plays the bonus animation. Finish
 * cancels the wait and shows the total amount.
 */
using UnityEngine;
using System;
using System.Collections;

[RequireComponent(typeof(Animator))]
public class MiniGameEndingRewardsListItemController : MonoBehaviour
{
	public enum ListItemType
	{
		NORMAL,
		ROULETTE,
		FIRST_WIN,
		FIRST_CLEAR,
	}
	
	public RewardIconHandler rewardIcon;
	public UILabel amountLabel;
	public Transform iconParent;
	public GameObject roulette;
	public GameObject firstWin;
	public GameObject firstClear;
	public GameObject particles;
	public string bonusTrigger;
	
	private Animator animator;
	private RewardItem rewardItem;
	private int bonusAmount;
	private bool isShowingBonus;
	private Coroutine delayRoutine;
	
	private Action<RewardItem> onClick;
	
	private void Awake()
	{
		animator = GetComponent<Animator>();
		// Don't start animator yet
		animator.enabled = false;
		// Scale to zero until delay is done
		transform.localScale = Vector3.zero;
		
		isShowingBonus = false;
	}
	
	public void Configure(RewardItem _reward, ListItemType itemType, float delay, int bonus, Action<RewardItem> _onClick)
	{
		rewardItem = _reward;
		bonusAmount = bonus;
		
		// Reward icon
		RewardIconHandler icon = Instantiate(rewardIcon) as RewardIconHandler;
		iconParent.MakeChild(icon.transform, iconParent.gameObject.layer);
		// The icon loads in a coroutine owned by this item, so it stops if this object is
		// disabled.
		StartCoroutine(icon.SetIcon(_reward.rewardType, _reward.rewardId));
		
		// Reward text
		amountLabel.text = _reward.rewardAmount.ToString();
		
		// Roulette option
		roulette.SetActive(itemType == ListItemType.ROULETTE);
		
		// First win
		firstWin.SetActive(itemType == ListItemType.FIRST_WIN);
		
		// First clear
		firstClear.SetActive(itemType == ListItemType.FIRST_CLEAR);
		
		// Particles
		particles.SetActive(itemType == ListItemType.ROULETTE);
		
		// Click event
		onClick = _onClick;
		
		// Roulette rewards show immediately
		if (itemType == ListItemType.ROULETTE)
		{
			transform.localScale = Vector3.one;
		}
		else
		{
			delayRoutine = StartCoroutine(WaitForDelay(delay));
		}
	}
	
	private IEnumerator WaitForDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		transform.localScale = Vector3.one;
		animator.enabled = true;
		
		// Without a bonus there is no bonus animation, and isShowingBonus stays false.
		if (bonusAmount == 0)
			yield break;
		
		animator.SetTrigger(bonusTrigger);
		// Waits for the length of the animator's current state before marking the bonus as shown.
		yield return new WaitForSeconds(animator.GetCurrentAnimatorStateInfo(0).length);
		
		isShowingBonus = true;
	}
	
	public void Finish()
	{
		if (delayRoutine != null)
			StopCoroutine(delayRoutine);
		
		// Adds the bonus to the label unless the bonus animation already finished. For example,
		// 150 with a bonus of 75 shows 225, and a bonus of 0 leaves the amount unchanged.
		if (!isShowingBonus)
			ShowBonus();
		
		transform.localScale = Vector3.one;
	}
	
	public void ShowBonus()
	{
		amountLabel.text = (rewardItem.rewardAmount + bonusAmount).ToString();
	}
	
	public void OnRewardClicked()
	{
		if (onClick != null)
			onClick(rewardItem);
	}
}
