public class KillSummary
{
}
