/*
 * Shows one mission button. Configure sets the locked or unlocked look, the star count and either
 * the mission number or a boss portrait. It also starts coroutines for the portrait tint and, for
 * a recently unlocked mission, the unlock animation. A click passes the current mission to
 * onClickAction.
 */
using System;
using BridaFen.Common.Singleton;
using UnityEngine;
using System.Collections;

public class StageSelectionListSlotController : MonoBehaviour
{
	public UIButton button;
	public GameObject lockedContainer;
	public GameObject unlockedContainer;
	public UILabel numberLabel;
	public UILabel starsLabel;
	public PrefabProxy bossProxy;
	public Animator unlockAnimator;
	public string idleState;
	public UISprite lockSprite;

	public Action<MissionDM> onClickAction;
	private MissionDM missionDM;

	private Color darkColor = new Color(0.19607843f, 0.19607843f, 0.19607843f, 255f);
	private Color originalColor = new Color(1f, 1f, 1f);

	private void Awake()
	{
		unlockAnimator.enabled = false;
		unlockAnimator.gameObject.SetActive(false);
	}
	
	public void Configure (MissionDM mission)
	{
		// For the same mission again, running coroutines and the loaded portrait are kept;
		// otherwise the previous mission's coroutines are stopped.
		if (missionDM != null && missionDM.id == mission.id) 
		{
			return;
		}
		StopAllCoroutines ();
		missionDM = mission;

		bool unlocked = MissionUtils.IsMissionUnlocked(mission);
		unlockedContainer.SetActive (unlocked);
		lockedContainer.SetActive (!unlocked);
		lockSprite.gameObject.SetActive(!unlocked);

		int maxDifficulty = ClientDataModel.current.missionsControlVarsDM.maxDifficultyLevel;
		int stars = MissionUtils.TotalStarsAcquiredInMission (mission.id);
		// Stars earned against the most possible, maxStars per difficulty level; for example, 3
		// per level and 3 levels give 9.
		starsLabel.SetLocalizationParameters(stars, ClientDataModel.maxStars *  maxDifficulty);
		var boss = mission.boss;
		numberLabel.text = boss == null ? mission.missionIndex.ToString() : string.Empty;
		bossProxy.gameObject.SetActive (boss != null);
		if (boss != null) 
		{
			StartCoroutine (bossProxy.ChangeAssetCoroutine (boss.portraitAssetName, boss.metaGameBundleId, gameObject.layer));
			lockSprite.gameObject.SetActive(false);
			StartCoroutine(ColorPortrait(unlocked));
		}
		
		if (unlocked && UserProfileManager.instance.IsMissionRecentlyUnlocked(mission.id)) 
		{
			unlockAnimator.gameObject.SetActive(true);
			StartCoroutine(ShowRecentlyUnlockedAnimation());
		}
	}

	/// <summary>
	/// Waits each frame for the portrait prefab to load, then greys it when locked. The tinted
	/// widget is the PortraitManager's portrait, or else the prefab's own UIWidget.
	/// </summary>
	private IEnumerator ColorPortrait(bool unlocked)
	{
		while (bossProxy.Prefab == null)           
		{
			yield return null;   
		}
			
		UIWidget widget = null;
		PortraitManager portrait = bossProxy.Prefab.GetComponent<PortraitManager>();

		//DONT be FORGETTING that every portrait have a different prefab!
		if (portrait != null)
		{
			widget = portrait.portrait;
		}
		else 
		{
			widget =  bossProxy.Prefab.GetComponent<UIWidget>();
		}

		if(widget != null)
		{
			widget.color = unlocked ? originalColor : darkColor;
		}
	}

	/// <summary>
	/// Waits until input is no longer blocked and one more second, starts the animator and removes
	/// the mission from the recently-unlocked set. It hides the animator once layer 0 reaches
	/// idleState.
	/// </summary>
	private IEnumerator ShowRecentlyUnlockedAnimation()
	{
		while (LoadingPopupManager.ShouldBlockInput)
		{
			yield return null;
		}

		yield return new WaitForSeconds(1f);
		unlockAnimator.enabled = true;

		UserProfileManager.instance.RemoveNewMissionUnlocked(missionDM.id);

		yield return null; //this yield is needed to give the animator an update!
		while(!unlockAnimator.GetCurrentAnimatorStateInfo(0).IsName(idleState))
		{
			yield return null;   
		}
		
		unlockAnimator.gameObject.SetActive(false);
	}

    public void OnClickAction ()
	{
		if (onClickAction != null) 
		{
			onClickAction.Invoke (missionDM);
		}
	}
}
