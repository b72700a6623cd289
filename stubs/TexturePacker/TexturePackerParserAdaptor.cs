// Stand-in for the TexturePacker animation plug-in's TexturePackerParserAdaptor: reads the frame names of TexturePacker
// sheets and keeps them; no sheet is set, so none is read or kept.
public static class TexturePackerParserAdaptor
{
	/// <summary>
	/// Forgets every parsed sheet (when a battle ends and its sheets are unloaded): there is none.
	/// </summary>
	public static void ClearCache()
	{
	}
}
