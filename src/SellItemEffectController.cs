using System.Collections;
using UnityEngine;

/// <summary>
/// The effect played over the inventory when an item is sold: the sold item's icon turning into the
/// icon of the currency given for it. SetItems loads both icons; WaitToBeReadyAndShow plays the
/// effect once they are loaded, and hides it after effectDuration seconds.
/// </summary>
public class SellItemEffectController : MonoBehaviour
{
	public GameObject effectContainer;
	public RewardIconHandler soldItemIcon;
	public RewardIconHandler returnItemIcon;
	public float effectDuration = 2f;

	int iconsLoading;

	public void SetItems(InventoryItem itemToSell, InventoryItem itemInReturn)
	{
		StopAllCoroutines();
		if (effectContainer != null)
		{
			effectContainer.SetActive(false);
		}

		iconsLoading = 0;
		LoadIcon(soldItemIcon, itemToSell);
		LoadIcon(returnItemIcon, itemInReturn);
	}

	public IEnumerator WaitToBeReadyAndShow()
	{
		while (iconsLoading > 0)
		{
			yield return null;
		}

		if (effectContainer != null)
		{
			effectContainer.SetActive(true);
		}

		yield return new WaitForSeconds(effectDuration);

		if (effectContainer != null)
		{
			effectContainer.SetActive(false);
		}
	}

	void LoadIcon(RewardIconHandler icon, InventoryItem item)
	{
		if (icon == null || item == null)
		{
			return;
		}
		iconsLoading++;
		StartCoroutine(LoadIconCoroutine(icon, item));
	}

	IEnumerator LoadIconCoroutine(RewardIconHandler icon, InventoryItem item)
	{
		yield return StartCoroutine(icon.SetIcon(item));
		iconsLoading--;
	}
}
