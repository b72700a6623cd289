/*
 * Shows one enemy in a collection list. Configure fills the name and faction labels, loads the
 * portrait into the proxy in the background and keeps the click callback, which OnEnemyClicked
 * calls with the stored enemy. A null enemy hides the item.
 */
using UnityEngine;
using System.Collections;

public class EnemyCollectionItemController : MonoBehaviour
{
	[System.Serializable]
	public struct ItemData
	{
		public GameObject root;
		public PrefabProxy enemyProxy;
		public UILabel nameLabel;
		public UILabel typeLabel;
	}

	public ItemData uiItem;
	
	System.Action<EnemyDM> onClickAction;
	
	EnemyDM enemyDM;

	public void Configure( EnemyDM _enemyDM, System.Action<EnemyDM> onClick )
	{
		enemyDM = _enemyDM;

		// Stops a download started by an earlier Configure, so the previous enemy's portrait
		// cannot arrive after the new one.
		StopAllCoroutines();
		uiItem.enemyProxy.StopAllCoroutines();

		if( _enemyDM == null )
		{
			uiItem.root.SetActive(false);
			return;
		}

		uiItem.root.SetForceSide(_enemyDM.forceSide);

		uiItem.root.SetActive(true);
		uiItem.nameLabel.text = _enemyDM.name;
		uiItem.typeLabel.text = BridaFen.Common.Singleton.Singleton<AppLocalization>.instance.Get( _enemyDM.forceSide.ToString() );
		StartCoroutine( DownloadEnemyCoroutine(uiItem, _enemyDM) );
							
		onClickAction = onClick;
	}

	IEnumerator DownloadEnemyCoroutine(ItemData item, EnemyDM enemy)
	{
		yield return StartCoroutine(
			item.enemyProxy.ChangeAssetCoroutine(enemy.portraitAssetName, enemy.metaGameBundleId, gameObject.layer, true));
		
		if (item.enemyProxy.Prefab == null)
			yield break;
		// The loaded portrait takes this item's layer; a failed load leaves Prefab null and is
		// skipped.
		item.enemyProxy.Prefab.SetLayerOnAllRecursive(gameObject.layer);
	}

	public void OnEnemyClicked()
	{
		onClickAction(enemyDM);
	}
}
