/// <summary>
/// Wraps a single TowerDM reference as one tower instance.
/// </summary>
public class TowerInstance {
	public TowerDM towerDM;
}
