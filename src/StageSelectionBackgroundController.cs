using UnityEngine;

public class StageSelectionBackgroundController : MonoBehaviour {
	/// <summary>
	/// Transforms on the stage selection background.
	/// </summary>
	public Transform[] points;
}
