// Stand-in for UnityEngine.Material (Unity engine API): holds colour, texture and shader; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;

		public Material( Shader shader )
		{
			this.shader = shader;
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
			if( propertyName == "_MainTex" )
				mainTexture = texture;
		}

		/// <summary>
		/// Nothing is drawn, so an offset changes nothing.
		/// </summary>
		public void SetTextureOffset( string propertyName, Vector2 offset )
		{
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
