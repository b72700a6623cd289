using System;

/// <summary>
/// The model a scene is opened with. Scenes subclass it with their own Model; SceneTransitionManager
/// keeps it in the back stack and hands it to the scene's controller as CurrentSceneDM.
/// </summary>
public class SceneModel
{
	/// <summary>
	/// The scene this model was last opened in, set by SceneTransitionManager.
	/// </summary>
	public SceneRegistry _scene = SceneRegistry._NULL;

	/// <summary>
	/// The model of the scene that was shown before this one was pushed; null for the first scene.
	/// </summary>
	public SceneModel _previous;
}
