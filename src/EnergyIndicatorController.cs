/*
 * Shows the player's mission energy and its maximum, and shows a refill countdown while energy is
 * below the maximum. Once initialization reaches the online-ready state, it draws the current
 * values and subscribes UpdateUI to the profile's energy-change event. If the energy sale feature
 * is on and a sale proxy is set, it also loads the sale asset into that proxy. The subscription is
 * removed in OnDestroy.
 */
using UnityEngine;
using BridaFen.Common.Singleton;

public class EnergyIndicatorController : MonoBehaviour
{
	const string saleAssetId = "energySaleAsset";

	public PrefabProxy saleProxy;
	public UILabel energyLabel;
	public UILabel maxEnergyLabel;
	public GameObject timerContainer;
	public TimerController timer;

	public float labelChangeTime = 1f;
	private int cachedEnergy;
	private int cachedMaxEnergy;

	private string energyLabelFormat;

	void Awake()
	{
		// The label's text as authored in the scene is kept as the format string for the energy
		// value, so it is expected to hold a {0} placeholder.
		energyLabelFormat = energyLabel.text;
	}

	void Start()
	{
		Singleton<InitializationManager>.instance.ExecuteOnState(InitializationManager.State.OnlineReady, () => {
			// Setting both caches to -1 makes the next UpdateUI write the labels directly instead
			// of animating from stale values.
			cachedEnergy = -1;
			cachedMaxEnergy = -1;
			UpdateUI(Singleton<UserProfileManager>.instance.userProfile);
			Singleton<UserProfileManager>.instance.userProfile.onPlayingEnergyChanged += UpdateUI;

			if (ClientDataModel.current.IsFeatureEnabled(FeatureType.ENERGY_SALE) &&
			    saleProxy != null) {
				AssetScreenDM asset = ClientDataModel.current.generalAssetsDM.TryGetValue(saleAssetId);
				if (asset != null) {
					StartCoroutine(saleProxy.ChangeAssetCoroutine(asset.assetName,
					                                              asset.bundleId,
					                                              -1, true));
				} else {
					Log.Warning("EnergyIndicatorController: Couldn't find sale asset {0}", saleAssetId);
				}
			}
		});
	}

	void OnDestroy()
	{
		Singleton<UserProfileManager>.instance.userProfile.onPlayingEnergyChanged -= UpdateUI;
	}

	private void UpdateUI(UserProfile profile)
	{
		int missionEnergy = profile.currentMissionEnergy;
		int missionEnergyMax = profile.maxMissionEnergy;

		// A negative cache means nothing has been shown yet, so the labels are set at once; later
		// calls animate only the numbers that changed, from the cached value to the new one over
		// labelChangeTime seconds.
		if (cachedEnergy < 0 || cachedMaxEnergy < 0) {
			energyLabel.text = string.Format(energyLabelFormat, missionEnergy);
			maxEnergyLabel.text = profile.maxMissionEnergy.ToString();
		} else {
			if (cachedEnergy != missionEnergy) {
				var param = new UIAnimationsService.ExtraParams { textFormat = energyLabelFormat };
				Singleton<UIAnimationsService>.instance.AnimateLabelFromToInt(energyLabel,
				                                                              cachedEnergy, missionEnergy, labelChangeTime,
				                                                              param);
			}
			if (cachedMaxEnergy != missionEnergyMax) {
				Singleton<UIAnimationsService>.instance.AnimateLabelFromToInt(maxEnergyLabel,
				                                                              cachedMaxEnergy, missionEnergyMax, labelChangeTime);
			}
		}
		cachedEnergy = missionEnergy;
		cachedMaxEnergy = missionEnergyMax;

		if (timerContainer != null) {
			// The countdown is visible only while energy is below the maximum.
			timerContainer.SetActive(missionEnergy < missionEnergyMax);
			if (timer != null && missionEnergy < missionEnergyMax) {
				long playingEnergyTimeStamp = profile.basicUserData.lastEnergyRefilledTs;
				long playingEnergyReplenishRate = ClientDataModel.current.generalConfigDM.missionEnergyReplenishRate;
				// Ends one replenish period plus 1000 after the last refill timestamp, e.g. a
				// refill at 50000 with a rate of 30000 gives 81000.
				timer.SetEndTime(playingEnergyTimeStamp + playingEnergyReplenishRate + 1000);
			}
		}
	}

	public void OnButtonClick()
	{
		PopupManager.ShowPopup(PopupDataModel.CurrencyPurchasePopup(OfferCategory.ENERGY));
	}
}
