/*
 * After a drag is released, it projects the landing index from the position minus momentum. Past
 * either end it wraps to the other end; otherwise it sets the target index. With 3 items, -1 goes
 * to 2 and 3 goes to 0.
 */
using UnityEngine;

public class PromoBannerScrollableList : CenteredScrollableList
{
	protected override void AfterPress(float pos)
	{
		float scroll = (orientation == ScrollableList.Orientation.Horizontal) ? mMomentum.y : -mMomentum.x;
		int index = Mathf.RoundToInt((pos - scroll * momentumMultiplier) / listItemSize);

		if (index < 0)
		{
			GotoListItem(listLength - 1, true);
		}
		else if (index > listLength - 1)
		{
			GotoListItem(0, true);
		}
		else
		{
			targetIndex = index;
		}

	}

}
