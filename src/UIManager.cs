/*
 * Drives the in-mission heads-up display: it picks which UI set is live for a normal mission, a
 * challenge event or an arena event, and sends HUD updates to that set through mode-aware
 * properties. SetGameType must run before those properties are used, since they read isNormalGame
 * and eventType, which it sets. Start creates hidden marker instances under inMapUI and registers
 * for time-scale changes, and OnDestroy unregisters under the same instance ID. Hero move results,
 * damage directions, build previews and wave warnings arrive as calls and become short coroutine-
 * or tween-driven effects. The pause, fast-forward and autoplay buttons change MiniGameRealTime
 * and HeroEntity state and flag their use in the report gatherer.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class UIManager : DisposableSingleton<UIManager>
{
    #region Data
    public Camera mainCamera;
    public Transform inMapUI;
    
    // Variables for various UIs
    public HeroIconSelectorUIManager heroIconSelectorUIManager {
        // Normal missions and challenge events share the normal UI set, and only arena uses its
        // own. Because isNormalGame starts true, the normal set is returned even before
        // SetGameType runs.
        get {
            if (isNormalGame || eventType == SWTDEventType.CHALLENGE) {
                return normalUISpecificStuff.heroIconSelectorUIManager;
            }
            if (!isNormalGame && eventType == SWTDEventType.ARENA) {
                return arenaEventStuff.heroIconSelectorUIManager;
            }
            return null;
        }
    }
    
    private int herosConfigured = 0;
    /// <summary>
    /// Only meaningful when isNormalGame is false. The normal branch of SetGameType leaves it
    /// unchanged, which is why the mode properties test isNormalGame first.
    /// </summary>
    private SWTDEventType eventType;
    public GameObject missionStatusContainer;
    
    // Challan text
    public UILabel coinsLabel;
    
    // Top
    public GameObject skillLabelContainer;
    public UILabel skillLabel;
    public UILabel autoPlayLabel;

    // For New Enemy UI
    public NewEnemyUIManager newEnemyUIManager;

    // For Damage Indicator
    private Dictionary<UITexture, Sequence> damageSeqs = new Dictionary<UITexture, Sequence>();
    /// <summary>
    /// Each direction's texture gets one reusable fade Sequence in damageSeqs, built on its first
    /// hit.
    /// </summary>
    public UITexture lowerDamageIndicator;
    public UITexture upperDamageIndicator;
    public UITexture rightDamageIndicator;
    public UITexture leftDamageIndicator;

    // For User Input
    public UIToggle autoplayButton;
    public GameObject groundCrossPrefab;
    /// <summary>
    /// Created once in Start and reused; the show coroutines only move, recolour and toggle it.
    /// </summary>
    private GameObject groundCrossInstance;
    public GameObject reinforcementCrossPrefab;
    private GameObject reinforcementCrossInstance;
    public GameObject groundFlagPrefab;
    private GameObject groundFlagInstance;

    // For build preview
    public PrefabProxy buildPreviewProxy;
    /// <summary>
    /// Tint that ShowBuildPreviewCoroutine applies only to materials whose alpha is exactly 1.
    /// </summary>
    public Color buildPreviewColor = Color.white;
    
    public TutorialArrowDisplay tutorialArrowDisplayPrefab;
    public GameObject tutorialSkipButton;

    public GameObject finalWavePrefab;

    public GameObject finalWaveBossPrefab;

    public ForceFactionUIController finalWaveForceFactionIcon;

    public GameObject specialWaveChallengeAnimation;

    public ForceFactionUIController specialWaveForceFactionIcon;

    public UILabel debugMinigameLevelIdLabel;

    [SerializeField]
    public NormalUISpecificStuff normalUISpecificStuff;

    [SerializeField]
    public ChallengeEventStuff challengeEventStuff;

    [SerializeField]
    public UIArenaEventStuff arenaEventStuff;

    [SerializeField]
    public FastForwardStuff fastForwardStuff;

    /// <summary>
    /// A struct held in a field: its methods are called on the field itself, so changes to
    /// fastForwardCurrentIndex persist. Calling them on a local copy would lose the index.
    /// </summary>
    [System.Serializable]
    public struct FastForwardStuff
    {
        /// <summary>
        /// Time-scale steps. Index 0 is normal speed, and ChangeFastForwardState treats any scale
        /// above entry 0 as fast.
        /// </summary>
        public float[] fastForwardUpgrades;
        public string fastForwardAnimatorVar;
        public Animator fastForwardAnimator;

        private int fastForwardCurrentIndex;
        
        /// <summary>
        /// Any index above 0 counts as fast, whatever scale that entry holds.
        /// </summary>
        public bool IsFast{ get {return fastForwardCurrentIndex > 0;} }

        /// <summary>
        /// Moves to the next step and wraps to 0 past the end, then sets that step's scale on
        /// MiniGameRealTime. With upgrades {1, 2, 3}, successive presses give 2, then 3, then 1
        /// again.
        /// </summary>
        public void FastForward()
        {
            fastForwardCurrentIndex++;
            if (fastForwardCurrentIndex >= fastForwardUpgrades.Length) {
                fastForwardCurrentIndex = 0;
            }
            MiniGameRealTime.instance.timeScale = fastForwardUpgrades[fastForwardCurrentIndex];
        }

        /// <summary>
        /// Drives the animator from the scale passed in, not from the index. With upgrades {1, 2},
        /// a scale of 2 sets the bool true, while 1 or a paused 0 sets it false.
        /// </summary>
        public void ChangeFastForwardState(float currentTimeScale)
        {
            if (fastForwardAnimator == null) {
                Log.Warning("Fast forward not active right now ...");
                return;
            }
            // Restart or stop fast forward anim
            if (currentTimeScale <= fastForwardUpgrades[0])
            {
                fastForwardAnimator.SetBool(fastForwardAnimatorVar, false);
            }
            else if (currentTimeScale > fastForwardUpgrades[0])
            {
                fastForwardAnimator.SetBool(fastForwardAnimatorVar, true);
            }
        }
    }

    [System.Serializable]
    public struct NormalUISpecificStuff
    {
        public GameObject wavesContainer;
        public UILabel wavesLabel;
        public GameObject livesContainer;
        public UILabel livesLabel;
        public ForceFactionUIController wavesIconIndicator;
        public HeroIconSelectorUIManager heroIconSelectorUIManager;
        public SelectAllHeroesButtonBehaviour selectAllHeroesButton;

        /// <summary>
        /// Toggles every HUD element of this set together, so all of them must be assigned.
        /// </summary>
        public void ShowContent(bool activeState)
        {
            wavesContainer.gameObject.SetActive(activeState);
            wavesLabel.gameObject.SetActive(activeState);
            livesContainer.gameObject.SetActive(activeState);
            livesLabel.gameObject.SetActive(activeState);
            wavesIconIndicator.gameObject.SetActive(activeState);
            heroIconSelectorUIManager.gameObject.SetActive(activeState);
            selectAllHeroesButton.gameObject.SetActive(activeState);
        }

        /// <summary>
        /// Configures the select-all button and shows it only when the current deck holds at least
        /// two heroes; a deck of one, or no deck, hides it. SetGameType calls this after
        /// ShowContent(true), so this call decides the button's final visibility.
        /// </summary>
        public void Initialize()
        {
            selectAllHeroesButton.Configure();

            if (Arsenal.instance.currentDeck != null && Arsenal.instance.currentDeck.Count >= 2)
            {
                selectAllHeroesButton.gameObject.SetActive(true);
            }
            else
            {
                selectAllHeroesButton.gameObject.SetActive(false);
            }
        }
    }
    
    [System.Serializable]
    public struct ChallengeEventStuff
    {
        public GameObject mainContainer;
        public GameObject challengeContainer;
        public UILabel challengeTypeLabel;

        /// <summary>
        /// When mainContainer is assigned, it toggles everything at once; otherwise the container
        /// and the label are toggled one by one.
        /// </summary>
        public void ShowContent(bool activeState)
        {
            if (mainContainer != null) {
                mainContainer.SetActive(activeState);
            } else {
                challengeContainer.SetActive(activeState);
                challengeTypeLabel.gameObject.SetActive(activeState);
            }
        }
    }
    
    // Miscellaneous
    private bool isNormalGame = true;
    /// <summary>
    /// OnAutoPlayButton only ever sets this to true, and Start clears it.
    /// </summary>
    [HideInInspector] public bool waveAutoPlayClicked;

    #endregion

    #region Setup
    /// <summary>
    /// Challenge is checked before arena, so a mission reported as both is treated as a challenge.
    /// Each branch sets the mode fields, then shows one set and hides the others. Normal and
    /// challenge both use normalUISpecificStuff, with the challenge extras added on top, while
    /// arena uses arenaEventStuff alone.
    /// </summary>
    public void SetGameType()
    {
        if (MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.CHALLENGE))
        {
            isNormalGame = false;
            eventType = SWTDEventType.CHALLENGE;
            
            arenaEventStuff.ShowContent(false);
            challengeEventStuff.ShowContent(true);
            normalUISpecificStuff.ShowContent(true);
            normalUISpecificStuff.Initialize();
        }
        else if (MiniGameManager.instance.IsPlayingEventOfType(SWTDEventType.ARENA))
        {
            isNormalGame = false;
            eventType = SWTDEventType.ARENA;
            
            arenaEventStuff.ShowContent(true);
            challengeEventStuff.ShowContent(false);
            normalUISpecificStuff.ShowContent(false);
            arenaEventStuff.Initialize();
        }
        else
        {
            isNormalGame = true;
            normalUISpecificStuff.ShowContent(true);
            challengeEventStuff.ShowContent(false);
            arenaEventStuff.ShowContent(false);
            normalUISpecificStuff.Initialize();
        }

        // Syncs the autoplay label and toggle with the current HeroEntity autoplay state.
        UpdateAutoPlayButton();
        autoplayButton.value = HeroEntity.isAutoPlayEnabled;

        gameObject.SetForceSide(CharacterDisplayFactory.instance.playerForceSide);
    }
    
    public GameObject wavesContainer {
        // Same routing as heroIconSelectorUIManager: normal or challenge returns the normal set,
        // arena returns the arena set, and any other state returns null.
        get {
            if (isNormalGame || eventType == SWTDEventType.CHALLENGE) {
                return normalUISpecificStuff.wavesContainer;
            }
            if (!isNormalGame && eventType == SWTDEventType.ARENA) {
                return arenaEventStuff.wavesContainer;
            }
            return null;
        }
    }
    
    public UILabel waveLabel {
        get {
            if (isNormalGame || eventType == SWTDEventType.CHALLENGE) {
                return normalUISpecificStuff.wavesLabel;
            }
            if (!isNormalGame && eventType == SWTDEventType.ARENA) {
                return arenaEventStuff.wavesLabel;
            }
            return null;
        }
    }
    
    public UILabel livesLabel {
        // Arena has no lives display, so this is null there. ChangeLivesString checks the mode
        // before using it.
        get {
            if (isNormalGame || eventType == SWTDEventType.CHALLENGE) {
                return normalUISpecificStuff.livesLabel;
            }
            return null;
        }
    }
    
    public SelectAllHeroesButtonBehaviour selectAllHeroesButton {
        get {
            if (isNormalGame || eventType == SWTDEventType.CHALLENGE) {
                return normalUISpecificStuff.selectAllHeroesButton;
            }
            if (!isNormalGame && eventType == SWTDEventType.ARENA) {
                return arenaEventStuff.selectAllHeroesButton;
            }
            return null;
        }
    }
    
    public ForceFactionUIController forceFactionUIController {
        get {
            if (isNormalGame || eventType == SWTDEventType.CHALLENGE) {
                return normalUISpecificStuff.wavesIconIndicator;
            }
            if (!isNormalGame && eventType == SWTDEventType.ARENA) {
                return arenaEventStuff.wavesIconIndicator;
            }
            return null;
        }
    }
    
    /// <summary>
    /// ffwdClicked latches true once any press lands on a fast step. A later press that wraps back
    /// to normal speed does not clear it. The report gatherer is flagged on every press, including
    /// that wrap.
    /// </summary>
    public void FastForwardButton()
    {
        fastForwardStuff.FastForward();
        
        ffwdClicked = ffwdClicked || fastForwardStuff.IsFast;
        
        MiniGameManager.instance.reportGatherer.fastForward = true;
    }
    
    public bool ffwdClicked { get; private set; }
    
    /// <summary>
    /// Resets the latch to the current speed: if the game is still fast when this runs, the flag
    /// stays true.
    /// </summary>
    public void ResetFastFwdClick()
    {
        ffwdClicked = fastForwardStuff.IsFast;
    }
    
    /// <summary>
    /// Registered with MiniGameRealTime in Start, so the fast-forward animation follows whatever
    /// scale is reported.
    /// </summary>
    void HandleonTimeScaleChanged(float currentTimeScale)
    {
        fastForwardStuff.ChangeFastForwardState(currentTimeScale);
    }

    void Start()
    {
        // Activate this false in editor otherwise initialization will have problems with some of the fields.
        missionStatusContainer.SetActive(false);

        // Each marker is instantiated once at the origin, parented under inMapUI and hidden. The
        // show methods later reposition and toggle these instances instead of creating new ones.
        groundCrossInstance = Instantiate(groundCrossPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        groundCrossInstance.transform.parent = inMapUI;
        groundCrossInstance.SetActive(false);

        reinforcementCrossInstance = Instantiate(reinforcementCrossPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        reinforcementCrossInstance.transform.parent = inMapUI;
        reinforcementCrossInstance.SetActive(false);

        groundFlagInstance = Instantiate(groundFlagPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        groundFlagInstance.transform.parent = inMapUI;
        groundFlagInstance.SetActive(false);

        // Passing null hides the skill label container.
        ChangeSkillString(null);

        tutorialSkipButton.SetActive(false);

        finalWavePrefab.SetActive(false);
        
        challengeEventStuff.challengeContainer.SetActive(false);

        ffwdClicked = false;
        waveAutoPlayClicked = false;

        // Keyed by this object's instance ID, which OnDestroy uses to unregister.
        MiniGameRealTime.instance.AddTimeScaleChangeReceiver(GetInstanceID(), HandleonTimeScaleChanged);
    }

    /// <summary>
    /// SetGameType must run first, because forceFactionUIController resolves through the mode
    /// fields it sets. The skip button appears only while the tutorial is unfinished.
    /// </summary>
    public void InitializeForEscapeMap()
    {
        SetGameType();
        
        if (!TutorialState.IsDone)
        {
            tutorialSkipButton.SetActive(true);
        }

        missionStatusContainer.SetActive(true);
        forceFactionUIController.OnUpdateFaction(MiniGameManager.instance.missionDM.enemyFaction);
    }
    
    /// <summary>
    /// Same as the escape setup, but without the tutorial skip button.
    /// </summary>
    public void InitializeForObjectiveMap()
    {
        SetGameType();
        missionStatusContainer.SetActive(true);
        forceFactionUIController.OnUpdateFaction(MiniGameManager.instance.missionDM.enemyFaction);
    }
    
    /// <summary>
    /// Arena maps only need the mode switch; no mission status or faction icon is set here.
    /// </summary>
    public void InitializeForArenaMap()
    {
        SetGameType();
    }

    private void CreateHeroSelector(HeroEntity hero)
    {
        heroIconSelectorUIManager.AddHeroIconSelector(hero);
    }
    #endregion

    # region Hero selection+movement
    /// <summary>
    /// Adds the hero's icon to the active selector and subscribes to its move results, so the map
    /// can show feedback for each move.
    /// </summary>
    public void HeroCreatedHandler(HeroEntity hero)
    {
        CreateHeroSelector(hero);
        hero.onHeroMovedEvent += HandlerHeroMoved;
    }

    /// <summary>
    /// A failed move shows the ground cross at the target. A successful one clears the icon
    /// selection and, for a single-hero move, drops a self-removing flag; moves from select-all get
    /// no flag. Null or dead heroes are ignored.
    /// </summary>
    private void HandlerHeroMoved(HeroEntity heroEntity, Vector2 targetPosition, bool wasSuccessful, bool fromSelectAll)
    {
        if (heroEntity == null || heroEntity.deadFlag)
            return;

        if (!wasSuccessful)
        {
            // Destination is not reachable

            ShowGroundCross(targetPosition);
        }
        else
        {
            heroIconSelectorUIManager.UnselectAllHeroIconSelectors();

            // "Move" selection is over
            if (!fromSelectAll)
            {
                ShowGroundFlag(targetPosition, true);
            }
        }
    }

    public void ApplyCooldownReduction(HeroEntity heroEntity, float seconds, AmountType amountType)
    {
        // The icon is looked up by the hero's championInstance, not by the entity.
        HeroIconSelector his = heroIconSelectorUIManager.heroIconSelectorDictionary[heroEntity.championInstance];
        if (his == null)
        {
            Log.Warning("Unable to fetch IconSelector for hero: {0}", heroEntity.name);
            return;
        }
        his.ApplyCoolDownReduction(seconds, amountType);
    }

    #endregion

    # region to shows hero taping effect
    /// <summary>
    /// Only one flag animation runs at a time. The previous coroutine is stopped and its unfinished
    /// fade is killed before the new one starts, so a second tap moves the flag instead of letting
    /// the old fade hide it.
    /// </summary>
    public void ShowGroundFlag(Vector2 targetPosition, bool removeAuto)
    {
        if (showGroundFlagCoroutine != null)
        {
            StopCoroutine(showGroundFlagCoroutine);
        }
        if (showGroundFlagTweener != null && !showGroundFlagTweener.isComplete)
        {
            showGroundFlagTweener.Kill();
        }
        showGroundFlagCoroutine = ShowGroundFlagCoroutine(targetPosition, removeAuto);
        StartCoroutine(showGroundFlagCoroutine);
    }

    /// <summary>
    /// Kept so that ShowGroundFlag can stop the running animation.
    /// </summary>
    private IEnumerator showGroundFlagCoroutine = null;
    private Tweener showGroundFlagTweener = null;
    /// <summary>
    /// Captured on the first auto-removing show and restored on every later show, since a killed
    /// fade can leave the material partly transparent.
    /// </summary>
    private Color groundFlagOriginalColor;
    private bool isGroundFlagOriginalColorSet;

    public void HideGroundFlag()
    {
        groundFlagInstance.SetActive(false);
    }

    private IEnumerator ShowGroundFlagCoroutine(Vector2 targetPosition, bool removeAuto)
    {
        groundFlagInstance.transform.position = VectorUtils.GetEntityPosition3D(targetPosition);
        groundFlagInstance.SetActive(true);
        
        yield return null;
        
        ForceSideUIController flag = groundFlagInstance.GetComponentInChildren<ForceSideUIController>();
        if (flag == null)
            yield break;
        flag.UpdateSide(CharacterDisplayFactory.instance.playerForceSide);
        
        MeshRenderer meshRenderer = flag.GetComponent<MeshRenderer>();
        // Restores the stored colour, so a fade cut short by a new tap does not carry its alpha
        // into this show.
        if (meshRenderer != null && isGroundFlagOriginalColorSet)
            meshRenderer.material.color = groundFlagOriginalColor;

        // Without removeAuto, the flag stays on the ground until HideGroundFlag or the next show.
        if (!removeAuto)
            yield break;

        // Else autoremove cross from ground

        if (!isGroundFlagOriginalColorSet)
        {
            groundFlagOriginalColor = meshRenderer.material.color;
            isGroundFlagOriginalColorSet = true;
        }
        Color originalColor = groundFlagOriginalColor;
        Color finalColor = originalColor;
        finalColor.a = 0f;

        // Holds the colour for 1 second, then fades alpha to 0 over 0.5 seconds, 1.5 seconds in
        // all. The time-scale-independent update keeps that pace in real time, whether the game is
        // paused or fast-forwarded.
        Tweener showGroundCrossTweener = HOTween.To(meshRenderer.material, 0.5f, new TweenParms()
           .Prop("color", finalColor)
           .Delay(1.0f)
           .UpdateType(UpdateType.TimeScaleIndependentUpdate)
        );
        showGroundFlagTweener = showGroundCrossTweener;
        
        while (!showGroundCrossTweener.isComplete)
        {
            yield return null;
        }
        
        // Resets the material to the opaque colour before hiding, so the next activation starts
        // visible.
        meshRenderer.material.color = originalColor;
        
        groundFlagInstance.SetActive(false);
    }
     
    # endregion

    # region Shows the movement only if it failed to move
    /// <summary>
    /// Goes through StartStopShowGroundCross, so each new failed move cancels the cross animation
    /// already running.
    /// </summary>
    public void ShowGroundCross(Vector2 targetPosition)
    {
        StartCoroutine(StartStopShowGroundCross(targetPosition));
    }
    
    private Color groundCrossOriginalColor;
    private bool isGroundCrossOriginalColorSet;
    
    private IEnumerator showGroundCrossCoroutine = null;
    private Tweener showGroundCrossTweener = null;

    // You can use this when you have a worry about race conditions
    public IEnumerator StartStopShowGroundCross(Vector2 targetPosition)
    {
        // showGroundCrossCoroutine is non-null only while a cross animation is live, because
        // ShowGroundCrossCoroutine clears it at its end. The kill therefore targets only a running
        // fade.
        if (showGroundCrossCoroutine != null)
        {
            StopCoroutine(showGroundCrossCoroutine);
            if (!showGroundCrossTweener.isComplete)
            {
                showGroundCrossTweener.Kill();
            }
        }

        // One frame passes between stopping the old animation and starting the new one.
        yield return null;

        showGroundCrossCoroutine = ShowGroundCrossCoroutine(targetPosition);
        StartCoroutine(showGroundCrossCoroutine);
    }
   
    private IEnumerator ShowGroundCrossCoroutine(Vector2 targetPosition)
    {
        groundCrossInstance.SetActive(true);
        // A z of -1 places the cross at a fixed depth, instead of using GetEntityPosition3D as the
        // flag does.
        groundCrossInstance.transform.position = new Vector3(targetPosition.x, targetPosition.y, -1);

        MeshRenderer meshRenderer = groundCrossInstance.GetComponentInChildren<MeshRenderer>();
        // The first show records the material colour. Later shows write it back, because the end
        // of each fade leaves alpha at 0.
        if (!isGroundCrossOriginalColorSet)
        {
            groundCrossOriginalColor = meshRenderer.material.color;
            isGroundCrossOriginalColorSet = true;
        }
        else
        {
            // For some reason, the alpha is wrong - we stored it as 0 at the end of tween!
            meshRenderer.material.color = groundCrossOriginalColor;
        }
        
        // The fade target keeps the stored RGB and sets alpha to 0; for example, opaque red
        // becomes transparent red, so only transparency changes.
        Color finalColor = groundCrossOriginalColor;
        finalColor.a = 0f;

        // Same 1 second hold and 0.5 second fade as the flag, independent of the time scale.
        showGroundCrossTweener = HOTween.To(meshRenderer.material, 0.5f, new TweenParms()
           .Prop("color", finalColor)
           .Delay(1.0f)
           .UpdateType(UpdateType.TimeScaleIndependentUpdate)
        );

        while (!showGroundCrossTweener.isComplete)
        {
            yield return null;
        }

        groundCrossInstance.SetActive(false);
        meshRenderer.material.color = groundCrossOriginalColor;
        
        // Clearing this marks that no cross animation is live for StartStopShowGroundCross.
        showGroundCrossCoroutine = null;
    }
    #endregion
    
    #region Reinforcements

    /// <summary>
    /// Shows the reinforcement marker in the player's side colours for a 2.5 second
    /// MiniGameRealTime.Wait. Each call runs its own timer, and none cancels another.
    /// </summary>
    public void ShowReinforcementCross(Vector2 targetPosition)
    {
        StartCoroutine(ShowReinforcementCrossCoroutine(targetPosition));
    }
   
    private IEnumerator ShowReinforcementCrossCoroutine(Vector2 targetPosition)
    {
        reinforcementCrossInstance.SetActive(true);
        reinforcementCrossInstance.SetForceSide(CharacterDisplayFactory.instance.playerForceSide);
        reinforcementCrossInstance.transform.position = new Vector3(targetPosition.x, targetPosition.y, -1);

        yield return StartCoroutine(MiniGameRealTime.instance.Wait(2.5f));

        reinforcementCrossInstance.SetActive(false);
    }
    
    #endregion

    # region Lives / Waves (HUD)
    /// <summary>
    /// Arena mode has no lives label, so updates there are dropped. For example, (3, 5) passes 3
    /// and 5 to the label only in normal or challenge games.
    /// </summary>
    public void ChangeLivesString(int current, int totalLives)
    {
        if (isNormalGame || eventType == SWTDEventType.CHALLENGE)
        {
            livesLabel.SetLocalizationParameters(current, totalLives);
        }
    }

    public void PlayLivesAnimation()
    {
        Log.Debug("PlayLivesAnimation");
    }

    /// <summary>
    /// Writes to whichever wave label the mode selects, including the arena one.
    /// </summary>
    public void ChangeWaveString(int currentWave, int totalWaves)
    {
        waveLabel.SetLocalizationParameters(currentWave, totalWaves);
    }

    public void ChangeCoinsString()
    {
        // Update coins
        coinsLabel.SetLocalizationParameters(Wallet.instance.coins);
    }

    /// <summary>
    /// A null skill hides the container; a non-null one shows it with the skill's name and
    /// description.
    /// </summary>
    public void ChangeSkillString(SkillDM skill)
    {
        skillLabelContainer.SetActive(skill != null);
        if (skill != null)
        {
            skillLabel.SetLocalizationParameters(skill.name, skill.description);
        }
    }
    #endregion

    #region Debug
    /// <summary>
    /// Tells the selected building it was untapped, then clears the selection whether or not one
    /// existed.
    /// </summary>
    public void OnEntityUnselected()
    {
        if (InputManager.instance.selectedBuilding != null)
        {
            InputManager.instance.selectedBuilding.OnUnTap();
        }

        InputManager.instance.selectedBuilding = null;
    }

    public void RefreshDebugCounters()
    {
    }
    #endregion

    # region Buttons in HUD for HERO Minigame
    
    /// <summary>
    /// The guards run before anything pauses, so the game only pauses when the popup can be shown.
    /// An existing pause, missing managers, open popups, loading, a finished mission, an unfinished
    /// tutorial or a wave dialog each return early without touching time.
    /// </summary>
    public void OnPauseButton()
    {
        if (MiniGameRealTime.instance == null)
        {
            return;
        }

        if (MiniGameRealTime.instance.isInPause)
        {
            Log.Debug("Already paused");
            return;
        }

        if (MissionController.instance == null || MiniGameManager.instance == null)
        {
            return;
        }


        // if anything has to block pause popup return here
        if (PopupManager.PopupCount > 0 || LoadingPopupManager.ShouldBlockInput || MissionController.instance.missionFinished || !TutorialState.IsDone ||
            MiniGameManager.instance.showingWaveDialog)
        {
            return;
        }

        // Continue, the retreat Cancel and the retreat OK all run this resume.
        System.Action backTimeScale = () =>
        {
            MiniGameRealTime.instance.ResumeTime();
        };

        // Resumes time first, then ends the mission as a retreat.
        System.Action retreatCallback = () =>
        {
            backTimeScale();
            MiniGameManager.instance.GameFinished(MissionResult.RETREAT);
        };
        
        // Retreat does not end the game directly; it opens a confirmation whose OK retreats and
        // whose Cancel resumes. Time stays paused while that confirmation is up, since nothing
        // resumes it until one of those runs.
        System.Action onRetreatButtonPressed = delegate
        {
            string title = AppLocalization.instance.Get("Minigame_RetreatConfirmationTitle");
            string description = AppLocalization.instance.Get("Minigame_RetreatConfirmationMsg");
            PopupManager.ShowPopup(PopupDataModel.CancelOk(title, description, retreatCallback, backTimeScale, SceneRegistry.GenericPopUpScene));
        };

        // Time pauses before the pause popup is shown, and the popup's Continue button resumes it.
        MiniGameRealTime.instance.PauseTime();

        var leftButtonText = AppLocalization.instance.Get("UI_MiniGame_Retreat");
        var rightButtonText = AppLocalization.instance.Get("UI_MiniGame_Continue");
        var title2 = AppLocalization.instance.Get("MiniGamePause_Title");
        var description2 = AppLocalization.instance.Get("MiniGamePause_Msg");
        PopupManager.ShowPopup(
            PopupDataModel.Full(title2, description2, rightButtonText, backTimeScale, leftButtonText, onRetreatButtonPressed, false, false, SceneRegistry.PausePopUpScene, false));
    }
    
    /// <summary>
    /// The back button goes through the same guards and popup as the pause button.
    /// </summary>
    public void OnBackButton()
    {
        OnPauseButton();
    }
    
    public void ShowFinalWaveWarning()
    {
        StartCoroutine(ShowFinalWaveWarningCoroutine());
    }

    /// <summary>
    /// Shows the final-wave banner with the enemy faction icon for a 3 second
    /// MiniGameRealTime.Wait, then hides it.
    /// </summary>
    private IEnumerator ShowFinalWaveWarningCoroutine()
    {
        finalWaveForceFactionIcon.OnUpdateFaction(MiniGameManager.instance.missionDM.enemyFaction);
        finalWavePrefab.SetActive(true);
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(3f));
        finalWavePrefab.SetActive(false);
    }

    public void ShowFinalWaveBossWarning()
    {
        StartCoroutine(ShowFinalWaveBossWarningCoroutine());
    }

    /// <summary>
    /// Same 3 second banner as the final wave, with no faction icon.
    /// </summary>
    private IEnumerator ShowFinalWaveBossWarningCoroutine()
    {
        finalWaveBossPrefab.SetActive(true);
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(3f));
        finalWaveBossPrefab.SetActive(false);
    }

    /// <summary>
    /// Hands the hero to InputManager to begin firing its skill. Icons without a hero are ignored.
    /// </summary>
    public void OnActivateHeroSkill(HeroIconSelector his)
    {
        if (his != null && his.heroEntity != null)
        {
            Log.Debug("OnActivateSkill START for hero: {0}-> {1}", his.heroEntity.championDM.id, his.heroEntity.championDM.name);
            InputManager.instance.BeginFiringSkill(his.heroEntity);
        }
    }
    
    #endregion

    #region Minigame UI
    public void UnselectUI()
    {
        // Resolves through the mode property, so it un-dims the select-all button of whichever UI
        // set is live.
        selectAllHeroesButton.isDimmed = false;
    }

    /// <summary>
    /// New enemies are queued on newEnemyUIManager instead of being shown at once.
    /// </summary>
    public void ShowNewEnemy(EnemyDM e)
    {
        newEnemyUIManager.EnqueueItem(e);
    }

    /// <summary>
    /// Closing the popup through its left action resumes MiniGameRealTime.
    /// </summary>
    public void ShowNewEnemyPopup(EnemyDM enemyDM)
    {
        EnemyCollectionPopUpController.Model popUpModel = new EnemyCollectionPopUpController.Model()
        {
            enemyDM = enemyDM,
            scene = SceneRegistry.EnemyCollectionPopUpScene,
            leftAction = delegate { MiniGameRealTime.instance.ResumeTime(); }
        };
        PopupManager.ShowPopup(popUpModel);
    }

    /// <summary>
    /// Parented under WaveMarkerUI, then its scale and local position are reset, because
    /// reparenting keeps the world transform. The target and offset are passed to Configure.
    /// </summary>
    public TutorialArrowDisplay CreateTutorialArrowDisplay(Transform target, TutorialState.Step step, Vector3 offset)
    {
        TutorialArrowDisplay tutorialArrowDisplay = Instantiate(tutorialArrowDisplayPrefab) as TutorialArrowDisplay;
        tutorialArrowDisplay.transform.parent = WaveMarkerUI.instance.transform;
        tutorialArrowDisplay.transform.localScale = Vector3.one;
        tutorialArrowDisplay.transform.localPosition = Vector3.zero;
        tutorialArrowDisplay.Configure(step, target, offset);
        return tutorialArrowDisplay;
    }

    /// <summary>
    /// Parented to the UI target itself, then rotated by angle degrees about Z; for example, 90
    /// gives a quarter turn.
    /// </summary>
    public TutorialArrowDisplay CreateTutorialArrowDisplayForUI(TutorialState.Step step, Transform target, float angle)
    {
        TutorialArrowDisplay tutorialArrowDisplay = Instantiate(tutorialArrowDisplayPrefab) as TutorialArrowDisplay;
        tutorialArrowDisplay.Configure(step);
        tutorialArrowDisplay.transform.parent = target;
        tutorialArrowDisplay.transform.localScale = Vector3.one;
        tutorialArrowDisplay.transform.localPosition = Vector3.zero;
        tutorialArrowDisplay.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
        return tutorialArrowDisplay;
    }

    /// <summary>
    /// Each axis sign picks one edge. Direction (1, -1) lights the right and lower edges, while (0,
    /// 0) lights none but still vibrates.
    /// </summary>
    public void ShowDamageIndicator(Vector2 direction)
    {
        // Data
        List<UITexture> indicators = new List<UITexture>();
        
        if (direction.x > 0) indicators.Add(rightDamageIndicator);
        if (direction.y > 0) indicators.Add(upperDamageIndicator);
        if (direction.x < 0) indicators.Add(leftDamageIndicator);
        if (direction.y < 0) indicators.Add(lowerDamageIndicator);

        // Vibration
        VibrationManager.instance.Vibrate();

        // Play damage indicators
        foreach (var indicator in indicators )
        {
            // Data
            if (damageSeqs.ContainsKey(indicator))
            {
                // An existing sequence is restarted instead of rebuilt, so repeated hits replay
                // the same 1 second flash: 0.2 seconds in, 0.8 seconds out.
                var exSeq = damageSeqs[indicator];
                if (exSeq != null) {
                    exSeq.Restart();
                    continue;
                }
            }

            indicator.gameObject.SetActive(true);
            Sequence seq = new Sequence();
            seq.Append(HOTween.To(indicator, 0.2f, new TweenParms().Prop("alpha", 1f)));
            seq.Append(HOTween.To(indicator, 0.8f, new TweenParms().Prop("alpha", 0f)));
            // Keeps the sequence alive after it completes, so a later hit can Restart it.
            seq.autoKillOnComplete = false;
            seq.Play();
            
            damageSeqs[indicator] = seq;
        }
    }

    /// <summary>
    /// Stopping the proxy's coroutines cancels any preview still loading, so the newest request
    /// wins. The load runs on the proxy, so it stops together with the proxy.
    /// </summary>
    public void ShowBuildPreview(TowerDM towerDM, Transform t)
    {
        buildPreviewProxy.StopAllCoroutines();

        buildPreviewProxy.transform.position = t.position;
        buildPreviewProxy.gameObject.SetActive(true);

        buildPreviewProxy.StartCoroutine(ShowBuildPreviewCoroutine(towerDM, t));

    }

    /// <summary>
    /// Waits for the tower asset of the mission faction to load into the proxy, then tints it and
    /// turns it to face along t.
    /// </summary>
    private IEnumerator ShowBuildPreviewCoroutine(TowerDM towerDM, Transform t)
    {
        AssetBundleInfo assetInfo = towerDM.GetAssetInfo(MiniGameManager.instance.missionDM.faction);
        yield return buildPreviewProxy.StartCoroutine(buildPreviewProxy.ChangeAssetCoroutine(assetInfo.assetName, assetInfo.bundleId, -1, true));

        // Color preview
        if (buildPreviewProxy.Prefab != null)
        {
            // Only fully opaque materials are tinted, so parts that are already translucent keep
            // their colour.
            foreach (var renderer in buildPreviewProxy.Prefab.GetComponentsInChildren<Transform>()) {
                if (renderer.renderer == null)
                    continue;
                
                if (renderer.renderer.material.color.a != 1.0f)
                    continue;
                
                renderer.renderer.material.color = buildPreviewColor;
            }

            BaseAssetController assetController = buildPreviewProxy.Prefab.GetComponent<BaseAssetController>();
            if (assetController != null)
            {
                // Aims at a point one unit along t's local up axis, so the preview faces the way
                // that axis points.
                var dir = t.TransformDirection(Vector3.up);
                assetController.FaceTowards(VectorUtils.GetPosition2D(t.position + dir), t.position);
            }
        }
    }

    public void ShowSpecialWaveAnim()
    {
        // Sets the enemy faction icon, then activates the special-wave animation object. Nothing
        // here deactivates it again.
        specialWaveForceFactionIcon.OnUpdateFaction(MiniGameManager.instance.missionDM.enemyFaction);
        specialWaveChallengeAnimation.SetActive(true);
    }

    public void ShowEventChallengeAnim(ChallengeDM challengeDM)
    {
        // Reveals the challenge banner that Start hid and labels it with the challenge name.
        challengeEventStuff.challengeContainer.SetActive(true);
        challengeEventStuff.challengeTypeLabel.text = challengeDM.name;
    }

    public void ShowEPRecievedAnim()
    {
        if (arenaEventStuff != null && arenaEventStuff.frenzyBarController != null)
        {
            arenaEventStuff.frenzyBarController.ShowEPRecievedAnim();
        }
    }

    /// <summary>
    /// Calls to this method are compiled only where SW_DEBUG_MODE is defined; elsewhere they are
    /// dropped.
    /// </summary>
    [System.Diagnostics.Conditional("SW_DEBUG_MODE")]
    public void ShowDebugLabel()
    {
        var model = MiniGameManager.instance.model;
        // With no challenge model, the label is hidden. Otherwise it shows the challenge id, and
        // it is visible only if DebugController.showMinigameLevelId is set.
        if (model.challengeDm == null)
        {
            debugMinigameLevelIdLabel.gameObject.SetActive(false);
            return;
        }

        debugMinigameLevelIdLabel.gameObject.SetActive(DebugController.showMinigameLevelId);
        debugMinigameLevelIdLabel.text = model.challengeDm.id;
    }
    #endregion

    /// <summary>
    /// Unregisters the time-scale receiver that Start added, using the same instance ID.
    /// </summary>
    protected override void OnDestroy()
    {
        MiniGameRealTime.instance.RemoveTimeScaleChangeReceiver(GetInstanceID());
        base.OnDestroy();
    }

    #region Events related

    /// <summary>
    /// Toggles autoplay, mirrors the result in the toggle, latches waveAutoPlayClicked when
    /// autoplay is on, and flags the report. During the tutorial, it advances only from the
    /// MissionB_TapAutoPlay step.
    /// </summary>
    public void OnAutoPlayButton()
    {
        HeroEntity.ToggleAutoPlay();
        autoplayButton.value = HeroEntity.isAutoPlayEnabled;
        waveAutoPlayClicked = waveAutoPlayClicked || HeroEntity.isAutoPlayEnabled;
        MiniGameManager.instance.reportGatherer.autoPlay = true;

        if (!TutorialState.IsDone &&
            TutorialState.currentStep == TutorialState.Step.MissionB_TapAutoPlay)
        {
            TutorialState.Advance();
        }
    }

    /// <summary>
    /// Picks the on or off localization key from the current autoplay state.
    /// </summary>
    public void UpdateAutoPlayButton()
    {
        string autoPlayOnOffText = AppLocalization.instance.Get((HeroEntity.isAutoPlayEnabled) ? "minigame_autoplay_on" : "minigame_autoplay_off");
        autoPlayLabel.text = autoPlayOnOffText;
    }
    #endregion
}
