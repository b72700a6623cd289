using UnityEngine;

/// <summary>
/// Utility to sort champions in pop ups, without using the luck.
/// </summary>
public class SortChampionsPopupUtility : SortChampionsUtility
{
	#region Protected Methods ////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Gets the next criterion. Made protected so TaskSortChampionsUtility can use it.
	/// </summary>
	protected override void GetNextCriterion()
	{
		// Skips FORCESIDE by advancing a second time, so popups cycle ALL, RARITY, CLASS.
		base.GetNextCriterion();
		// don't sort by force side on popups
		if(currentSort == SortCriterion.FORCESIDE)
		{
			base.GetNextCriterion();
		}
	}
	#endregion Protected Methods ////////////////////////////////////////////////////////////////////
}
