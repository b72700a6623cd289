/*
 * One portrait in the new-enemy queue. Assigning enemyDM loads its portrait under
 * portraitContainer. The alpha property gives HOTween a value to tween and pushes it to the
 * UIPanel. Clicking pauses the game and opens the enemy popup.
 */
using BridaFen.Common.Singleton;
using UnityEngine;
using HOTween = Holoville.HOTween.HOTween;

public class NewEnemyUIItem : MonoBehaviour
{
	public Transform rightLimit;
	public Transform portraitContainer;

	public UIButton button;

	private EnemyDM _enemyDM;
	private UIPanel _panel;
	private float _alpha;

	public EnemyDM enemyDM
	{
		get { return _enemyDM; }
		set
		{
			_enemyDM = value;
			if (_enemyDM == null)
				return;
			AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams()
			{
				assetName = _enemyDM.portraitAssetName,
				bundleId = _enemyDM.metaGameBundleId,
				parent = portraitContainer,
				timeForSelfDestruct = -1
			});
		}
	}

	private UIPanel panel
	{
		get
		{
			if (_panel == null)
				_panel = GetComponent<UIPanel>();
			return _panel;
		}
	}

	public float alpha
	{
		get { return _alpha; }
		set
		{
			// Clamped to 0..1 before being passed to the panel.
			_alpha = Mathf.Clamp01(value);
			panel.alpha = _alpha;
		}
	}

	void Awake()
	{
		// Starts disabled; the manager enables the button only on the item at the front of the
		// queue.
		button.enabled = false;
		button.UpdateColor(false, true);
	}

	public void OnButtonClick()
	{
		if (DisposableSingleton<MissionController>.instance.missionFinished) return;
		if (MiniGameRealTime.instance.isInPause) return;
		MiniGameRealTime.instance.PauseTime();
		// Removes the front entry of the queue, which is this item, since only the front button is
		// enabled.
		DisposableSingleton<UIManager>.instance.newEnemyUIManager.DequeueItem();
		DisposableSingleton<UIManager>.instance.ShowNewEnemyPopup(enemyDM);
	}
}
