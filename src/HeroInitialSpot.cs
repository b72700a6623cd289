/*
 * Marks the hero start spot in the scene view. When gizmos are drawn, its texture appears above
 * the position with its bottom edge on it.
 */
using UnityEngine;

public class HeroInitialSpot : MonoBehaviour
{
	public Texture GizmoTexture;
	
	private float width;
	private float height;


	
	public void DrawGizmos()
	{
		if( GizmoTexture != null)
		{
			width = GizmoTexture.width;
			height = GizmoTexture.height;
			
			Gizmos.DrawGUITexture(new Rect(transform.position.x - width/2, transform.position.y + height, width, -height), GizmoTexture);
		}
	}

	public void OnDrawGizmos()
	{
		DrawGizmos();
	}
	
	private void OnDrawGizmosSelected()
	{
		DrawGizmos();
	}
}
