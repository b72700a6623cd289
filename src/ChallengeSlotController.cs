/*
 * Shows one challenge as a selectable slot. Configure looks the challenge up by id, fixes its
 * display difficulty and base reward, and fills the labels. SetFrenzy then redraws the reward with
 * or without the frenzy multiplier. SetSelected swaps the two visual containers, and a click hands
 * the slot to whoever set onClickAction.
 */
using System;
using BridaFen.Common.Singleton;
using UnityEngine;

public class ChallengeSlotController : MonoBehaviour 
{
  public GameObject selectedContainer;
  public GameObject unselectedContainer;
  public GameObject frenzyactivatedContainer;

  public UILabel nameLabel;
  public UILabel descriptionLabel;
  public UILabel rewardLabel;

  public int index;

  public Action<ChallengeSlotController> onClickAction;

  /// <summary>
  /// Base reward from Configure. SetFrenzy scales a local copy, so toggling frenzy repeatedly never
  /// compounds it.
  /// </summary>
  private float pts;

  private ChallengeDM _challenge;
  public ChallengeDM challenge
  {
    get
    {
      return _challenge;
    }
  }

  public int level
  {
    get
    {
      return 0;
    }
  }

  private int _difficulty;
  public int difficulty
  {
    get
    {
      return _difficulty;
    }
  }

  /// <summary>
  /// The difficulty the slot was configured with; difficulty above is its display level.
  /// </summary>
  public ChallengeDifficulty challengeDifficulty { get; private set; }

  public void Configure(string challengeId, ChallengeDifficulty diff = ChallengeDifficulty.MEDIUM, bool frenzy = false)
  {
    _challenge = ClientDataModel.current.challengesDM.TryGetValue(challengeId);

    // An unknown id hides the slot and returns before any label or reward is set.
    if(challenge == null)
    {
      gameObject.SetActive(false);
      return;
    }

    challengeDifficulty = diff;
    // EASY gives 2, HARD gives 4, and MEDIUM or any other value gives 3.
    switch(diff)
    {
      case ChallengeDifficulty.EASY:
    _difficulty = 2;
        break;

      case ChallengeDifficulty.HARD:
        _difficulty = 4;
        break;

      default:
        _difficulty = 3;
        break;
    }
    pts = ChallengeDM.GetPoints(challenge, challenge.points, diff, false);

	nameLabel.text = MissionUtils.LocalizeDifficulty(difficulty);
	descriptionLabel.text = challenge.name;
	
	SetFrenzy(frenzy);
    
  }

  public void SetFrenzy(bool frenzy)
  {
    float pts = this.pts;
    
    if (frenzy) 
    {
      pts *= Singleton<UserProfileManager>.instance.userProfile.challengeEventUserData.frenzyMultiplier;
    }
    
    // Rounds up, so a base of 10 with a 1.25 multiplier gives 12.5, shown as 13.
    rewardLabel.text = pts.CeilToInt().ToString();
    frenzyactivatedContainer.SetActive(frenzy);
  }

  public void SetSelected(bool selected)
  {
    selectedContainer.SetActive(selected);
    unselectedContainer.SetActive(!selected);
  }

  void OnClick()
  {
    if(onClickAction != null)
    {
      onClickAction(this);
    }
  }
}
