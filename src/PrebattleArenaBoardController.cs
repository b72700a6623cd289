/*
 * Prepares the arena pre-battle board. Start waits to be online and sends the player back out
 * unless an arena event is active. It then refreshes event user data and fills tier, score, boost
 * count and the first arena's details and map preview. Profile updates keep the score and boost
 * count in step, animating boost changes, until OnDestroy unsubscribes. NextScene checks event
 * energy against the ticket cost and asks for confirmation when free tickets only partly cover it.
 * GoToNextScene builds the arena's waves and pushes the mini game with them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BridaFen.Common.Singleton;
using UnityEngine;

public class PrebattleArenaBoardController : SceneController
{
  public UILabel tierLabel;

  public GameObject detailContainer;
  public UILabel missionLabel;
  public UILabel descriptionLabel;
  public UILabel scoreLabel;
  public PrefabProxy mapProxy;
  public GameObject epBoosterButton;
  public GameObject epBoosterReadyButton;
  public UILabel epBoosterButtonLabel;
  public UILabel epBoosterReadyButtonLabel;
  public UILabel ticketButtonLabel;

  public float epBoosterChangeAnimationTime = 1.0f;

  private ArenaDM arenaDM;
  private int epBoostUsed;

  private int _currentEpBoostAmount;

  private UserProfile profile
  {
    get
    {
      return Singleton<UserProfileManager>.instance.userProfile;
    }
  }

  public override void Awake()
  {
    // Details stay hidden until Start finds an arena.
    detailContainer.SetActive(false);
    base.Awake();
  }

  // Use this for initialization
  IEnumerator Start()
  {
    // -1 marks the boost count as not yet shown, so an early profile update sets the label
    // directly instead of animating from it.
    _currentEpBoostAmount = -1;
    yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline ());

    SWTDEventDM currentEvent = Singleton<SWTDEventManager>.instance.currentEvent;

    // Leaving through ReturnFromEvent ends Start here, before the profile subscription and the
    // day-end check.
    if(!Singleton<SWTDEventManager>.instance.IsEventOfTypeActive (SWTDEventType.ARENA) 
       || currentEvent.state != SWTDEventState.ACTIVE)
    {
      Singleton<SWTDEventManager>.instance.ReturnFromEvent();
      yield break;
    }

    yield return StartCoroutine (Singleton<SWTDEventManager>.instance.RefreshCurrentEventUserDataCoroutine ());

    // Subscribed only after the refresh, and the handler is removed in OnDestroy.
    Singleton<UserProfileManager>.instance.Updated += UpdateUserValuesOnUI;

    UpdateScoreLabel();

    ArenaEventBasicData data = profile.arenaEventUserData;
    if(data != null)
    {
      tierLabel.SetLocalizationParameters(new object[]{
        Singleton<AppLocalization>.instance.Get("Bracket_" + data.currentBracket)});
    }

    _currentEpBoostAmount = profile.epBoostAmount;
    epBoosterButtonLabel.text = string.Format(Singleton<AppLocalization>.instance.Get("PreBattle_ArenaBoard_EPBooster_Amount"),
                                               _currentEpBoostAmount);
    
    if (ClientDataModel.current.arenasDM != null &&
        ClientDataModel.current.arenasDM.Count > 0)
    {
      // Uses the first arena the dictionary yields and ignores any others.
      arenaDM = ClientDataModel.current.arenasDM.Values.FirstOrDefault ();
      detailContainer.SetActive (arenaDM != null);
      mapProxy.gameObject.SetActive (arenaDM != null);

      if(arenaDM != null)
      {
        missionLabel.text = arenaDM.name;
        descriptionLabel.text = arenaDM.description;

        ticketButtonLabel.SetLocalizationParameters(new object[] {
                ClientDataModel.current.arenaControlVarsDM.arenaTicketCost.ToString()});
        StartCoroutine(mapProxy.ChangeAssetCoroutine(arenaDM.previewAssetName, arenaDM.previewBundleId, -1, true));
      }
      else
      {
        Singleton<SWTDEventManager>.instance.ReturnFromEvent();
        yield break;
      }
      
    } 
    else 
    {
      Singleton<SWTDEventManager>.instance.ReturnFromEvent();
      yield break;
    }

    StartCoroutine(Singleton<SWTDEventManager>.instance.CheckDayEndCoroutine());
  }

  private void UpdateUserValuesOnUI(UserProfile newUserProfile)
  {
    UpdateEpBoosterValue(newUserProfile.epBoostAmount);
    UpdateScoreLabel();
  }

  private void UpdateScoreLabel()
  {
    ArenaEventBasicData arenaData = Singleton<UserProfileManager>.instance.userProfile.arenaEventUserData;
    if(arenaData == null)
    {
      Log.Warning("Arena data is null, what ?");
      scoreLabel.text = "0";
    }
    else
    {
      scoreLabel.text = arenaData.maxDailyEventPoints.ToString();
    }
  }

  private void UpdateEpBoosterValue(int amount)
  {
    // On a change, the label text is reset to its localized template before parameters or
    // animation are applied.
    if (_currentEpBoostAmount != amount)
      epBoosterButtonLabel.text = Singleton<AppLocalization>.instance.Get("PreBattle_ArenaBoard_EPBooster_Amount");
    if (_currentEpBoostAmount < 0)
    {
      epBoosterButtonLabel.SetLocalizationParameters(new object[]{amount});
    }
    else if (_currentEpBoostAmount != amount)
    {
      // Clamping happens after the change check, so a negative amount animates to 0 and 0 is
      // stored. For example, going from 3 to -1 asks for an animation from 3 to 0 over
      // epBoosterChangeAnimationTime.
      amount = Mathf.Max(amount, 0);
      Singleton<UIAnimationsService>.instance.AnimateLabelFromToInt(epBoosterButtonLabel, _currentEpBoostAmount, amount, epBoosterChangeAnimationTime, null);
    }

    _currentEpBoostAmount = amount;
  }

  public void OnEPBoostTap()
  {

  }

  public void NextScene()
  {
    int ticketCost = ClientDataModel.current.arenaControlVarsDM.arenaTicketCost;
    int freeBalance = profile.freeTicketsAmount;
    int paidBalance = profile.premiumTicketsAmount;

    // Event energy, not the ticket counts, decides whether the player may start.
    if (profile.eventEnergy < ticketCost)
    {
      Singleton<IAPManager>.instance.ShowNotEnoughtEventCurrency();
      return;
    }

    // Asks for confirmation only when free tickets cover part of the cost and paid ones exist.
    // With a cost of 2, 1 free and 5 paid, it asks first; with 0 free, it goes straight on.
    if(freeBalance > 0 && freeBalance < ticketCost && paidBalance > 0)
    {
      PopupManager.ShowPopup(PopupDataModel.CancelOk(
        Singleton<AppLocalization>.instance.Get("PreBattle_UsingPaidTickets_Title"),
        Singleton<AppLocalization>.instance.Get("PreBattle_UsingPaidTickets_Message"), () =>
      {
        GoToNextScene();
      }, null, SceneRegistry.GenericPopUpScene));
      return;
    }

    GoToNextScene();
  }

  private void GoToNextScene()
  {
    // The arena's waves: each arena wave of the data, with each arena enemy group.
    List<ArenaWave> waves = ClientDataModel.current.arenaWaveConfigsDM.Keys.Select(id => new ArenaWave { waveId = id,
      enemyGroupList = ClientDataModel.current.arenaEnemyGroupsDM.Select(g => new ArenaWave.EnemyGroup { enemyGroupId = g.Key, spawnDelay = g.Value.spawnDelay }).ToArray() }).ToList();
    // Difficulty and tower level are fixed at 1. The mission uid joins the user id, the arena id
    // and a random float into one string.
    SceneTransitionManager.PushToScene(SceneRegistry.MiniGameScene, new MiniGameSceneController.Model { missionId = arenaDM.id, difficulty = 1, towerLevel = 1,
      missionUid = profile.basicUserData._id + arenaDM.id + Random.value, arenaDm = arenaDM, arenaWaves = waves, epBoostUsed = epBoostUsed });
  }

  private void OnDestroy()
  {
    // Without this, the profile manager would keep calling the handler on a destroyed board.
    Singleton<UserProfileManager>.instance.Updated -= UpdateUserValuesOnUI;
  }
}
