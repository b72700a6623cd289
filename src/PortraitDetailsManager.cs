using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// A champion's portrait card: the champion's image, loaded into championIconProxy, with the details
/// the ShowOptions ask for (stars, level, name, title, stats, skill level). Tapping the card runs the
/// click action given with the details, if any.
/// </summary>
public class PortraitDetailsManager : MonoBehaviour
{
	/// <summary>
	/// The image of the champion the card shows: the square portrait, the cropped meta-game figure, or
	/// the bust (the whole meta-game figure).
	/// </summary>
	public enum ImageType
	{
		Portrait,
		MetaCropped,
		BUST
	}

	/// <summary>
	/// Which details the card shows. The Config values are the sets the screens use: a list slot, the
	/// store, the end of a mission and the collection's detail views.
	/// </summary>
	[Flags]
	public enum ShowOptions
	{
		None = 0,
		Stars = 1,
		Levels = 2,
		Name = 4,
		Title = 8,
		SkillLVL = 16,
		BarrelRollStats = 32,
		MilleniumStats = 64,

		PortraitConfig = Stars | Levels,
		StoreConfig = Stars | Name | Title,
		MiniGamePortraitConfig = Stars,
		MetaConfig = Stars | Levels | Name | Title
	}

	/// <summary>
	/// One layout of the champion's attack and hit points.
	/// </summary>
	[Serializable]
	public struct StatsContents
	{
		public GameObject container;
		public UILabel attackLabel;
		public UILabel hpLabel;

		public void SetState(bool show, ChampionInstance instance)
		{
			show = show && instance != null;
			if (container != null)
			{
				container.SetActive(show);
			}
			if (show)
			{
				attackLabel.text = instance.attack.ToString();
				hpLabel.text = instance.hp.ToString();
			}
		}
	}

	/// <summary>
	/// Where a new card's prefab is found in Resources, one per image type.
	/// </summary>
	public const string prefabsPath = "PortraitDetails/";

	public PrefabProxy championIconProxy;

	public GameObject[] stars;
	public UILabel levelLabel;
	public UILabel nameLabel;
	public UILabel titleLabel;
	public UILabel skillLevelLabel;
	public StatsContents barrelRollStats;
	public StatsContents milleniumStats;

	public GameObject levelUpEffect;
	public GameObject rarityUpgradeEffect;
	public float effectDuration = 1f;

	private Action onClick;
	private Coroutine levelUpCoroutine;

	void Awake()
	{
		EnsureIconProxy();
		SetEffectActive(levelUpEffect, false);
		SetEffectActive(rarityUpgradeEffect, false);
	}

	/// <summary>
	/// Makes a card of the image type under parent, with the details of the champion (and of the
	/// player's instance of it, if the player owns it). The image itself is loaded by
	/// LoadChampionPortrait. Returns null for a champion id the data model does not know.
	/// </summary>
	public static PortraitDetailsManager LoadNewPortraitDetails(ImageType imageType, string championId, GameObject parent, ShowOptions options)
	{
		ChampionDM championDM = ClientDataModel.current.championsDM.TryGetValue(championId);
		if (championDM == null)
		{
			Log.Error("PortraitDetailsManager: no champion with id {0}", championId);
			return null;
		}

		PortraitDetailsManager prefab = Resources.Load<PortraitDetailsManager>(prefabsPath + imageType);
		if (prefab == null)
		{
			Log.Error("PortraitDetailsManager: no portrait prefab for {0}", imageType);
			return null;
		}

		PortraitDetailsManager manager = Instantiate(prefab) as PortraitDetailsManager;
		parent.transform.MakeChild(manager.transform, parent.layer);
		manager.gameObject.SetActive(true);

		ChampionInstance instance = Singleton<UserProfileManager>.instance.userProfile.champions.Values.FirstOrDefault(c => c.championId == championId);
		manager.SetDetails(new ChampionCollectionController.Structs.ChampionInfo()
		{
			championDM = championDM,
			championInstance = instance
		}, options);
		return manager;
	}

	/// <summary>
	/// As LoadNewPortraitDetails, handing the card to onLoaded once it has run its first frame. For an
	/// unknown champion onLoaded is not called.
	/// </summary>
	public static IEnumerator LoadPortraitDetailsCoroutine(ImageType imageType, string championId, GameObject parent, ShowOptions options, Action<PortraitDetailsManager> onLoaded)
	{
		PortraitDetailsManager manager = LoadNewPortraitDetails(imageType, championId, parent, options);
		if (manager == null)
		{
			yield break;
		}

		yield return null;

		if (onLoaded != null)
		{
			onLoaded(manager);
		}
	}

	/// <summary>
	/// Shows the details the options ask for and hides the others. Details of the player's instance
	/// (level, stats, skill level) are hidden for a champion the player does not own; its stars are
	/// those of the rarity it starts with.
	/// </summary>
	public void SetDetails(ChampionCollectionController.Structs.ChampionInfo info, ShowOptions options, Action onClickAction = null)
	{
		onClick = onClickAction;
		EnsureIconProxy();

		ChampionDM championDM = info.championDM;
		ChampionInstance instance = info.championInstance;

		gameObject.SetForceSide(championDM.forceSide);

		bool showStars = (options & ShowOptions.Stars) != 0;
		int rarityLevel = instance != null ? instance.rarityLevel : (championDM.startingRarityDM != null ? championDM.startingRarityDM.rarityLevel : 0);
		SetStars(showStars ? rarityLevel : 0);

		bool showLevels = (options & ShowOptions.Levels) != 0 && instance != null;
		if (levelLabel != null)
		{
			levelLabel.gameObject.SetActive(showLevels);
			if (showLevels)
			{
				levelLabel.text = instance.level.ToString();
			}
		}

		if (nameLabel != null)
		{
			nameLabel.gameObject.SetActive((options & ShowOptions.Name) != 0);
			nameLabel.text = championDM.name;
		}

		if (titleLabel != null)
		{
			titleLabel.gameObject.SetActive((options & ShowOptions.Title) != 0);
			titleLabel.text = championDM.championClassName;
		}

		bool showSkillLevel = (options & ShowOptions.SkillLVL) != 0 && instance != null;
		if (skillLevelLabel != null)
		{
			skillLevelLabel.gameObject.SetActive(showSkillLevel);
			if (showSkillLevel)
			{
				// The champion's skill grows with its rarity.
				skillLevelLabel.text = instance.rarityLevel.ToString();
			}
		}

		barrelRollStats.SetState((options & ShowOptions.BarrelRollStats) != 0, instance);
		milleniumStats.SetState((options & ShowOptions.MilleniumStats) != 0, instance);
	}

	/// <summary>
	/// Loads the champion's image of the type into championIconProxy. With setLayer the image takes the
	/// layer of the container the card sits in, so that container's camera draws it.
	/// </summary>
	public IEnumerator LoadChampionPortrait(ChampionDM championDM, ImageType imageType, bool setLayer = false)
	{
		string assetName;
		switch (imageType)
		{
			case ImageType.MetaCropped:
				assetName = championDM.croppedMetaGameAsset;
				break;
			case ImageType.BUST:
				assetName = championDM.metaGameAsset;
				break;
			default:
				assetName = championDM.portraitAssetName;
				break;
		}

		int layer = -1;
		if (setLayer)
		{
			layer = transform.parent != null ? transform.parent.gameObject.layer : gameObject.layer;
		}

		yield return StartCoroutine(championIconProxy.ChangeAssetCoroutine(assetName, championDM.metaGameBundleId, layer));
	}

	/// <summary>
	/// Plays the level-up effect over the card for effectDuration seconds.
	/// </summary>
	public void ShowLevelUpEffect()
	{
		if (levelUpCoroutine != null)
		{
			StopCoroutine(levelUpCoroutine);
		}
		levelUpCoroutine = StartCoroutine(PlayEffect(levelUpEffect, null));
	}

	/// <summary>
	/// Plays the rarity-upgrade effect, then lights the stars of the new rarity and calls onFinished.
	/// </summary>
	public void ShowRarityUpgradeEffect(int rarityLevel, Action onFinished)
	{
		StartCoroutine(PlayEffect(rarityUpgradeEffect, () =>
		{
			SetStars(rarityLevel);
			if (onFinished != null)
			{
				onFinished();
			}
		}));
	}

	/// <summary>
	/// Called by NGUI when the card is tapped.
	/// </summary>
	void OnClick()
	{
		if (onClick != null)
		{
			onClick();
		}
	}

	private IEnumerator PlayEffect(GameObject effect, Action onFinished)
	{
		SetEffectActive(effect, false);
		SetEffectActive(effect, true);
		yield return new WaitForSeconds(effectDuration);
		SetEffectActive(effect, false);

		if (onFinished != null)
		{
			onFinished();
		}
	}

	/// <summary>
	/// Star i is lit when i is below the rarity level, so level 3 lights stars 0 to 2.
	/// </summary>
	private void SetStars(int rarityLevel)
	{
		if (stars == null)
		{
			return;
		}
		for (int i = 0; i < stars.Length; i++)
		{
			if (stars[i] != null)
			{
				stars[i].SetActive(i < rarityLevel);
			}
		}
	}

	/// <summary>
	/// A card made without its icon proxy gets one as its first child.
	/// </summary>
	private void EnsureIconProxy()
	{
		if (championIconProxy == null)
		{
			GameObject icon = new GameObject("ChampionIcon");
			transform.MakeChild(icon.transform, gameObject.layer);
			icon.AddComponent<PrefabInflator>();
			championIconProxy = icon.AddComponent<PrefabProxy>();
		}
	}

	private static void SetEffectActive(GameObject effect, bool active)
	{
		if (effect != null)
		{
			effect.SetActive(active);
		}
	}
}
