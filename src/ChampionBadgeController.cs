/*
 * Shows a champion badge. SetChampion looks up the champion, applies its force side and loads its
 * portrait through the proxy. SetPanelsDepth raises every panel in the badge to one above the
 * nearest panel around its parent.
 */
using UnityEngine;

public class ChampionBadgeController : MonoBehaviour
{

    public PrefabProxy championIconProxy;

    public void SetChampion(string championId)
    {
        // Stopping running coroutines cancels any earlier portrait load that could otherwise
        // finish later and replace this one.
        StopAllCoroutines();
		ChampionDM championDef = ClientDataModel.current.championsDM.TryGetValue( championId );
		if( championDef == null )
		{
			Log.Warning("Unable to download portrait for champion {0}",championId);
			return;
		}
        gameObject.SetForceSide(championDef.forceSide);
		StartCoroutine( championIconProxy.ChangeAssetCoroutine(championDef.portraitAssetName, championDef.metaGameBundleId) );
    }

    public void SetPanelsDepth()
    {
        var panels = gameObject.GetComponentsInChildren< UIPanel >( includeInactive: true );
        var badgeParentPanel = this.transform.parent.GetComponentInParent< UIPanel >();
        foreach( var p in panels )
        {
            p.depth = badgeParentPanel.depth + 1;
        }
    }
}
