/*
 * Fills a deck slot with a hero portrait loaded through the proxy. Without a hero it shows the
 * lock sprite when locked, or nothing.
 */
using UnityEngine;

public class HeroDeckContainerController : MonoBehaviour 
{
	public PrefabProxy heroProxy;
	public GameObject lockSprite;

	public void Configure(bool locked, ChampionDM hero = null)
	{
		heroProxy.gameObject.SetActive(hero != null);
		lockSprite.SetActive(hero == null && locked);

        if (hero != null)
        {
		    StartCoroutine(heroProxy.ChangeAssetCoroutine(hero.portraitAssetName, hero.metaGameBundleId, -1, true));
        }
	}

}
