/*
 * Button handler that opens the web view scene, passing the configured url inside a
 * WebViewController.Model.
 */
using UnityEngine;

public class GoToWebViewScene : MonoBehaviour
{
	/*=====================================*\ 
		PRIVATE / PROTECTED PROPERTIES
	\*=====================================*/

	/*=====================================*\ 
		PUBLIC PROPERTIES
	\*=====================================*/

	[SerializeField]
	public string url;

	//======================================//

	void OnClick() {
		SceneRegistry sceneRegistry = SceneRegistry.WebViewScene;
		WebViewController.Model webViewControllerModel = new WebViewController.Model();

		webViewControllerModel.url = url;

		SceneTransitionManager.PushToScene(sceneRegistry, webViewControllerModel);
	}
}
