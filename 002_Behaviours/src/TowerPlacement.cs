public class TowerPlacement
{
}
