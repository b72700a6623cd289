using UnityEngine;

/// <summary>
/// Tells the player the rank just reached and what it brings (the lines of
/// UserProgressionUtils.GetPlayerRankLevelUnlockString); the energy-cap part shows only when the
/// new rank raises the cap.
/// </summary>
public class LevelUpPopUpController : PopupController
{
	public class Model : PopupDataModel
	{
		public int oldLevel;
		public int newLevel;
		public bool showNewEnergyCap;
	}

	public UILabel levelLabel;
	public UILabel unlocksLabel;
	public GameObject energyCapContainer;

	Model popupModel;

	protected override void Start()
	{
		base.Start();
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Initialize);
	}

	void Initialize()
	{
		popupModel = model as Model;
		if (popupModel == null)
		{
			Log.Warning("LevelUpPopUpController: no level-up model");
			return;
		}

		levelLabel.text = popupModel.newLevel.ToString();

		// Empty when the ranks crossed unlock nothing new.
		string unlocks = UserProgressionUtils.GetPlayerRankLevelUnlockString(popupModel.oldLevel, popupModel.newLevel);
		unlocksLabel.text = unlocks ?? string.Empty;

		if (energyCapContainer != null)
		{
			energyCapContainer.SetActive(popupModel.showNewEnergyCap);
		}

		if (mainPopUpSlider != null)
		{
			mainPopUpSlider.StartShowTransition(false, null);
		}
	}
}
