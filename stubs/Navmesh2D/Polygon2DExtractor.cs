// Stand-in for Pigeon Coop Toolkit Navmesh2D's Polygon2DExtractor: turns the sprite of its object into 2D polygon colliders
// on that object. The stand-in's textures keep no pixels, so the whole sprite counts as solid: one rectangle.
using UnityEngine;

namespace PigeonCoopToolkit.Navmesh2D
{
	public class Polygon2DExtractor : MonoBehaviour
	{
		const float PixelsPerUnit = 100f;

		/// <summary>
		/// Adds a PolygonCollider2D around the sprite of the object's SpriteRenderer, in the object's local units.
		/// </summary>
		public void AddNewPolygons()
		{
			SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
			if( spriteRenderer == null || spriteRenderer.sprite == null )
				return;
			Rect rect = spriteRenderer.sprite.rect;
			Vector2 pivot = spriteRenderer.sprite.pivot;
			float left = -pivot.x * rect.width / PixelsPerUnit, bottom = -pivot.y * rect.height / PixelsPerUnit;
			float right = left + rect.width / PixelsPerUnit, top = bottom + rect.height / PixelsPerUnit;
			PolygonCollider2D polygon = gameObject.AddComponent<PolygonCollider2D>();
			polygon.points = new[] { new Vector2( left, bottom ), new Vector2( right, bottom ), new Vector2( right, top ), new Vector2( left, top ) };
		}
	}
}
