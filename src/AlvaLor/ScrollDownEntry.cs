/*
 * Measures and lays out one scroll credits block: a title followed by rows of paired labels.
 * SetItemsYPosition collects the rows and places them down from the title, and size then reports
 * the block's height, so the renderer calls them in that order before stacking blocks.
 */
using UnityEngine;

namespace AlvaLor {
public class ScrollDownEntry : MonoBehaviour
{
	/// <summary>
	/// Each row counts its taller label plus twice the spacing: a title 30 high, spacing 10, rows
	/// of 20 and 25 and offsets of 5 each give 30 + 10 + 40 + 45 + 10 = 135.
	/// </summary>
	public float size 
	{ 
		get 
		{
			float s = 0;
			float itemsSize = 0;
			float titleSize = 0;

			if (titleLabel != null)
			{
				titleSize = titleLabel.printedSize.y;
			}

			if (items != null && items.Length > 0)
			{
				for (int i = 0; i < items.Length; ++i)
				{
					itemsSize += Mathf.Max(items[i].leftText.printedSize.y, items[i].rightText.printedSize.y) + distanceBetweenItems * 2;
				}
				Debug.Log("ContentSize = " + itemsSize);
			}

			s = titleSize + distanceBetweenItems + itemsSize + upperOffset + downOffset;
			return s;
		}
	}
	
	public EntryType entryType;
	public UIWidget entryContainer;
	public UILabel titleLabel;
	public float distanceBetweenItems;
	public float upperOffset;
	public float downOffset;
	public ScrollDownItem[] items;

	// Use this for initialization
	void Start () 
	{
	}
	
	public void SetItemsYPosition()
	{
		// Re-read on every call, inactive rows included.
		items = entryContainer.gameObject.GetComponentsInChildren<ScrollDownItem>(true);
		
		if (items == null || items.Length == 0)
		{
			return;
		}

		float height = 0;
		
		Vector3 position = Vector3.zero;
		position = titleLabel.gameObject.transform.localPosition;
		// The first row sits one spacing below the title; each next row is lower by the previous
		// row's taller label plus the spacing.
		position.y -= distanceBetweenItems;

		height = position.y;
		for (int i = 0, n = items.Length; i < n; ++i)
		{
			items[i].container.transform.localPosition = position;
			height -= Mathf.Max(items[i].leftText.printedSize.y, items[i].rightText.printedSize.y) + distanceBetweenItems;
			position = items[i].container.transform.localPosition;
			position.y = height;
		}
	}
}
}
