/// <summary>
/// When tapped, installs its own YesAction as the open spot menu's confirmation callback and calls
/// MakeAction. YesAction starts unit-placement editing only when the spot's occupant is a
/// SpawnerTowerEntity.
/// </summary>
public class BuildableSpotUnitPlacement : BuildableSpotButton
{
	public override void OnTap()
	{
		DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display.yesAction = YesAction;
		DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.display.MakeAction();
	}

	public override void YesAction()
	{
		if (DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.occupant is SpawnerTowerEntity)
		{
			SpawnerTowerEntity spawnerTowerEntity = DisposableSingleton<BuildableSpotDisplayFactory>.instance.actualSpot.occupant as SpawnerTowerEntity;
			spawnerTowerEntity.EditUnitPlacement();
		}
	}
}
