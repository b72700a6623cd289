// Stand-in for UnityEngine.Input (Unity engine API): no touches; no keys, buttons or pointer position unless a test sets them.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Down and up states last until a test clears them, not one frame as in Unity; touches is
	/// always empty.
	/// </summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly bool[] mouseButtonsHeld = new bool[3];
		public static readonly bool[] mouseButtonsDown = new bool[3];
		public static readonly bool[] mouseButtonsUp = new bool[3];

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; } = new Touch[0];
		public static bool multiTouchEnabled { get; set; }

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static Touch GetTouch( int index )
		{
			return touches[index];
		}

		public static bool GetKey( KeyCode key )
		{
			return keysHeld.Contains( key );
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return keysDown.Contains( key );
		}

		public static bool GetMouseButton( int button )
		{
			return mouseButtonsHeld[button];
		}

		public static bool GetMouseButtonDown( int button )
		{
			return mouseButtonsDown[button];
		}

		public static bool GetMouseButtonUp( int button )
		{
			return mouseButtonsUp[button];
		}
	}
}
