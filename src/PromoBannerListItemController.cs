/*
 * One banner page. Configure stores the banner and loads its asset into the PrefabProxy, stopping
 * any earlier load. A click reports the banner id and forwards it to onClickAction.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(PrefabProxy))]
public class PromoBannerListItemController : MonoBehaviour
{
	public Action<PromoBannerDM> onClickAction;

	private PrefabProxy prefabProxy;
	private PromoBannerDM promoBannerDM;
	
	void Awake()
	{
		prefabProxy = GetComponent<PrefabProxy>();
	}

	public void Configure(PromoBannerDM promo)
	{
		promoBannerDM = promo;
		StopAllCoroutines();
		StartCoroutine(prefabProxy.ChangeAssetCoroutine(promo.assetName, promo.bundleId, gameObject.layer));
	}

	void OnClick()
	{
		// The click is reported only when a handler is set.
		if (onClickAction != null)
		{
			Reporting.PromoBannerClick(promoBannerDM.id);
			onClickAction(promoBannerDM);
		}
	}
}
