using UnityEngine;

/// <summary>
/// An interface for user score data model.
/// </summary>
public interface BaseUserScore {
	/// <summary>
	/// Gets the points.
	/// </summary>
	/// <value>The points.</value>
	int basePoints { get; }
}
