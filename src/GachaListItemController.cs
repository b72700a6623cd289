/*
 * Configures one row of the hero table: it stores the hero and a click callback, shows either the
 * level or a lock icon, and loads the hero portrait. Clicks go to the callback only for owned
 * heroes. The portrait is tinted white when owned, or tinted with disabledColor when not, and then
 * made active.
 */
using UnityEngine;
using System;
using System.Collections;

public class GachaListItemController : MonoBehaviour
{

	public GameObject lockSprite;
	public GameObject levelContainer;
	public UILabel levelLabel;
	public PrefabProxy prefabProxy;
	public Color disabledColor;

	private GachaController.HeroOwned heroOwned;
	private Action<GachaController.HeroOwned> clickAction;

	private void OnClick() {
		// Unowned heroes and rows not yet configured ignore clicks.
		if(heroOwned == null || heroOwned.heroInstance == null || clickAction == null) return;
		clickAction.Invoke(heroOwned);
	}

	public void Configure(GachaController.HeroOwned _heroOwned, Action<GachaController.HeroOwned> _clickAction) {
		// Stops earlier loads on this row and on its proxy, so a slower portrait load from a
		// previous Configure cannot finish and overwrite this hero.
		StopAllCoroutines();
		prefabProxy.StopAllCoroutines();

		heroOwned = _heroOwned;
		clickAction = _clickAction;
		bool owned = heroOwned.heroInstance != null;

		levelContainer.SetActive(owned);
		lockSprite.SetActive(!owned);

		if(owned) {
			levelLabel.text = heroOwned.heroInstance.level.ToString();
		}

		StartCoroutine(ChangeAsset(_heroOwned.heroDM));
	}

	private IEnumerator ChangeAsset(HeroDM heroDM) {
		// The portrait is loaded on the "List" layer and then shown below only once a UIWidget is
		// found on it.
		yield return StartCoroutine (prefabProxy.ChangeAssetCoroutine (heroDM.portraitAssetName, heroDM.metaGameBundleId, LayerMask.NameToLayer("List"), false));

		if(prefabProxy.Prefab == null) yield break;

		UIWidget widget = prefabProxy.Prefab.GetComponent<UIWidget>();
		if(widget == null) yield break;

		// This reads the field set by the latest Configure.
		bool owned = heroOwned.heroInstance != null;

		widget.color = owned ? Color.white : disabledColor;

		prefabProxy.Prefab.SetActive(true);

	}
}
