/*
 * Shows new-enemy portraits as a queue. Place 0 is the front, and each place is offset by
 * deltaVector, with alpha and scale read from curves at place/maxPlace. EnqueueItem loads an item
 * asynchronously, slides it into the last place, and makes its button active if it is the only
 * item. DequeueItem fades out the front item, activates the next one, and animates the rest one
 * place forward.
 */
using System.Collections.Generic;
using UnityEngine;
using HOTween = Holoville.HOTween.HOTween;

public class NewEnemyUIManager : MonoBehaviour
{
	private const float animationTime = 0.4f;

	public GameObject newEnemyUIItemPrefab;

	public Transform newEnemyUIItemContainer;

	public AnimationCurve alphaCurve;

	public AnimationCurve scaleCurve;

	public Vector3 deltaVector;

	/// <summary>
	/// Scales places onto the curves: with 25, place 5 evaluates both curves at 0.2.
	/// </summary>
	public int maxPlace = 25;

	private List<NewEnemyUIItem> newEnemyUIItemList = new List<NewEnemyUIItem>();

	public void EnqueueItem(EnemyDM enemyDM)
	{
		// The item is set up in the load callback, so its place is the list count when loading
		// finishes, not when it was requested.
		AssetFactory.instance.LoadAsset(new AssetFactory.AssetFactoryParams() { prefabGameObject = newEnemyUIItemPrefab, parent = newEnemyUIItemContainer, timeForSelfDestruct = -1 }, prefabProx =>
		{
			var item = prefabProx.Prefab.GetComponent<NewEnemyUIItem>();

			item.enemyDM = enemyDM;
			// Only the front item gets an active button, so clicks always dequeue in order.
			if (newEnemyUIItemList.Count == 0)
			{
				item.button.enabled = true;
				item.button.UpdateColor(true, true);
			}
			prefabProx.Prefab.SetForceSide(enemyDM.forceSide);
			newEnemyUIItemList.Add(item);
			// Count - 1 is the new item's index, so it lands after all current items.
			AddInPlace(item, newEnemyUIItemList.Count - 1);
		});
	}

	public void DequeueItem()
	{
		if (newEnemyUIItemList.Count <= 0)
			return;
		var item = newEnemyUIItemList[0];
		newEnemyUIItemList.Remove(item);
		if (newEnemyUIItemList.Count >= 1)
		{
			var button = newEnemyUIItemList[0].button;
			button.enabled = true;
			button.UpdateColor(true, true);
		}
		// Stops tweens targeting the item itself, such as an alpha tween from an earlier move, so
		// they do not fight the fade-out.
		foreach (var tween in HOTween.GetTweenersByTarget(item, false)) // Unfortunately HOTween doesn't have a stop-all tweens feature. so I created.
		{
			tween.Kill();
		}
		// The removed item moves back by one deltaVector and grows to 1.2 over 0.16 s (0.4 × 0.4).
		HOTween.To(item.transform, animationTime * 0.4f,
			new Holoville.HOTween.TweenParms()
				.Prop("localPosition", item.transform.localPosition - deltaVector)
				.Prop("localScale", Vector3.one * 1.2f));
		// The object is destroyed only when its fade finishes, so it stays visible while it
		// animates out.
		HOTween.To(item, animationTime * 0.4f,
			new Holoville.HOTween.TweenParms()
				.Prop("alpha", 0f)
				.OnComplete(() => { Destroy(item.gameObject); }));
		// Each remaining item's index has dropped by one, so each is tweened to the place one step
		// forward.
		ReloadAllItems();
	}


	private void ReloadAllItems()
	{
		for (int i = 0; i < newEnemyUIItemList.Count; i++)
		{
			AnimateInPlace(newEnemyUIItemList[i], i);
		}
	}

	private void AddInPlace(NewEnemyUIItem item, int place)
	{
		item.alpha = GetAlpha(place);
		item.transform.localPosition = GetPosition(place);
		item.transform.localScale = GetScale(place);
		// Tweens from a point left of the target by the rightLimit x offset, so the item slides
		// in.
		HOTween.From(item.transform, .2f,
		new Holoville.HOTween.TweenParms()
			.Prop("localPosition", item.transform.localPosition + Vector3.left * item.rightLimit.localPosition.x));
	}

	private void SetInPlace(NewEnemyUIItem item, int place)
	{
		item.alpha = GetAlpha(place);
		item.transform.localPosition = GetPosition(place);
		item.transform.localScale = GetScale(place);
	}

	private void AnimateInPlace(NewEnemyUIItem item, int place)
	{
		HOTween.To(item.transform, animationTime,
			new Holoville.HOTween.TweenParms()
				.Prop("localPosition", GetPosition(place))
				.Prop("localScale", GetScale(place)));
		HOTween.To(item, animationTime,
			new Holoville.HOTween.TweenParms()
				.Prop("alpha", GetAlpha(place)));
	}

	private float GetAlpha(int place)
	{
		return alphaCurve.Evaluate(place / (float)maxPlace);
	}

	private Vector3 GetPosition(int place)
	{
		// Linear layout: place 3 sits at 3 × deltaVector from the container origin.
		return place * deltaVector;
	}

	private Vector3 GetScale(int place)
	{
		return Vector3.one * scaleCurve.Evaluate(place / (float)maxPlace);
	}
}
