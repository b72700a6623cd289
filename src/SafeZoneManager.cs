using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// Keeps a rectangle the size of the camera's visible world area, shrunk by border, and centered on
/// the camera tripod. IsInSafeZone tests points against it, and the gizmo draws it in the editor.
/// </summary>
public class SafeZoneManager : DisposableSingleton<SafeZoneManager> 
{
	public float border = 160; 
	private Rect _rect; 	
	public Rect rect
	{
		get
		{
			_rect.size = new Vector2 (DisposableSingleton<Director>.instance.camerasOrthographicSize * DisposableSingleton<Director>.instance.camerasAspect * 2.0f, DisposableSingleton<Director>.instance.camerasOrthographicSize * 2.0f);
			// Both sides shrink by the whole border, so 80 units are removed from each edge. A
			// 1920x1080 view becomes 1760x920.
			_rect.size -= Vector2.one * border;
			_rect.center = (Vector2)DisposableSingleton<Director>.instance.miniGameCameraTripod.position;
			return _rect;
		}
	}
	
    public bool IsInSafeZone(Vector2 p)
    {
        return rect.Contains(p);
    }

	private void OnDrawGizmos()
	{
		if(InitializationManager.instance.CurrentState != InitializationManager.State.OnlineReady || DisposableSingleton<MissionController>.instance.map == null)
		{
			return;
		}

		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(rect.center.GetPosition3D(), rect.size.GetPosition3D());

	}
}
