/// <summary>
/// The rating the player gave a mission after playing it.
/// </summary>
public class MissionRating
{
	public int rating;
}
