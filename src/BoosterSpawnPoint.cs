/*
 * Runs an arena power-up that a hero can pick up. SetPowerUp builds a skill from the power-up's
 * skill id, loads its visual and marks the point active. Configure adds a trigger sphere and
 * subscribes to hero contact and to the arena timer. When an active point is touched by a hero
 * while arena time remains, it casts the skill, deactivates itself and reports the pickup. A
 * static counter shared by all instances tracks how many points are active, and it changes only
 * through the isActive setter.
 */
using System.Collections.Generic;
using UnityEngine;


public class BoosterSpawnPoint : MonoBehaviour 
{
	const string powerUpAnimatorBool = "Active";
	/// <summary>
	/// Shared across every booster point and changed only through the isActive setter.
	/// </summary>
	public static int activeBoostersQuantity;
	
	public float radius;
	bool _isActive;
	public PrefabProxy powerUpPrefabProxy;

	public SphereCollider _collider { get; private set; }
	public SimpleColliderListener colliderListener{ get; private set;}
	public Skill skillInstance { get; private set;}
	public Texture GizmoTexture;

	public bool isActive 
	{
		get
		{
			return _isActive;
		}
		
		private set
		{
			// Skipping unchanged assignments keeps the shared count from being moved twice for the
			// same state.
			if( _isActive == value)
				return;
			
			_isActive = value;
			if( _isActive)
				activeBoostersQuantity++;
			else
				activeBoostersQuantity--;
		}
	}
	
	public ArenaPowerUpType powerUpType
	{
		get{ return arenaPowerUpDM.arenaPowerUpType;}
	}
	
	public float amountValueFromSkill
	{
		get
		{
			// Adds every amount of every effect in the skill's datamodel, so effects with amounts
			// 10 and 5 plus 5 give 20; it reads skillInstance, so SetPowerUp must have built a
			// skill first.
			float amountSum = 0;
			foreach (EffectDM effect in skillInstance.datamodel.effectList) 
			{
				foreach (AmountDM amount in effect.amountList)
				{
					amountSum += amount.value;
				}
			}
			
			return amountSum;
		}
	}
	
	private float width;
	private float height;
	private Animator powerUpAnimator;
	private ArenaPowerUpDM arenaPowerUpDM;

	public void DrawGizmos()
	{
		if( GizmoTexture != null)
		{
			width = GizmoTexture.width;
			height = GizmoTexture.height;
			
			// The rect's top sits half a height above the position and the negative height flips
			// it downward, centring the texture on the point.
			Gizmos.DrawGUITexture(new Rect(transform.position.x - width/2, transform.position.y + height/2, width, -height), GizmoTexture);
			Gizmos.DrawWireSphere(transform.position, radius );
		}
	}

	public void OnDrawGizmos()
	{
		DrawGizmos();
	}

	private void OnDrawGizmosSelected()
	{
		DrawGizmos();
	}

	public void Configure()
	{
		_collider = gameObject.AddComponent< SphereCollider >();
		_collider.isTrigger = true;
		// The radius is copied once here, so later changes to radius do not resize the trigger.
		_collider.radius = radius;
		gameObject.layer = LayerMask.NameToLayer( "PlayerDetector" );
		colliderListener = gameObject.AddComponent< SimpleColliderListener >();
		colliderListener.onTriggerEnter += HandleonTriggerEnter;
        // Stay is routed to the enter handler, so a hero already standing inside can still collect
        // the point on a later stay event once it is active.
        colliderListener.onTriggerStay += HandleonTriggerStay;

		// A child proxy is created only when none was assigned in the scene.
		if( powerUpPrefabProxy == null )
		{
			var prefabProxyGameObject = new GameObject( "PrefabProxy" );
			this.gameObject.transform.MakeChild( prefabProxyGameObject.transform );
			powerUpPrefabProxy = prefabProxyGameObject.AddComponent< PrefabProxy >();
		}

		// When the arena timer completes, the power-up is switched off.
		DisposableSingleton< EventArenaTimerController >.instance.onArenaTimerCompleted += HandleonArenaTimerCompleted;
	}

	void HandleonArenaTimerCompleted(EventArenaTimerController.TimerType obj)
	{
		DisablePowerUp();
	}
	
	void HandleonTriggerStay (Entity entity)
	{
		HandleonTriggerEnter( entity );
	}

	void HandleonTriggerEnter (Entity entity)
	{
		if( !isActive)
			return;
		
		HeroEntity hero = entity as HeroEntity;
		if( hero == null)
			return;
		
		// Once arena time has run out, contact no longer grants the power-up.
		if( DisposableSingleton<EventArenaTimerController>.instance.arenaTimeLeft <= 0)
			return;
		
		// For a heal skill, the chosen target may be a different hero than the one that touched
		// the point.
		hero = GetValidEntityBasedOnSkillEffectType(hero);
		
		CastSkillOnEntity( hero );
		DisablePowerUp();
		
		// Delete deathMark
		DisposableSingleton<EventArenaDeathMarkController>.instance.RemoveDeathMark( hero );
		
		DisposableSingleton<MiniGameManager>.instance.FireOnBoosterSpawnAcquired( this );
		
		DisposableSingleton<MiniGameManager>.instance.reportGatherer.AddItemCapturePerWaveNumber( arenaPowerUpDM.id);
	}

	HeroEntity GetValidEntityBasedOnSkillEffectType(HeroEntity currentHeroEntity) 
	{
		// FindIndex returns -1 when no effect is a heal, and in that case the touching hero is
		// kept.
		if (skillInstance.effectList.FindIndex(w => w.effectDatamodel.effectType == EffectType.HEAL) == -1)
			return currentHeroEntity;
		else
		{
			return GetValidEntityForHealSkillEffect(currentHeroEntity);
		}
	}
	
	HeroEntity GetValidEntityForHealSkillEffect(HeroEntity currentHeroEntity)
	{
		List< Entity > entityList = AreaUtils.GetEntitiesInCircle( this.transform.position , radius);
		// Choosing another target is only attempted when more than one entity is inside the
		// radius.
		if (entityList.Count > 1)
		{
			entityList = entityList.FindAll(w => w is HeroEntity);
			if (entityList == null || entityList.Count == 0)
				return currentHeroEntity;
			
			// Dead heroes sort first, and living heroes sort by ascending hp; e.g. hp 30 versus 80
			// gives ceil(-50) = -50, so the 30-hp hero comes first and is returned.
			entityList.Sort( (Entity entityA, Entity entityB) =>{
				HeroEntity a = entityA as HeroEntity;
				HeroEntity b = entityB as HeroEntity;
				if (a.deadFlag && !b.deadFlag)
					return -1;
				if (!a.deadFlag && b.deadFlag)
					return 1;
				if (a.deadFlag && b.deadFlag)
					return 0;
				return (a.currentHp - b.currentHp).CeilToInt();
			});
			return entityList[0] as HeroEntity;
		}
		
		return currentHeroEntity;
	}

	void CastSkillOnEntity(CharacterEntity entity)
	{
		// Targets the skill at the chosen entity and fires it through its manual trigger, then
		// clears the active state.
		skillInstance.skillParams = new SkillParams( entity);
		skillInstance.manualTrigger.Execute();
		isActive = false;
	}
	
	public void SetPowerUp( ArenaPowerUpDM arenaPowerUp )
	{
		// Any previous skill has its coroutines stopped and its object destroyed before it is
		// replaced.
		if( skillInstance != null )
		{
			skillInstance.StopAllCoroutines();
			GameObject.Destroy( skillInstance.gameObject );
		}
		arenaPowerUpDM = arenaPowerUp;
		var skillDef = ClientDataModel.current.skillsDM.TryGetValue( arenaPowerUp.skillId );
        // An unknown skill id stops here, with no new skill attached and isActive left unchanged.
        if (skillDef == null)
            return;

		var skillGameObject = new GameObject( string.Format( "Skill_{0}", skillDef.id ) );
		this.gameObject.transform.MakeChild( skillGameObject.transform );
			
		skillInstance = DisposableSingleton<SkillFactory>.instance.AttachSkill( skillGameObject, skillDef );
		skillInstance.casterTeam = Entity.TEAM.PLAYER;
		
		// The asset loads as a coroutine, while isActive becomes true at once, before the visual
		// has finished loading.
		StartCoroutine( LoadAsset( arenaPowerUp ) );
		isActive = true;
	}
	
	System.Collections.IEnumerator LoadAsset( ArenaPowerUpDM arenaPowerUpDef )
	{
		yield return StartCoroutine( powerUpPrefabProxy.ChangeAssetCoroutine( arenaPowerUpDef.assetName, arenaPowerUpDef.bundleId, gameObject.layer, true ) );

		// After the asset swap, the first Animator in the prefab gets its Active flag set; a
		// prefab without an Animator is simply left alone.
		powerUpAnimator = powerUpPrefabProxy.Prefab.GetComponentInChildren< Animator >();
		if( powerUpAnimator != null)
		{
			powerUpAnimator.SetBool( powerUpAnimatorBool, true );
		}
	}
	
	void DisablePowerUp()
	{
		isActive = false;
		// The animator is present only if an asset load has completed, so this check covers points
		// whose visual never loaded.
		if( powerUpAnimator != null)
		{
			powerUpAnimator.SetBool( powerUpAnimatorBool, false );
		}
	}
}
