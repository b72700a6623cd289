/// <summary>
/// Whether a how-to-play entry is content alone or header plus content.
/// </summary>
public enum HowToPlayContentType 
{
	CONTENT,
	HEADER_AND_CONTENT
}
