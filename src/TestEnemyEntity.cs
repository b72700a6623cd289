/// <summary>
/// EnemyEntity on team ENEMY whose Update, RegisterDeath and damage intake do nothing;
/// ConfigureForTest only sets up its main collider.
/// </summary>
public class TestEnemyEntity : EnemyEntity
{
    void Start()
    {
        team = TEAM.ENEMY;
    }

    public void ConfigureForTest()
    {
        ConfigureMainCollider();
    }

    protected override void Update()
    {

    }

    #region Death and attacked logic
    protected override void RegisterDeath(AttackParams attackParams)
    {
    }

    public override void ApplyDamageFromInteracterEntity(AttackParams attackParams)
    {
    }
    #endregion
}
