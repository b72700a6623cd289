using UnityEngine;

/// <summary>
/// The screen behind a web page the game links to (a promotion banner, a button with a url): it
/// hands the page to the device's browser and stays behind it until the player goes back.
/// </summary>
public class WebViewController : SceneController
{
	public class Model : SceneModel
	{
		public string url;
	}

	void Start()
	{
		Model model = sceneModel as Model;
		// Without a page there is nothing to show, so the screen goes straight back.
		if (model == null || string.IsNullOrEmpty(model.url))
		{
			Log.Warning("WebViewController: no url to open");
			SceneTransitionManager.PopScene();
			return;
		}

		Application.OpenURL(model.url);
	}
}
