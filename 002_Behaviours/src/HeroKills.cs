public class HeroKills : KillSummary
{
}
