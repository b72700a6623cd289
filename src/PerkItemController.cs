/*
 * Displays one perk node in the tree: its name, a connector hidden for the tier's first perk, and
 * bought, locked or not-bought icons from the champion's unlock state. When the popup's
 * recentlyAdquiredPerk matches this perk and no effect is running, Configure starts a celebration
 * effect and clears the popup's marker. The effect is a prefab child, created on first use, shown
 * for the configured time by a coroutine. Reconfiguring with a different perk while it runs stops
 * it and hides the instance. Clicks ask the popup to show this perk's description.
 */
using System.Collections;
using UnityEngine;

public class PerkItemController : MonoBehaviour
{
	public UILabel nameLabel;
	public GameObject lockedIcon;
	public GameObject boughtIcon;
	public GameObject notBoughtIcon;
	public GameObject overlay;
	public GameObject connector;

	public UIButton button;
	public UIToggle toggle;

	/// <summary>
	/// Captured from the first Configure only; later calls keep that popup.
	/// </summary>
	private PerkTreePopUpController perkTreePopUpController;
	private PerkDM perkDM;

	//Animacion de celebracion
	private GameObject perkItemUnlockInstance;
	/// <summary>
	/// Non-null while the effect coroutine runs; the coroutine resets it to null when it ends.
	/// </summary>
	private Coroutine unlockPerkEffectCoroutine;


	public string perkId
	{
		get
		{
			return perkDM.id;
		}
	}

	public void Configure(
		ChampionInstance championInstance,ChampionRarityDM championRarityDM,
		PerkDM _perkDM,PerkTreePopUpController _perkTreePopUpController
	 )
	{
		toggle.value = false;

		perkDM = _perkDM;
		
		if(this.perkTreePopUpController == null)
		{
			this.perkTreePopUpController = _perkTreePopUpController;
		}
		
		// True only when the popup's recentlyAdquiredPerk has the same id as this perk.
		bool perkItemWasRecentlyAddquiered = 
			(_perkTreePopUpController.recentlyAdquiredPerk != null 
			&& _perkDM.id.Equals(_perkTreePopUpController.recentlyAdquiredPerk.id));
		
		//Check if this item is still running the animation and it was not recentlyAdguired
		if(!perkItemWasRecentlyAddquiered && unlockPerkEffectCoroutine != null)
		{
			StopCoroutine(unlockPerkEffectCoroutine);
			this.perkItemUnlockInstance.gameObject.SetActive(false);
			unlockPerkEffectCoroutine = null;
		}
		//Check if this item is not running the animation but was recentlyAdguired
		else if(perkItemWasRecentlyAddquiered && unlockPerkEffectCoroutine == null)
		{
			HandleOnPerkTreeUpdatedted();
			perkTreePopUpController.recentlyAdquiredPerk = null;
		}
		
		nameLabel.text = perkDM.name;
		// Only the tier's first perk id, perkIds[0], hides the connector.
		if (championRarityDM.perkIds[0] == perkDM.id)
		{
			connector.SetActive(false);
		}
		else
		{
			connector.SetActive(true);
		}

		if (championInstance.IsPerkUnlocked(perkDM, championRarityDM))
		{
			lockedIcon.SetActive(false);
			boughtIcon.SetActive(true);
			notBoughtIcon.SetActive(false);
			overlay.SetActive(false);
		}
		else
		{
			bool blocked = championInstance.isPerkBlocked(_perkDM, championRarityDM);
			// The not-bought icon shows only when the perk is neither blocked nor unpayable. A
			// blocked perk shows the lock instead, and every not-unlocked state keeps the overlay.
			notBoughtIcon.SetActive(!blocked && _perkDM.CanPayCosts);
			lockedIcon.SetActive(blocked);
			boughtIcon.SetActive(false);
			overlay.SetActive(true);
		}
	}

	private void HandleOnPerkTreeUpdatedted()
	{
		if(!this.gameObject.activeInHierarchy) 
		{
			Log.Debug(this, "Trying to start perk unlock effect but parent controller is null");
		}
		
		// The effect prefab is instantiated once per item, parented to it, and reused afterwards.
		if(this.perkItemUnlockInstance == null)
		{
			perkItemUnlockInstance = Instantiate(perkTreePopUpController.perkUnlockEffectConfig.prefab) as GameObject;
			this.gameObject.transform.MakeChild(perkItemUnlockInstance.transform);
		}

		if(this.unlockPerkEffectCoroutine != null)
		{
			StopCoroutine(this.unlockPerkEffectCoroutine);
			perkItemUnlockInstance.gameObject.SetActive(false);
		}
		
		this.unlockPerkEffectCoroutine = StartCoroutine(ShowUnlockedPerkTreeEffectCoroutine());
	}
	
	private IEnumerator ShowUnlockedPerkTreeEffectCoroutine ()
	{
		perkItemUnlockInstance.gameObject.SetActive(true);
		// Visible for perkUnlockEffectConfig.timeToWait seconds, then hidden.
		yield return new WaitForSeconds(perkTreePopUpController.perkUnlockEffectConfig.timeToWait);
		perkItemUnlockInstance.gameObject.SetActive(false);
		this.unlockPerkEffectCoroutine = null;
	}

	public void OnButtonClick()
	{
		perkTreePopUpController.ShowPerkDesctription(perkDM);
	}
}
