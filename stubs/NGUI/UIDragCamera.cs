// Stand-in for NGUI's UIDragCamera (Tasharen NGUI): passes the UI's press and drag messages on its object to a draggable camera.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	/// <summary>
	/// The camera moved; the nearest one above this object if not set.
	/// </summary>
	public UIDraggableCamera draggableCamera;

	void Awake()
	{
		if( draggableCamera == null )
			draggableCamera = NGUITools.FindInParents<UIDraggableCamera>( gameObject );
	}

	bool CanDrag
	{
		get { return enabled && gameObject.activeInHierarchy && draggableCamera != null; }
	}

	void OnPress( bool isPressed )
	{
		if( CanDrag )
			draggableCamera.Press( isPressed );
	}

	void OnDrag( Vector2 delta )
	{
		if( CanDrag )
			draggableCamera.Drag( delta );
	}
}
