/*
 * Runs delayed area hit checks on the mini-game clock and reports their results through events.
 * CheckHitEnemies starts a coroutine that stops at once when no MiniGameRealTime instance exists;
 * otherwise it waits the delay, raises OnLocationReached with the check position, and raises
 * OnEnemyHit, with the effect id, for each enemy entity inside the circle. Enemy names reported so
 * far are kept for the component's lifetime, so later checks skip those enemies unless duplicates
 * are allowed. ShowTimedScopeVisualizer loads an area prefab asynchronously and, for a positive
 * time, makes it destroy itself after that many seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExtensionsUtils; 

public class EnemyHitComponent : MonoBehaviour {

    public delegate void EnemyHitedEventHandler(CharacterEntity enemy, string effectId);
    public event EnemyHitedEventHandler OnEnemyHit;

    public delegate void LocationReachedEventHandler(Vector3 location);
    public event LocationReachedEventHandler OnLocationReached;

    [System.NonSerialized]
    public EffectDM effectData;
    [System.NonSerialized]
    public SkillDM skillData;
    public Entity entity;

    /// <summary>
    /// Names of enemies already reported. Names are added even when duplicates are allowed and are
    /// never removed here, and two enemies with the same name count as one.
    /// </summary>
    private List<string> lstEnemyList = new List<string>();

    public void CheckHitEnemies(Vector3 position, float range, float delay, bool allowDuplicates = false) {
        StartCoroutine(CheckHitEnemiesCoroutine(position, range, delay, allowDuplicates));
    }

    public void ShowTimedScopeVisualizer(Vector3 position, float range, float secondsToShow) {
        Transform parent = transform;
        AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams {
            assetName = "EffectPrefabs/ScopeVisualizers/AreaScopeVisualizer.prefab", bundleId = -1, parent = parent} , prefabProxy =>
        {
            AreaScopeVisualizer areaScopeVisualizer = prefabProxy.Prefab.GetComponent<AreaScopeVisualizer>();
            // A zero or negative time leaves the prefab's own AutoDestroy setting, if it has one,
            // unchanged.
            if (secondsToShow > 0) {
                AutoDestroy autoDestroy = prefabProxy.gameObject.GetComponent<AutoDestroy>();
                if (autoDestroy == null) {
                    autoDestroy = prefabProxy.gameObject.AddComponent<AutoDestroy>();
                }
                autoDestroy.timeForSelfDestructSeconds = secondsToShow;
            }
            
            // The Vector2 cast drops z, so the depth comes from GetEntityPosition3D rather than
            // from the caller's position.
            prefabProxy.transform.position = ((Vector2)position).GetEntityPosition3D();
            areaScopeVisualizer.Setup(range);
            areaScopeVisualizer.Show();
        });
    }


    private IEnumerator CheckHitEnemiesCoroutine(Vector3 position, float range, float delay, bool allowDuplicates) {
        if (MiniGameRealTime.instance == null) {
			yield break;
		}

        // The delay is measured with the mini-game's own clock, not Unity's Time.
        yield return StartCoroutine(MiniGameRealTime.instance.Wait(delay));
        if (DebugController.areMiniGameAreaAttackHelpersActive) {
            ShowTimedScopeVisualizer(position.GetPosition2D(), range, 2f);
        }

        if(OnLocationReached != null) {
            OnLocationReached(position);
        }
        else {
            Log.Warning(this, "There is no event listener for EnemyHitComponent.OnLocationReached");
        }

        // Listeners still get a non-null id when no effect data has been assigned.
        string effectId = effectData != null ? effectData.id : "unknown effect id";
        List<Entity> enemiesInRange = AreaUtils.GetEntitiesInCircle(position, range);
        for (int i = 0, max = enemiesInRange.Count; i < max; i++) {
            // Entities in the circle that are not EnemyEntity are ignored.
            EnemyEntity enemy = enemiesInRange[i] as EnemyEntity;
            if (enemy != null) {
                // With allowDuplicates, an enemy is reported on every check that finds it; without
                // it, only on the first.
                if(allowDuplicates || lstEnemyList.IndexOf(enemy.name) == -1) {
                    if(OnEnemyHit != null) {
                        OnEnemyHit(enemy, effectId);
                        Log.Debug(enemy, "EnemyHit!: {0}", enemy.name);
                    } else {
                        Log.Warning("There is no event listener for EnemyHitComponent.OnEnemyHit");
                    }
                    lstEnemyList.Add(enemy.name);
                }
            }
        }
    }

}
