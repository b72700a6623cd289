public class UpgradedTowerSpots
{
}
