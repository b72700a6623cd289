/*
 * Shows one planet entry. Configure stores the world and fills its name. If MissionUtils reports
 * the world unlocked, it loads the icon through the prefab proxy; otherwise it shows the lock and
 * disables the button. Hide swaps in the coming-soon label, and OnGoToPlanet opens stage selection
 * for the stored world.
 */
using UnityEngine;

public class GoToPlanetController : MonoBehaviour {
	public UILabel nameLabel;

	public PrefabProxy iconProxy;
	public GameObject lockIcon;

	public GameObject container;
	public UILabel comingSoonLabel;

	private WorldDM worldDM;

	public void Configure(WorldDM _worldDM) {
		this.worldDM = _worldDM;
		this.nameLabel.text = worldDM.name;

		this.container.SetActive(true);
		comingSoonLabel.gameObject.SetActive(false);

		if(MissionUtils.IsWorldUnlocked(this.worldDM)) {
			this.lockIcon.SetActive(false);
			StartCoroutine(this.iconProxy.ChangeAssetCoroutine(
				this.worldDM.planetIconAssetName,
				this.worldDM.planetBundle,
				-1,
				true
			));

		} else {
			this.lockIcon.SetActive(true);

			UIButton button = this.GetComponent<UIButton>();
			button.isEnabled = false;
		}
	}

	public void Hide() {
		this.container.SetActive(false);
		comingSoonLabel.gameObject.SetActive(true);

		UIButton button = this.GetComponent<UIButton>();
		button.isEnabled = false;
	}

	/// <summary>
	/// Uses the worldDM stored by Configure, so it must run after Configure.
	/// </summary>
	public void OnGoToPlanet() {
		SceneTransitionManager.PushToScene(
			SceneRegistry.StageSelectionScene,
			new StageSelectionController.Model {
				worldDM = this.worldDM
			},
			false
		);
	}
}
