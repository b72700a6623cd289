public class MissionRating
{
}
