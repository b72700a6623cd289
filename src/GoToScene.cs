/*
 * Button handler that either opens the scene as a popup with an empty data model or pushes it as a
 * full scene transition with no data, optionally keeping it in history.
 */
using UnityEngine;

public class GoToScene : MonoBehaviour {

	/*=====================================*\ 
		PRIVATE / PROTECTED PROPERTIES
	\*=====================================*/

	/*=====================================*\ 
		PUBLIC PROPERTIES
	\*=====================================*/

	[SerializeField]
	public SceneRegistry scene;
	public bool keepOnHistory;
	public bool isPopUp;

	//======================================//

	void OnClick() {
		if(isPopUp) {
			var model = PopupDataModel.EmptyModel(scene);
			PopupManager.ShowPopup(model);
		} else {
			SceneTransitionManager.PushToScene(scene, null, keepOnHistory);
		}
	}
}
