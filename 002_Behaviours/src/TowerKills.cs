public class TowerKills : KillSummary
{
}
