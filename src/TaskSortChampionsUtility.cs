using UnityEngine;
using System.Collections.Generic;

public class TaskSortChampionsUtility : SortChampionsPopupUtility
{
	bool luckSort;
	SortCriterion maxSort;

	// constructor
	public TaskSortChampionsUtility() : base()
	{
		luckSort = true;
		// The largest value, skipping FORCESIDE only if it is the last one, marks the end of one
		// cycle.
		var values = System.Enum.GetValues(typeof(SortCriterion)) as SortCriterion[];
		maxSort = values[values.Length - 1];
		// we don't have forceside sorting on this utility, so get maximum value
		if (maxSort == SortCriterion.FORCESIDE)
		{
			maxSort = values[values.Length - 2];
		}
	}

	public override string currentSortCriterion
	{
		get	{ return luckSort ? "LUCK" : base.currentSortCriterion; }
	}

	public override void Sort(List<ChampionInstance> champions)
	{
		if (luckSort)
		{
			// Other criteria are applied first, then luck.
			Sort(champions, TaskSortChampionsUtility.SortCriterion.ALL);
			// Luck is applied last, so it is the primary key; a stable sort keeps the order above
			// among ties.
			StableSort(champions, SortByLuck); 
			GetNextCriterion();
		}
		else
		{
			base.Sort(champions);
		}
	}

	protected override void GetNextCriterion()
	{
		if (luckSort)
		{
			luckSort = false;
		}
		else
		{
			// Luck sort comes back once the cycle has sorted by maxSort, giving LUCK followed by
			// the popup criteria.
			luckSort = currentSort == maxSort;
			base.GetNextCriterion();
		}
	}

	private int SortByLuck(ChampionInstance a, ChampionInstance b)
	{
        var luckA = a.luck;
        var luckB = b.luck;
        
        if (luckA != luckB)
        {
            // Descending: higher luck comes first.
            return luckA < luckB ? 1 : -1;
        }
        
        return 0;
    }
}
