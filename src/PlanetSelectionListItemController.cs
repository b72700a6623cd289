/*
 * List item that shows either a planet (world) or an event. Configure switches to planet mode and
 * sets labels, the unlocked flag, the click sound and which of the locked, unlocked and
 * coming-soon containers show. It then loads the planet asset and may play the unlock animation.
 * ConfigureEvent switches to event mode, clears worldDM, loads the event asset and configures its
 * EventSelectionListItemController. Both stop running coroutines first so an earlier load can't
 * finish onto a reused item.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(UIPlaySound))]
public class PlanetSelectionListItemController : MonoBehaviour
{
	public PrefabProxy planetProxy;
	public PrefabProxy eventProxy;
	public GameObject mainContainer;
	public UIButton button;
	public GameObject lockedContainer;
	public GameObject unlockedContainer;
	public GameObject comingSoonContainer;
	public GameObject unlockAnimationContainer;
	public GameObject objectivesContainer;
	public UILabel nameLabel;
	public UILabel progressLabel;
	public UILabel planetIndexLabel;
	public AudioClip unlockedSfx;
	public AudioClip lockedSfx;



	/// <summary>
	/// Receives the world when an unlocked item is clicked; for events this is null because
	/// ConfigureEvent clears worldDM.
	/// </summary>
	public Action<WorldDM> onClickAction;
	private WorldDM worldDM;
	private UIPlaySound uiSfx;


	/// <summary>
	/// Shared by the click handler and the click sound choice.
	/// </summary>
	private bool unlocked;



	void Awake()
	{
		// Initialize values
		unlockAnimationContainer.SetActive(false);
		// RequireComponent guarantees this component exists.
		uiSfx = GetComponent<UIPlaySound>();
	}

    public void Configure(WorldDM world, bool recentlyUnlocked)
    {
        StopAllCoroutines();

        // Reset the event container
        planetProxy.gameObject.SetActive(true);
        eventProxy.gameObject.SetActive(false);
        mainContainer.SetActive(true);

        worldDM = world;

        // Not loaded yet
        if (world == null)
        {
            // A null world leaves labels, containers and the unlocked flag from the previous
            // configuration.
            return;
        }

        nameLabel.text = world.name;
        planetIndexLabel.text = world.planetIndex;

        unlocked = MissionUtils.IsWorldUnlocked(world);

        uiSfx.audioClip = unlocked ? unlockedSfx : lockedSfx;
        unlockedContainer.SetActive(unlocked);

        // Planet unlocked
        if (unlocked)
        {
            int collected = MissionUtils.TotalStarsAcquiredInWorld(world);
            int total = MissionUtils.TotalStarsInWorld(world);
            // NGUI colour markup tints only the collected count, giving text such as "3 / 9".
            progressLabel.text = string.Format("[ffd800]{0}[-] / {1}", collected, total);

            // Objectives show only while stars remain and planetary achievements are enabled.
            bool showObjectives = (collected < total)
                && ClientDataModel.current.IsAchievementEnabled(AchievementType.PLANETARY_ACHIEVEMENT);

            objectivesContainer.SetActive(showObjectives);

            comingSoonContainer.SetActive(false);
            lockedContainer.SetActive(false);
        }
        // Planet locked
        else
        {
            progressLabel.text = string.Empty;
            objectivesContainer.SetActive(false);

            // A locked world that is not playable shows "coming soon"; a locked playable one shows
            // the lock.
            var isComingSoon = !world.playable;

            comingSoonContainer.SetActive(isComingSoon);
            lockedContainer.SetActive(!isComingSoon);
        }

        // A recently unlocked planet starts with the locked look so the animation can reveal the
        // unlocked state.
        if (recentlyUnlocked)
        {
            lockedContainer.SetActive(true);
            unlockedContainer.SetActive(false);
        }

        StartCoroutine(ConfigureCoroutine(world, recentlyUnlocked));
    }

    IEnumerator ConfigureCoroutine(WorldDM world, bool recentlyUnlocked)
    {
        //planet
        yield return StartCoroutine(
            planetProxy.ChangeAssetCoroutine(world.planetAssetName, world.planetBundle, planetProxy.gameObject.layer, true));

        // Updte the position so the planet animation can start from there
        if (planetProxy.Prefab != null)
        {
            // Moves the main container onto the loaded planet prefab's position.
            mainContainer.transform.localPosition = planetProxy.Prefab.transform.localPosition;
        }

        if (recentlyUnlocked)
        {
            StartCoroutine(ShowRecentlyUnlockedAnimation());
        }
    }

    public void ConfigureEvent(SWTDEventDM eventDM, AssetScreenDM eventScreenDM)
    {
        StopAllCoroutines();

        worldDM = null;

        // Event list
        planetProxy.gameObject.SetActive(false);
        eventProxy.gameObject.SetActive(true);
        mainContainer.SetActive(false);

        // Any event state other than COMING_SOON counts as unlocked.
        unlocked = (eventDM.state != SWTDEventState.COMING_SOON);

        uiSfx.audioClip = unlocked ? unlockedSfx : lockedSfx;

        // Without a screen model no asset is loaded, and the item stays in event mode.
        if (eventScreenDM == null)
        {
            return;
        }

        StartCoroutine(ConfigureEventCoroutine(eventDM, eventScreenDM));
    }

    IEnumerator ConfigureEventCoroutine(SWTDEventDM eventDM, AssetScreenDM eventScreenDM)
    {
        yield return StartCoroutine(eventProxy.ChangeAssetCoroutine(eventScreenDM.assetName, eventScreenDM.bundleId, -1, true));

        if (eventProxy.Prefab != null)
        {
            var item = eventProxy.Prefab.GetComponent<EventSelectionListItemController>();

            if (item != null)
            {
                item.Configure(eventDM);
            }
        }
    }

    IEnumerator ShowRecentlyUnlockedAnimation()
    {
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(0.2f)); // wait for resolution change sorting order to take effect
        lockedContainer.SetActive(false);
        comingSoonContainer.SetActive(false);
        unlockedContainer.SetActive(true);
        unlockAnimationContainer.SetActive(true);

        // Clears the profile's new-unlock marker once the animation is shown.
        UserProfileManager.instance.RemoveNewPlanetUnlocked();
    }

    public void OnClickAction()
    {
        if (unlocked)
        {
            // Send select planet
            if (onClickAction != null)
            {
                onClickAction(worldDM);
            }
        }
        else if (worldDM != null)
        {
            // A missing prerequisite world puts an empty string in the message.
            var prereq = ClientDataModel.current.worldsDM.TryGetValue(worldDM.prerequisite_WorldId);
            string title = AppLocalization.instance.Get("planet_locked_title");
            string msg = AppLocalization.instance.Get("planet_locked_body");
            msg = string.Format(msg, worldDM.name, prereq == null ? string.Empty : prereq.name);
            PopupManager.ShowPopup(PopupDataModel.Ok(title, msg, SceneRegistry.GenericPopUpScene));
        }
    }
}
