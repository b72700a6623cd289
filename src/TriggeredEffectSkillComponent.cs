/*
 * Runs an effect in two stages. Excecute loads the location prefab and signals completion. If the
 * prefab carries an EnemyHitComponent, its hit and location events are wired to overridable
 * handlers, and subclasses create and initialise an inner effect in OnFinishExecute. Without one,
 * the scope runs at once.
 */
using UnityEngine;

public class TriggeredEffectSkillComponent : EffectSkillComponent
{
	private EnemyHitComponent enemyHitComponent;

	protected EffectSkillComponent effectSkillComponent;


	public override void Excecute()
	{
		CreateSelfPrefab();
		CreateLocationPrefab(delegate(PrefabProxy prefabProxy)
		{
			if (prefabProxy == null)
			{
				Log.Error("LocationPrefab is null.. This effect type (TriggeredEffect) needs a location prefab. Is this correct?. EffectId {0}, assetId: {1}", effectDatamodel.id, effectDatamodel.assetDefId);
				// Completion is reported even when the prefab is missing, just as on the success
				// path.
				NotifyExecutionCompleted();
				return;
			}
			// Only reached when the location prefab was loaded.
			prefabProxy.transform.position = Vector3.zero;
			enemyHitComponent = prefabProxy.Prefab.GetComponent<EnemyHitComponent>();
			// Completion is signalled before the scope runs or the hit events are wired.
			NotifyExecutionCompleted();
			if (enemyHitComponent == null)
			{
				ExcecuteScope();
			}
			else
			{
				enemyHitComponent.effectData = effectDatamodel;
				enemyHitComponent.skillData = skill.datamodel;
				enemyHitComponent.entity = skill.interacterEntity;
				enemyHitComponent.OnEnemyHit += HandleOnEnemyHit;
				enemyHitComponent.OnLocationReached += HandleOnLocationReached;
				OnFinishExecute();
			}
		});
	}

	protected virtual void OnFinishExecute()
	{
		// Subclasses that create no inner effect leave it null, and initialisation is skipped.
		if ((bool)effectSkillComponent)
		{
			effectSkillComponent.skill = skill;
			effectSkillComponent.effectDatamodel = effectDatamodel;
			effectSkillComponent.Init();
		}
	}

	protected virtual void HandleOnLocationReached(Vector3 location) {}
	protected virtual void HandleOnEnemyHit(CharacterEntity enemy, string effectId) {}
}
