using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;
using UnityEngine;

/// <summary>
/// Makes the battle's entities (heroes, enemies, towers, spawns and drones) and keeps the list of
/// those alive on the map. Each entity is built on the entity template, placed under its mission
/// container, configured from its data, registered and only then announced and handed back.
/// </summary>
public class EntityFactory : DisposableSingleton<EntityFactory>
{
	public enum EFFECT_TYPE
	{
		UPGRADING,
		SELLING,
		SPAWN_UPGRADE
	}

	public class CreateEnemyParams
	{
		public EnemyDM enemyDM;
		public int level = 1;

		/// <summary>
		/// The spline the enemy walks; null for enemies that find their own way (arena).
		/// </summary>
		public UniSplineComponent path;

		/// <summary>
		/// How far along the path the enemy starts, for enemies born where another one walked.
		/// </summary>
		public float a_traveledDistance;

		/// <summary>
		/// Where the enemy appears; left unset, it appears where its walk puts it.
		/// </summary>
		public Vector2? position2D;

		public bool isFirstOfSubwave;

		/// <summary>
		/// Seconds before the enemy retreats; zero or less gives no retreat timer.
		/// </summary>
		public float retreatTimer = -1f;

		public string missionWaveId;
		public string missionSubWaveId;
		public bool createdFromSkill;
	}

	public class CreateSpawnParams
	{
		public SpawnEntityDM spawnDM;

		/// <summary>
		/// The spawner tower's data, for spawns that guard a tower.
		/// </summary>
		public TowerDM towerDM;

		public int level = 1;

		/// <summary>
		/// Seconds the spawn lives; zero or less, its owner decides when it goes.
		/// </summary>
		public float lifeTimeSeconds;

		public Vector2 position2D;
		public EntityType casterEntityType;
		public IInteracterDM casterEntityDM;
		public InteracterEntity casterEntityReference;
	}

	/// <summary>
	/// The frame every entity is built on; without one a bare object is used and its
	/// EntityPrefabBehaviour makes the parts.
	/// </summary>
	public GameObject entityPrefab;

	public GameObject upgradingHaloPrefab;
	public GameObject sellingHaloPrefab;
	public GameObject spawnUpgradeHaloPrefab;

	/// <summary>
	/// Mission seconds a halo plays before its callback runs.
	/// </summary>
	public float haloEffectDuration = 1f;

	public event Action<EnemyEntity> OnEnemySpawned;
	public event Action<SpawnEntity> OnSpawnSpawned;
	public event Action<TowerEntity> OnTowerBuilt;

	/// <summary>
	/// Raised with the number of heroes on the map each time a hero comes or goes.
	/// </summary>
	public event Action<int> onHeroesCounterUpdated;

	private readonly List<Entity> _entities = new List<Entity>();
	private int pendingEnemies;

	/// <summary>
	/// Every entity on the map, in the order they arrived.
	/// </summary>
	public List<Entity> entities
	{
		get { return _entities; }
	}

	public List<CharacterEntity> characters
	{
		get { return GetEntities<CharacterEntity>(); }
	}

	public List<HeroEntity> heroes
	{
		get { return GetEntities<HeroEntity>(); }
	}

	public List<TowerEntity> towers
	{
		get { return GetEntities<TowerEntity>(); }
	}

	public List<DebrisEntity> debrisEntities
	{
		get { return GetEntities<DebrisEntity>(); }
	}

	public List<CharacterEntity> playerSideCharacters
	{
		get { return characters.FindAll(c => c.team == Entity.TEAM.PLAYER); }
	}

	public int enemiesCounter
	{
		get { return GetEntities<EnemyEntity>().Count; }
	}

	public int heroesCounter
	{
		get { return GetEntities<HeroEntity>().Count; }
	}

	/// <summary>
	/// True while an enemy that was asked for is still being made.
	/// </summary>
	public bool hasPendingEnemies
	{
		get { return pendingEnemies > 0; }
	}

	#region Heroes
	public void CreateHero(ChampionInstance championInstance, Vector2 position2D, Action<HeroEntity> cb)
	{
		StartCoroutine(CreateHeroCoroutine(championInstance, position2D, cb));
	}

	private IEnumerator CreateHeroCoroutine(ChampionInstance championInstance, Vector2 position2D, Action<HeroEntity> cb)
	{
		HeroEntity hero = championInstance.championDM.championClass == ChampionClass.WARRIOR
			? NewEntity<WarriorHeroEntity>(championInstance.championDM.id, HeroesContainer())
			: NewEntity<HeroEntity>(championInstance.championDM.id, HeroesContainer());
		hero.position2D = position2D;

		yield return StartCoroutine(hero.ConfigureCoroutine(championInstance, position2D));
		if (hero == null)
		{
			yield break;
		}
		CreateSkills(hero);

		Register(hero);

		UIManager uiManager = FindObjectOfType<UIManager>();
		if (uiManager != null)
		{
			uiManager.HeroCreatedHandler(hero);
		}

		if (cb != null)
		{
			cb(hero);
		}
	}
	#endregion

	#region Enemies
	public void CreateEnemy(CreateEnemyParams enemyParams, Action<EnemyEntity> cb)
	{
		pendingEnemies++;
		StartCoroutine(CreateEnemyCoroutine(NewEntity<EnemyEntity>(enemyParams.enemyDM.id, EnemiesContainer()), enemyParams, cb));
	}

	/// <summary>
	/// A dummy walks where it is told and falls after as many hits as the definition's hp.
	/// </summary>
	public void CreateDummyEnemy(EnemyDM enemyDM, TheaterController.DummyEnemyDef dummyDef, Action<DummyEnemyEntity> cb)
	{
		CreateEnemyParams enemyParams = new CreateEnemyParams();
		enemyParams.enemyDM = enemyDM;
		enemyParams.level = 1;

		pendingEnemies++;
		DummyEnemyEntity dummy = NewEntity<DummyEnemyEntity>(enemyDM.id, EnemiesContainer());
		StartCoroutine(CreateEnemyCoroutine(dummy, enemyParams, enemy =>
		{
			dummy.currentHp = dummyDef.hp;
			if (cb != null)
			{
				cb(dummy);
			}
		}));
	}

	private IEnumerator CreateEnemyCoroutine<T>(T enemy, CreateEnemyParams enemyParams, Action<T> cb) where T : EnemyEntity
	{
		if (enemyParams.position2D.HasValue)
		{
			enemy.position2D = enemyParams.position2D.Value;
		}

		yield return StartCoroutine(enemy.ConfigureCoroutine(enemyParams));
		pendingEnemies--;

		if (enemy == null)
		{
			yield break;
		}
		CreateSkills(enemy);

		if (enemyParams.a_traveledDistance > 0 && enemy.walkModule != null)
		{
			enemy.walkModule.traveledDistance = enemyParams.a_traveledDistance;
		}

		Register(enemy);

		// The rule book gives the enemy its behaviour here, which the retreat timer needs.
		if (OnEnemySpawned != null)
		{
			OnEnemySpawned(enemy);
		}

		if (enemyParams.retreatTimer > 0)
		{
			enemy.SetRetreatTimer(enemyParams.retreatTimer);
		}

		if (cb != null)
		{
			cb(enemy);
		}
	}
	#endregion

	#region Towers
	/// <summary>
	/// A tower from the spot's prebuilt data takes that data's price and rules before it is
	/// configured, so it isn't counted as built by the player.
	/// </summary>
	public void CreateTower(TowerInstance towerInstance, Vector2 position2D, PreBuiltEntityDM preBuiltEntityDM, Action<TowerEntity> cb)
	{
		StartCoroutine(CreateTowerCoroutine(towerInstance, position2D, preBuiltEntityDM, cb));
	}

	public AsyncResult<TowerEntity> CreateTowerAsync(TowerInstance towerInstance, Vector2 position2D)
	{
		AsyncResult<TowerEntity> result = new AsyncResult<TowerEntity>();
		CreateTower(towerInstance, position2D, null, tower =>
		{
			result.value = tower;
			result.isDone = true;
		});
		return result;
	}

	private IEnumerator CreateTowerCoroutine(TowerInstance towerInstance, Vector2 position2D, PreBuiltEntityDM preBuiltEntityDM, Action<TowerEntity> cb)
	{
		TowerDM towerDM = towerInstance.towerDM;
		TowerEntity tower;
		if (towerDM.towerType == TowerType.SPAWNER)
		{
			tower = NewEntity<SpawnerTowerEntity>(towerDM.id, TowersContainer());
		}
		else if (towerDM.towerType == TowerType.MULTITARGETRANGE)
		{
			tower = NewEntity<MultiTargetRangeTowerEntity>(towerDM.id, TowersContainer());
		}
		else if (towerDM.towerClass == TowerClass.SUPPORT)
		{
			tower = NewEntity<SupportTowerEntity>(towerDM.id, TowersContainer());
		}
		else
		{
			tower = NewEntity<RangeTowerEntity>(towerDM.id, TowersContainer());
		}
		tower.position2D = position2D;

		if (preBuiltEntityDM != null)
		{
			tower.ConfigureFromTowerSpot(preBuiltEntityDM);
		}

		yield return StartCoroutine(tower.ConfigureCoroutine(towerInstance));
		if (tower == null)
		{
			yield break;
		}

		Register(tower);

		if (OnTowerBuilt != null)
		{
			OnTowerBuilt(tower);
		}

		if (cb != null)
		{
			cb(tower);
		}
	}
	#endregion

	#region Spawns
	public void CreateSpawn(CreateSpawnParams spawnParams, Action<SpawnEntity> cb)
	{
		SpawnEntity spawn = NewEntity<SpawnEntity>(spawnParams.spawnDM.id, SpawnsContainer());
		StartCoroutine(CreateSpawnCoroutine(spawn, spawnParams, spawn.ConfigureCoroutine(spawnParams.spawnDM, spawnParams.level, spawnParams.lifeTimeSeconds, spawnParams.towerDM), cb));
	}

	/// <summary>
	/// The drone circles its caster, starting at the given angle (in radians) around it.
	/// </summary>
	public void CreateDrone(CreateSpawnParams spawnParams, float initialOffsetAngleRad, Action<DroneEntity> cb)
	{
		DroneEntity drone = NewEntity<DroneEntity>(spawnParams.spawnDM.id, SpawnsContainer());
		Entity owner = spawnParams.casterEntityReference;
		if (owner != null)
		{
			spawnParams.position2D = owner.position2D;
		}
		IEnumerator configure = drone.ConfigureCoroutine(spawnParams.spawnDM, owner, spawnParams.level, spawnParams.lifeTimeSeconds, initialOffsetAngleRad);
		StartCoroutine(CreateSpawnCoroutine(drone, spawnParams, configure, cb));
	}

	private IEnumerator CreateSpawnCoroutine<T>(T spawn, CreateSpawnParams spawnParams, IEnumerator configure, Action<T> cb) where T : SpawnEntity
	{
		// The caster decides the spawn's team, so it is known before the spawn is configured.
		spawn.casterEntityType = spawnParams.casterEntityType;
		spawn.casterEntityDM = spawnParams.casterEntityDM;
		spawn.casterEntityReference = spawnParams.casterEntityReference;
		spawn.position2D = spawnParams.position2D;

		yield return StartCoroutine(configure);
		if (spawn == null)
		{
			yield break;
		}

		Register(spawn);

		if (OnSpawnSpawned != null)
		{
			OnSpawnSpawned(spawn);
		}

		if (cb != null)
		{
			cb(spawn);
		}
	}
	#endregion

	#region Effects
	/// <summary>
	/// Plays the halo of an upgrade, a sale or a spawn's arrival at the position and calls cb once
	/// it has played.
	/// </summary>
	public void CreateHaloEffect(Vector2 position2D, EFFECT_TYPE effectType, Action cb)
	{
		StartCoroutine(CreateHaloEffectCoroutine(position2D, effectType, cb));
	}

	private IEnumerator CreateHaloEffectCoroutine(Vector2 position2D, EFFECT_TYPE effectType, Action cb)
	{
		GameObject haloPrefab = null;
		switch (effectType)
		{
		case EFFECT_TYPE.UPGRADING:
			haloPrefab = upgradingHaloPrefab;
			break;
		case EFFECT_TYPE.SELLING:
			haloPrefab = sellingHaloPrefab;
			break;
		case EFFECT_TYPE.SPAWN_UPGRADE:
			haloPrefab = spawnUpgradeHaloPrefab;
			break;
		}

		if (haloPrefab != null)
		{
			MissionController missionController = FindObjectOfType<MissionController>();
			AsyncResult<PrefabProxy> halo = Singleton<AssetFactory>.instance.LoadAsset(new AssetFactory.AssetFactoryParams
			{
				prefabGameObject = haloPrefab,
				parent = missionController != null ? missionController.particlesContainer : null,
				timeForSelfDestruct = haloEffectDuration
			});
			yield return StartCoroutine(halo.WaitForCompletition());
			if (halo.value != null)
			{
				halo.value.transform.position = VectorUtils.GetEntityPosition3D(position2D);
			}
		}

		yield return StartCoroutine(Singleton<MiniGameRealTime>.instance.Wait(haloEffectDuration));

		if (cb != null)
		{
			cb();
		}
	}
	#endregion

	/// <summary>
	/// Takes an entity off the map's list (it died, escaped or was sold); it is no longer counted
	/// nor found by others.
	/// </summary>
	public void RemoveEntity(Entity entity)
	{
		if (!_entities.Remove(entity))
		{
			return;
		}

		if (entity is HeroEntity)
		{
			NotifyHeroesCounter();
		}
	}

	/// <summary>
	/// Stops every entity where it is, for when the scene is left: none acts again.
	/// </summary>
	public void PutAllEntitiesToSleep()
	{
		foreach (Entity entity in _entities)
		{
			if (entity != null)
			{
				entity.StopAllCoroutines();
				entity.enabled = false;
			}
		}
		StopAllCoroutines();
	}

	private void Register(Entity entity)
	{
		_entities.RemoveAll(e => e == null);
		if (_entities.Contains(entity))
		{
			return;
		}

		_entities.Add(entity);
		entity.hasLoaded = true;

		CharacterDisplayFactory characterDisplayFactory = FindObjectOfType<CharacterDisplayFactory>();
		if (characterDisplayFactory != null && entity.characterDisplay == null)
		{
			characterDisplayFactory.CreateCharacterDisplay(entity);
		}

		if (entity is HeroEntity)
		{
			NotifyHeroesCounter();
		}
	}

	private void NotifyHeroesCounter()
	{
		if (onHeroesCounterUpdated != null)
		{
			onHeroesCounterUpdated(heroesCounter);
		}
	}

	private List<T> GetEntities<T>() where T : Entity
	{
		List<T> result = new List<T>();
		foreach (Entity entity in _entities)
		{
			T typed = entity as T;
			if (typed != null)
			{
				result.Add(typed);
			}
		}
		return result;
	}

	private T NewEntity<T>(string entityName, Transform container) where T : Entity
	{
		GameObject entityObject = entityPrefab != null
			? Instantiate(entityPrefab) as GameObject
			: new GameObject();
		entityObject.name = string.Format("{0} [{1}]", typeof(T).Name, entityName);
		entityObject.transform.parent = container;
		entityObject.transform.localScale = Vector3.one;
		entityObject.SetActive(true);

		if (entityObject.GetComponent<EntityPrefabBehaviour>() == null)
		{
			entityObject.AddComponent<EntityPrefabBehaviour>();
		}
		return entityObject.AddComponent<T>();
	}

	/// <summary>
	/// A character's skills from its data, each under its skills container; the first is the one
	/// its player fires (activeSkill).
	/// </summary>
	private static void CreateSkills(InteracterEntity entity)
	{
		List<SkillDM> skills = entity.allSkillsDM;
		if (skills == null)
		{
			return;
		}
		foreach (SkillDM skillDM in skills)
		{
			if (skillDM != null)
			{
				DisposableSingleton<SkillFactory>.instance.CreateSkill(entity, skillDM);
			}
		}
	}

	private static Transform HeroesContainer()
	{
		MissionController missionController = FindObjectOfType<MissionController>();
		return missionController != null ? missionController.heroesContainer : null;
	}

	private static Transform EnemiesContainer()
	{
		MissionController missionController = FindObjectOfType<MissionController>();
		return missionController != null ? missionController.enemiesContainer : null;
	}

	private static Transform TowersContainer()
	{
		MissionController missionController = FindObjectOfType<MissionController>();
		return missionController != null ? missionController.towersContainer : null;
	}

	private static Transform SpawnsContainer()
	{
		MissionController missionController = FindObjectOfType<MissionController>();
		return missionController != null ? missionController.spawnsContainer : null;
	}
}
