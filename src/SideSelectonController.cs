using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Side-selection screen: plays the intro until it has been skipped, then shows the login reminder
/// and promotions once.
/// </summary>
public class SideSelectonController : SceneController
{
  public UILabel darkSideCompletitionLabel;
  public UILabel lightSideCompletitionLabel;
  
  public SkipAnimation skipAnimationController;
  /// <summary>
  /// Static, so promotions are shown at most once per app run, not once per visit.
  /// </summary>
  static private bool showMobagePromotion = true;
  
  public PrefabProxy firstWinProxy;
  public static string FIRST_WIN_PREFAB = "FirstWinSideSelection";

  IEnumerator Start()
  {
    yield return StartCoroutine(InitializationManager.instance.WaitForOnline());

    LoadFirstWin();
    SetCompletitionPercentages();

    // The intro plays until its skip has been saved; later visits jump straight to default music
    // and the main camera.
    if (!KeyValueStorage.Instance(KeyValueStorage.Storage.TUTORIAL).Contains(SkipAnimation.skippedMainIntro))
    {
      skipAnimationController.PlayAnim();
    }
    else 
    {
      startsPlayingDefaultMusic = true;
      PlayDefaultMusic();
      skipAnimationController.DisableGameObjects();
      
      UserProfile userData = UserProfileManager.instance.userProfile;
      // The login reminder is only for returning guest users, and only once per UserProfileManager
      // instance.
      if (!userData.basicUserData.isNewUser && !userData.IsLoggedWithFacebook && !UserProfileManager.instance.secondLoginShown)
      {
        bool showingSecondLoginPopUp = true;
        PopupManager.ShowPopup(PopupDataModel.CancelOk(string.Empty, string.Empty
                   ,() =>
                   {
                     showingSecondLoginPopUp = false;
                    Log.Debug("Login facebook ok ...");
                   }, 
                   ()=> 
                   {
                     showingSecondLoginPopUp = false;
                    Log.Debug("Still as guest user ...");
                   }, SceneRegistry.SecondLoginPopUpScene));
        // Waits for either popup button so the promotions never open over the reminder.
        while (showingSecondLoginPopUp)
        {
          yield return null;
        }
        
        UserProfileManager.instance.secondLoginShown = true;
      }
      if (!userData.basicUserData.isNewUser && showMobagePromotion)
      {
        bool promotionsDone = false;
        Mobage.SocialService.showPromotions(new List<string> { "PROMOTION_TYPE" }, new List<string> { "any" }, (status,Error) => 
        { 
          promotionsDone = true;
        });
        showMobagePromotion = false;
        // Holds this coroutine until the promotions callback fires, whether or not it reports an
        // error.
        while (!promotionsDone)
        {
          yield return null;
        }
      }
    }
  }
  
  private void LoadFirstWin()
  {
    if (firstWinProxy == null) return;
    
    AssetScreenDM assetDM = ClientDataModel.current.generalAssetsDM.TryGetValue(FIRST_WIN_PREFAB);
    if (assetDM == null)
    {
      Log.Warning("Unable to load full bg: general asset id: {0}", FIRST_WIN_PREFAB);
      return;
    }
    if (string.IsNullOrEmpty(assetDM.assetName)) return;
    
    StartCoroutine(firstWinProxy.ChangeAssetCoroutine(assetDM.assetName, assetDM.bundleId, -1, true));
  }
  
  public void OnContinueDark()
  {
    if (UserProfileManager.instance.userProfile.currentSide == ForceSide.NONE)
      Reporting.TutorialStep("SelectSide_dark", 46);

    ChangeForceSide(ForceSide.DARK_SIDE);
  }
  
  public void OnContinueLight()
  {
    if (UserProfileManager.instance.userProfile.currentSide == ForceSide.NONE)
      Reporting.TutorialStep("SelectSide_light", 46);
    
    ChangeForceSide(ForceSide.LIGHT_SIDE);
  }

  protected void ChangeForceSide( ForceSide forceSide) 
  {
    Action callback = () => 
    {
       SceneTransitionManager.PushWithPromotions(SceneRegistry.PlanetSelectionScene, null, true);

    };

    // Choosing the side already held skips the server request and goes straight on.
    if (UserProfileManager.instance.userProfile.realCurrentSide == forceSide)
    {
        callback();
    }
    else
    {
      // The old hero set is kept so the response can be checked for a hero granted by the side
      // change.
      Dictionary<string, HeroInstance> oldHeroes = UserProfileManager.instance.userProfile.heroes;

      // Deck and challenge data are cleared because they belong to the side being left.
      UserProfileManager.instance.userProfile.cachedDeck = null;
      string fbToken = UserProfileManager.instance.userProfile.IsLoggedWithFacebook ? UserProfileManager.instance.userProfile.socialData.facebookAccessToken : null; 
      // Achievement popups stay off until the response; they are re-enabled only when no new hero
      // is shown.
      AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NONE;
      UserProfileManager.instance.userProfile.challengeEventUserData = null;
      SessionManager.instance.ChangeForceSideRequest
       (forceSide, 
        fbToken,
        (resp) => 
        {
          UserProfileManager.instance.userProfile.playingFriends = resp.payload;
          bool heroSkillLevelUp;
          string newHero = GachaUtils.FindNewHero(oldHeroes, null, out heroSkillLevelUp);
          if (String.IsNullOrEmpty(newHero))
          {
            AchievementUtils.instance.currentPopup = AchievementUtils.AchievementUtilsPopUp.NORMAL;
            callback();
          }
          else
          {
            // A single owned hero after the change marks this as the first gacha.
            bool isFirstGacha = UserProfileManager.instance.userProfile.heroes.Count == 1;

            GachaAnimationController.Model model = new GachaAnimationController.Model();
            model.heroInstanceId = newHero;
            model.previousScene = SceneRegistry.SideSelectionScene;
            model.isFirstGacha = isFirstGacha;
            model.skillLevelUp = heroSkillLevelUp;

            SceneTransitionManager.PushToScene(SceneRegistry.GachaAnimationScene, model);
          }
        });
    }
  }

  private void SetCompletitionPercentages()
  {
    darkSideCompletitionLabel.text = AppLocalization.instance.Get("SideSelection_Progress");
    darkSideCompletitionLabel.SetLocalizationParameters(new object[] { MissionUtils.GetSideCompletionPercentage(ForceSide.DARK_SIDE) });
    
    lightSideCompletitionLabel.text = AppLocalization.instance.Get("SideSelection_Progress");
    lightSideCompletitionLabel.SetLocalizationParameters(new object[] { MissionUtils.GetSideCompletionPercentage(ForceSide.LIGHT_SIDE) });
  }

}
