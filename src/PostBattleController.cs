/*
 * Shows the results screen after a battle: each hero slot and the tower slot animate from their
 * state before the battle to the profile's current state. Next then leads to the leaderboard,
 * planet selection or stage selection. Start waits for the online state, reads the scene model or
 * builds a default one, configures the slots and subscribes OnTransitionIn. When the transition
 * ends, the slot animations run with a looping bar sound that stops once all of them have reported
 * back. OnDestroy stops the sound and unsubscribes.
 */
using System.Collections;
using UnityEngine;

public class PostBattleController : SceneController
{
    #region Model

    /// <summary>
    /// Data passed in from the battle; the same type also carries the subset forwarded to the
    /// leaderboard scene.
    /// </summary>
    public new class Model : SceneModel
    {
        public bool isPlayingEvent;
        public System.Collections.Generic.List<HeroInstance> oldHeroes;
        public ForceSideTowers oldTowers;
        public WorldDM worldToReturn;
        public MissionDM lastMission;
        public int bonusXp;
        public bool showLeaderboard;
        public int oldRankPosition;
        public RewardItem rouletteReward;
        public string rouletteRewardSetId;
        /// <summary>
        /// Passed to every slot together with its before and after state; defaults to 1.
        /// </summary>
        public float firstWinMultiplier = 1f;
    }

    #endregion

    #region PUBLIC FIELDS

    public PostBattleSlotController[] characterSlots;
    public PostBattleSlotController towerSlot;
    public PostBattleTowerProxy[] towerProxies;
    public AudioClip xpBarSfx;
    public GameObject bonusXpContainer;
    public UILabel bonusXpLabel;

    #endregion

    #region PRIVATE ATTRIBUTES

    private Model model;
    private AudioManager.RepeatingSfx sfx;

    #endregion

    private IEnumerator Start()
    {
        yield return StartCoroutine(Singleton<InitializationManager>.instance.WaitForOnline());

        UserProfile profile = Singleton<UserProfileManager>.instance.userProfile;
        ForceSideTowers currentTowers = profile.towers[profile.currentSide];

        model = SceneTransitionManager.CurrentSceneDM as Model;
        if (model == null)
        {
            // When no model is passed, for example when the scene opens directly, the current deck
            // serves as both the before and the after state, and the return world is a fixed world
            // id.
            model = new Model()
            {
                oldHeroes = new System.Collections.Generic.List<HeroInstance>(profile.currentDeck.Values),
                oldTowers = currentTowers,
                worldToReturn = ClientDataModel.current.worldsDM["C01W01"],
            };
        }

        bonusXpLabel.SetLocalizationParameters(new object[] { model.bonusXp });

        for (int i = 0; i < model.oldHeroes.Count && i < characterSlots.Length; i++)
        {
            HeroInstance old = model.oldHeroes[i];
            HeroInstance h = null;
            // A hero missing from the current deck is shown with its old data on both sides.
            profile.currentDeck.TryGetValue(old.id, out h);
            characterSlots[i].Configure(old, h == null ? old : h, model.firstWinMultiplier);
        }
        // Slots beyond the number of old heroes are configured empty; with 3 heroes and 5 slots,
        // slots 3 and 4 get the empty Configure.
        for (int i = model.oldHeroes.Count; i < characterSlots.Length; i++)
        {
            characterSlots[i].Configure();
        }

        towerSlot.Configure(model.oldTowers, currentTowers, model.firstWinMultiplier);

        // The animations wait for the scene transition to finish, so they do not play behind it.
        SceneTransitionManager.TransitionInDone += OnTransitionIn;

        foreach (var p in towerProxies)
        {
            p.Configure(ClientDataModel.current.baseTowers[p.towerClass], model.worldToReturn.faction);
        }
    }

    private void OnDestroy()
    {
        if (sfx != null && sfx.isPlaying)
        {
            sfx.Stop();
            sfx = null;
        }
        SceneTransitionManager.TransitionInDone -= OnTransitionIn;
    }

    private void OnTransitionIn()
    {
        StartCoroutine(OnTransitionInCoroutine());
    }

    private IEnumerator OnTransitionInCoroutine()
    {
        // Each callback increments ready, and the wait needs one call per character slot, empty
        // slots included, plus one for the tower slot, so 5 slots need 6 calls before the sound
        // stops.
        int ready = 0;
        foreach (var slot in characterSlots)
        {
            StartCoroutine(slot.ShowAnimation(() => ready++));
        }
        StartCoroutine(towerSlot.ShowAnimation(() => ready++));

        bonusXpContainer.SetActive(model.bonusXp > 0);

        sfx = Singleton<AudioManager>.instance.PlayRepeatingSfx(xpBarSfx);

        while (ready < characterSlots.Length + 1)
        {
            yield return null;
        }

        sfx.Stop();
        sfx = null;
    }

    /// <summary>
    /// Back behaves exactly like Next.
    /// </summary>
    public override void OnBackButton()
    {
        OnNextButton();
    }

    /// <summary>
    /// The leaderboard takes priority. Otherwise a newly unlocked planet returns the player to
    /// planet selection, and in any other case stage selection reopens on the world the battle came
    /// from.
    /// </summary>
    public void OnNextButton()
    {
        if (model.showLeaderboard)
        {
            SceneTransitionManager.PushToScene(SceneRegistry.PostBattleLeaderboardScene, new Model()
            {
                worldToReturn = model.worldToReturn,
                lastMission = model.lastMission,
                showLeaderboard = model.showLeaderboard,
                oldRankPosition = model.oldRankPosition,
            });
        }
        else if (Singleton<UserProfileManager>.instance.IsPlanetRecentlyUnlocked())
        {
            SceneTransitionManager.PopToScene(SceneRegistry.PlanetSelectionScene, new SceneModel());
        }
        else
        {
            SceneTransitionManager.PopToScene(SceneRegistry.StageSelectionScene, new StageSelectionController.Model()
            {
                worldDM = model.worldToReturn,
                fromMinigame = true
            });
        }
    }
}
