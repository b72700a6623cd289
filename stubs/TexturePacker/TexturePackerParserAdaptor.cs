// Stand-in for the TexturePacker animation plug-in's TexturePackerParserAdaptor: reads the frame names of a TexturePacker
// JSON sheet ("frames" as a hash or an array of {"filename"}), sorted, and keeps them for the next animation of that sheet.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public static class TexturePackerParserAdaptor
{
	static readonly Dictionary<TextAsset, List<string>> cache = new Dictionary<TextAsset, List<string>>();

	/// <summary>
	/// The sheet's frame names in order (parsed once per sheet until ClearCache).
	/// </summary>
	public static List<string> GetFrameNames( TextAsset sheet )
	{
		List<string> names;
		if( cache.TryGetValue( sheet, out names ) )
			return names;
		names = new List<string>();
		using( JsonDocument document = JsonDocument.Parse( sheet.text ) )
		{
			JsonElement frames;
			if( document.RootElement.TryGetProperty( "frames", out frames ) )
			{
				if( frames.ValueKind == JsonValueKind.Object )
				{
					foreach( JsonProperty frame in frames.EnumerateObject() )
						names.Add( frame.Name );
				}
				else if( frames.ValueKind == JsonValueKind.Array )
				{
					foreach( JsonElement frame in frames.EnumerateArray() )
					{
						JsonElement filename;
						if( frame.TryGetProperty( "filename", out filename ) )
							names.Add( filename.GetString() );
					}
				}
			}
		}
		names.Sort( System.StringComparer.Ordinal );
		cache[sheet] = names;
		return names;
	}

	/// <summary>
	/// Forgets every parsed sheet (when a battle ends and its sheets are unloaded).
	/// </summary>
	public static void ClearCache()
	{
		cache.Clear();
	}
}
