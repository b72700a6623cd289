/*
 * Drives the arena event HUD and keeps a running count of event points. Initialize resets the
 * labels and frenzy indicators, configures the buttons, and subscribes to frenzy activation and to
 * the end of the minigame. Each enemy death worth points starts an asynchronously loaded drop
 * effect at the enemy and adds its points. Every change to the count is copied into the minigame
 * report gatherer and announced through onEventPointsUpdated. Initialize must be called before
 * enemy deaths are handled, because it configures the frenzy bar that the drop effect checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UIArenaEventStuff
{
	public GameObject mainContainer;

	public GameObject wavesContainer;

	public UILabel wavesLabel;

	public ForceFactionUIController wavesIconIndicator;

	public HeroIconSelectorUIManager heroIconSelectorUIManager;

	public SelectAllHeroesButtonBehaviour selectAllHeroesButton;

	public ArenaUpgradeChampionsButtonBehaviour arenaUpgradeChampionButton;

	public FrenzyBarController frenzyBarController;

	public GameObject eventPointsContainer;

	public GameObject eventPointsFrenzyOn;

	public GameObject eventPointsFrenzyOff;

	public UILabel[] eventPointsLabels;

	public GameObject frenzyBarContainer;

	public UISprite frenzyBarSprite;

	public GameObject lowerFrenzyIndicator;

	public GameObject upperFrenzyIndicator;

	public GameObject rightFrenzyIndicator;

	public GameObject leftFrenzyIndicator;

	public GameObject normalEpPointsEffect;

	public GameObject frenzyEpPointsEffect;

	private int _eventPoints;

	/// <summary>
	/// The setter copies the new value into the report gatherer, so both the incremental path and
	/// SetEventPointsLabel keep the report in step.
	/// </summary>
	private int eventPoints
	{
		get
		{
			return this._eventPoints;
		}
		set
		{
			this._eventPoints = value;
			DisposableSingleton<MiniGameManager>.instance.reportGatherer.eventPointsTotal = this._eventPoints;
		}
	}

	/// <summary>
	/// Raised with the running total after each change, not with the delta.
	/// </summary>
	public event UIArenaEventStuff.EventPointsUpdatedHandler onEventPointsUpdated;

	public void Initialize()
	{
		this.DisplayFrenzyIndicator(false);
		this.UpdateEventPointsLabel("0");
		this.selectAllHeroesButton.Configure();
		this.arenaUpgradeChampionButton.Configure();
		this.frenzyBarController.Configure();
		this.frenzyBarController.onActivate += new FrenzyBarController.onActivateHandler(this.DisplayFrenzyIndicator);
		DisposableSingleton<MiniGameManager>.instance.onMinigameFinished += new MiniGameManager.MinigameStartedHandler(this.HandleOnMinigameFinished);
		// The select-all button shows only when the deck has two or more heroes. A null deck hides
		// it.
		if (DisposableSingleton<Arsenal>.instance.currentDeck != null && DisposableSingleton<Arsenal>.instance.currentDeck.Count >= 2)
		{
			this.selectAllHeroesButton.gameObject.SetActive(true);
		}
		else
		{
			this.selectAllHeroesButton.gameObject.SetActive(false);
		}
	}

	private void HandleOnMinigameFinished()
	{
		this.DisplayFrenzyIndicator(false);
		// Forces the frenzy indicators off and stops later frenzy activations from turning them
		// back on.
		this.frenzyBarController.onActivate -= new FrenzyBarController.onActivateHandler(this.DisplayFrenzyIndicator);
	}

	public void ShowContent(bool activeState)
	{
		// When a main container is assigned, toggling it alone covers everything. Otherwise each
		// piece is toggled individually.
		if (this.mainContainer != null)
		{
			this.mainContainer.SetActive(activeState);
			return;
		}
		this.wavesContainer.SetActive(activeState);
		this.wavesLabel.gameObject.SetActive(activeState);
		this.wavesIconIndicator.gameObject.SetActive(activeState);
		this.heroIconSelectorUIManager.gameObject.SetActive(activeState);
		this.arenaUpgradeChampionButton.gameObject.SetActive(activeState);
		this.eventPointsContainer.SetActive(activeState);
		this.frenzyBarContainer.SetActive(activeState);
		this.frenzyBarSprite.gameObject.SetActive(activeState);
	}

	public void EnemyDeathHandler(InteracterEntity interacter)
	{
		EnemyEntity enemyEntity = interacter as EnemyEntity;
		if (enemyEntity == null)
		{
			return;
		}
		int arenaEventPoints = enemyEntity.arenaEventPoints;
		// Enemies worth zero or negative points produce no effect and leave the count unchanged.
		if (arenaEventPoints > 0)
		{
			DisposableSingleton<UIManager>.instance.StartCoroutine(this.ShowEpDropEffect(enemyEntity.position2D));
			this.UpdateEventPointsLabel(arenaEventPoints);
		}
	}

	private IEnumerator ShowEpDropEffect(Vector2 position2D)
	{
		GameObject epDropToShow = null;
		// The effect variant reflects whether frenzy is available at the moment of death, not when
		// loading finishes.
		if (this.frenzyBarController.isFrenzyAvailable)
		{
			epDropToShow = this.frenzyEpPointsEffect;
		}
		else
		{
			epDropToShow = this.normalEpPointsEffect;
		}
		AsyncResult<PrefabProxy> asyncInstantiation = BridaFen.Common.Singleton.Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams
		{
			prefabGameObject = epDropToShow,
			parent = DisposableSingleton<MissionController>.instance.particlesContainer
		});
		// The instance is positioned only after the asynchronous load has completed, converting
		// the enemy's 2D position to 3D.
		yield return DisposableSingleton<UIManager>.instance.StartCoroutine(asyncInstantiation.WaitForCompletition());
		asyncInstantiation.value.gameObject.transform.position = VectorUtils.GetEntityPosition3D(position2D);
		if (epDropToShow != null)
		{
			// Init runs only when the loaded prefab carries an EPDropParticlesBehaviour.
			EPDropParticlesBehaviour epDropBehaviour = asyncInstantiation.value.Prefab.GetComponent<EPDropParticlesBehaviour>();
			if (epDropBehaviour != null)
			{
				epDropBehaviour.Init();
			}
		}
		yield break;
	}

	private void UpdateEventPointsLabel(string text)
	{
		for (int i = 0; i < this.eventPointsLabels.Length; i++)
		{
			this.eventPointsLabels[i].text = text;
		}
	}

	private void UpdateEventPointsLabel(int deltaEventPoints)
	{
		// Points dropped during the special wave are discarded: the count, label and event are all
		// left untouched.
		if (DisposableSingleton<MiniGameManager>.instance.model.specialWaveId == DisposableSingleton<MissionController>.instance.currentWave.waveDM.id)
		{
			return;
		}
		this.eventPoints += deltaEventPoints;
		// The label shows the arena total reported by MiniGameManager rather than this local
		// count. The two can differ if the manager adds points from other sources.
		this.UpdateEventPointsLabel(DisposableSingleton<MiniGameManager>.instance.GetTotalEventPointsArena().ToString());
		if (this.onEventPointsUpdated != null)
		{
			this.onEventPointsUpdated(this.eventPoints);
		}
	}

	/// <summary>
	/// Replaces the count outright. Unlike the delta path, it ignores the special wave and shows
	/// the local value on the label.
	/// </summary>
	public void SetEventPointsLabel(int _eventPoints)
	{
		this.eventPoints = _eventPoints;
		this.UpdateEventPointsLabel(this.eventPoints.ToString());
		if (this.onEventPointsUpdated != null)
		{
			this.onEventPointsUpdated(this.eventPoints);
		}
	}

	public void DisplayFrenzyIndicator(bool shouldDisplay)
	{
		// The on and off markers are complementary, and the four edge indicators follow
		// shouldDisplay.
		this.eventPointsFrenzyOn.SetActive(shouldDisplay);
		this.eventPointsFrenzyOff.SetActive(!shouldDisplay);
		List<GameObject> list = new List<GameObject>();
		list.Add(this.lowerFrenzyIndicator);
		list.Add(this.upperFrenzyIndicator);
		list.Add(this.leftFrenzyIndicator);
		list.Add(this.rightFrenzyIndicator);
		foreach (GameObject current in list)
		{
			current.SetActive(shouldDisplay);
		}
	}

	public delegate void EventPointsUpdatedHandler(int eventPoints);
}
