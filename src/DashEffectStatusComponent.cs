/*
 * Scales an enemy's movement speed for the status's lifetime: Init caches the enemy cast, Execute
 * multiplies movementSpeedFactor by the first amount, and OnDestroy divides by it.
 */
using UnityEngine;

public class DashEffectStatusComponent : EffectStatusComponent
{
    protected EnemyEntity enemyEntity;

    public override void Init()
    {
        base.Init();

        if(!(this.characterEntity is EnemyEntity))
        {
            Log.Error("TRIED TO EXCECUTE DASH STATUS IN A NON ENEMY CHARACTERENTITY");
            // On a non-enemy the cached enemyEntity stays null, and Execute and OnDestroy both
            // dereference it.
            return;
        }

        this.enemyEntity = this.characterEntity as EnemyEntity;
    }

    public override void Execute()
    {
        base.Execute();

        this.enemyEntity.movementSpeedFactor *= this.status.datamodel.effect.amountList[0].value;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        this.enemyEntity.movementSpeedFactor /= this.status.datamodel.effect.amountList[0].value;
    }
}
