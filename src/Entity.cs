/*
 * Base behaviour for map units that loads a render asset asynchronously through the attached
 * prefab proxy, then sizes and layers a sphere hitbox from that asset's radius. InitCoroutine must
 * finish before entityRadius, totalHeight or centerPosition2D give real values, because they rely
 * on assetController and upRadius, which it sets. Position is cached, and writes through
 * position2D keep the transform and the cache in step.
 */
using UnityEngine;
using System.Collections;

public abstract class Entity : MonoBehaviour {

	public TEAM team;

	public SphereCollider mainCollider;

	// Rendering
	public BaseAssetController assetController;

	// Prefab processing
	public bool hasLoaded = false;

	private EntityPrefabBehaviour _entityPrefabBehaviour;
	public EntityPrefabBehaviour entityPrefabBehaviour {
		get {
			// If no component is attached, GetComponent runs again on every access, since the
			// field stays null.
			if (_entityPrefabBehaviour != null) {
				return _entityPrefabBehaviour;
			}
			
			_entityPrefabBehaviour = GetComponent<EntityPrefabBehaviour>();
			return _entityPrefabBehaviour;
		}
	}

	public virtual bool isFlier {
		get { return false; }
	}

	protected abstract string assetName {
		get;
	}
	
	protected abstract int bundleId {
		get;
	}
	
	public virtual float totalHeight {
		// Height is the diameter: a radius of 0.5 gives a height of 1.
		get { return 2 * entityRadius; }
	}

	public virtual Collider tapCollider {
		get { return mainCollider; }
	}

	public virtual float entityRadius {
		get { return assetController.entityRadius; }
	}

	public CharacterDisplay characterDisplay { get; set; }

	// --- Cached fields:
	protected Transform cachedTransform;

	protected Vector3 cachedPosition;

	/// <summary>
	/// Stays zero until InitCoroutine runs, so until then centerPosition2D equals position2D.
	/// </summary>
	private Vector2 upRadius;

	/// <summary>
	/// Only the position2D setter refreshes cachedPosition after this; moving the transform
	/// directly leaves the cache stale.
	/// </summary>
	protected void Awake(){
		cachedTransform = this.transform;
		cachedPosition = transform.position;
	}

	// --- Prefab procesing and initialization:
	protected virtual IEnumerator InitCoroutine(){
		AsyncResult<GameObject> result = ConfigureRenderAsset();
		yield return this.StartCoroutine(result.WaitForCompletition());
		if(result.error){
			Log.Error("ConfigureRenderAsset error.");
			yield break;
		}
		ConfigureMainCollider();

		// The offset is set only here, so a later radius change through UpdateMainColliderRadius
		// keeps the old centre offset.
		upRadius = Vector2.up * entityRadius;
	}

	#region prefab configuration

	protected AsyncResult<GameObject> ConfigureRenderAsset(){
		var result = new AsyncResult<GameObject>();
		StartCoroutine(ConfigureRenderAssetCoroutine(result));
		return result;
	}

	protected IEnumerator ConfigureRenderAssetCoroutine(AsyncResult<GameObject> result){

		// Unity's overloaded equality makes this == null true once the object has been destroyed.
		if (this == null || entityPrefabBehaviour == null || entityPrefabBehaviour.prefabProxy == null) {
			Log.Error("Entity.ConfigureRenderAssetCoroutine null reference (1)");
			result.isDone = true;
			yield break;
		}

		yield return StartCoroutine(entityPrefabBehaviour.prefabProxy.ChangeAssetCoroutine(assetName, bundleId, -1, true));

		// The check runs again because the entity may be destroyed while the asset load is
		// awaited.
		if (this == null || entityPrefabBehaviour == null || entityPrefabBehaviour.prefabProxy == null) {
			result.isDone = true;
			Log.Error("Entity.ConfigureRenderAssetCoroutine null reference (2)");
			yield break;
		}

		result.value = entityPrefabBehaviour.prefabProxy.Prefab;

		assetController = entityPrefabBehaviour.prefabProxy.Prefab.GetComponent<BaseAssetController>();
		if (assetController == null) {
			Log.Error("Entity.ConfigureRenderAssetCoroutine null reference (3)");
			yield break;
		}

		if (entityPrefabBehaviour.particlesContainer == null) {
			Log.Error("Entity.ConfigureRenderAssetCoroutine null reference (4)");
			yield break;
		}

		// Lifts the particles to the asset's stated height above the ground.
		entityPrefabBehaviour.particlesContainer.localPosition = new Vector3(0, assetController.distanceFromGround, 0);

		result.isDone = true;
	}

	protected void ConfigureMainCollider(){
		// Throws a NullReferenceException if this child path is absent from the hierarchy.
		mainCollider = transform.FindChild("Transformer/Colliders/MainCollider").collider as SphereCollider;
        mainCollider.radius = entityRadius;
        // Only ENEMY goes to EnemyHitbox; PLAYER, NEUTRAL and NONE all use PlayerHitbox.
        mainCollider.gameObject.layer = LayerMask.NameToLayer(team == TEAM.ENEMY ? "EnemyHitbox" : "PlayerHitbox");

		if(entityPrefabBehaviour != null && entityPrefabBehaviour.colliders != null){
			// Raising the collider root by one radius puts the bottom of the sphere at the
			// entity's origin.
			entityPrefabBehaviour.colliders.localPosition = Vector3.up * entityRadius;	
		}
	}

    public void UpdateMainColliderRadius()
    {
        if (mainCollider != null) { 
            mainCollider.radius = entityRadius;
        }

		if(entityPrefabBehaviour != null && entityPrefabBehaviour.colliders != null){
			entityPrefabBehaviour.colliders.localPosition = Vector3.up * entityRadius;	
		}
	}
	#endregion
	
	public virtual Vector2 centerPosition2D{
		get { return position2D + upRadius; }
	}
		
	public Vector2 position2D{
		get { return VectorUtils.GetPosition2D(cachedPosition); }
		set { 
			cachedTransform.position = VectorUtils.GetEntityPosition3D(value);
			cachedPosition = cachedTransform.position;
		}
	}
	
	public Vector3 GetCenterPosition3D(){
		// Depth comes from the live transform rather than the cache.
		return VectorUtils.GetPosition3D(centerPosition2D) + Vector3.forward * transform.position.z;
	}

	public virtual void OnTap(){}
	public virtual void OnUnTap(){}
	
	/// <summary>
	/// With no MissionController it returns false, and with no map it returns true; otherwise x
	/// must lie in [margin, width − margin]. For example, width 100 and margin 5 reject x = 96.
	/// </summary>
	public bool IsOnMap(float margin = 0){
		if(DisposableSingleton<MissionController>.instance == null){
			return false;
		}

		if(DisposableSingleton<MissionController>.instance.map == null){
			return true;
		}

		Vector2 pos = this.position2D;
		if(pos.x < margin || pos.x > DisposableSingleton<MissionController>.instance.map.width - margin) return false;
		if(pos.y < margin || pos.y > DisposableSingleton<MissionController>.instance.map.height - margin) return false;
		return true;
	}

	public enum TEAM{
		NONE,
		PLAYER,
		ENEMY,
		NEUTRAL
	}
}
