/*
 * Popup that shows roulette rewards one at a time. For each reward it sets the message and icon,
 * brings the animator into view, and waits for it to return to idle. After the last reward it
 * closes itself with OnLeftButton; an empty array closes it straight away.
 */
using System.Collections;
using BridaFen.Common.Singleton;
using UnityEngine;

public class MiniGameEndingRoulettePopupController : PopupController
{
	public class Model : PopupDataModel
	{
		public RewardItem[] rewards;
	}

	public Animator animator;
	public string idleState;
	public RewardIconProxy rewardProxy;
	public Transform inScenePos;
	public Transform outScenePos;
	
	protected override void Start()
	{
		// Initializes when online manager is ready
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
		
		// In the editor, with no model supplied, boot is pushed to go online so that Initialize
		// still runs when the scene is opened on its own.
		if (model == null && Application.isEditor) 
		{
			InitializationManager.instance.ExecuteOnState(InitializationManager.State.BootReady, InitializationManager.instance.GoOnline);
		}		
	}
	
	private void Initialize()
	{
		animator.transform.position = outScenePos.position;
		Model m = model as Model;
		// Random things for the demo
		if (m == null)
		{
			m = new Model {
				rewards = RewardUtils.CreateRandomRewards(5)
			};
		}
		
		StartCoroutine(ShowRewardsCoroutine(m.rewards));
	}
	
	private IEnumerator ShowRewardsCoroutine(RewardItem[] rewards)
	{
		Log.Info("[SWTD-6365] MiniGameEndingRoulettePopupController.ShowRewardsCoroutine +");
		foreach (RewardItem r in rewards)
		{
			message.SetLocalizationParameters(r.name, r.rewardAmount);
			// Waits for the icon asset to change before the reward animates in.
			yield return StartCoroutine(rewardProxy.ChangeAssetCoroutine(r.rewardType, r.rewardId));
			
			// Deactivating and reactivating the animator restarts it from its default state for
			// each reward.
			animator.gameObject.SetActive(false);
			animator.transform.position = inScenePos.position;
			animator.gameObject.SetActive(true);
			
			// Skips a frame so the restarted animator reports its new state before the idle check.
			yield return null;
			while (!animator.GetCurrentAnimatorStateInfo(0).IsName(idleState))
				yield return null;
			animator.transform.position = outScenePos.position;
		}
		
		OnLeftButton();
		Log.Info("[SWTD-6365] MiniGameEndingRoulettePopupController.ShowRewardsCoroutine -");
	}
}
