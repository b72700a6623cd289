// Stand-in for UnityEngine.Material (Unity engine API): holds colour, texture and shader; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material( Shader shader )
		{
			this.shader = shader;
		}

		public Material( Material source )
		{
			shader = source.shader;
			color = source.color;
			mainTexture = source.mainTexture;
			name = source.name;
		}

		/// <summary>
		/// A blank shader takes every property it is given.
		/// </summary>
		public bool HasProperty( string propertyName )
		{
			return true;
		}

		public void SetTexture( string propertyName, Texture texture )
		{
			textures[propertyName] = texture;
			if( propertyName == "_MainTex" )
				mainTexture = texture;
		}

		public Texture GetTexture( string propertyName )
		{
			Texture texture;
			return textures.TryGetValue( propertyName, out texture ) ? texture : null;
		}

		public void SetTextureOffset( string propertyName, Vector2 offset )
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset( string propertyName )
		{
			Vector2 offset;
			return offsets.TryGetValue( propertyName, out offset ) ? offset : Vector2.zero;
		}

		/// <summary>
		/// A shader colour by name; "_Color" is the material's color.
		/// </summary>
		public Color GetColor( string propertyName )
		{
			if( propertyName == "_Color" )
				return color;
			Color value;
			return colors.TryGetValue( propertyName, out value ) ? value : Color.clear;
		}

		public void SetColor( string propertyName, Color value )
		{
			if( propertyName == "_Color" )
				color = value;
			else
				colors[propertyName] = value;
		}
	}
}
