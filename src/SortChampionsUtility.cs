using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Utility to sort champions.
/// </summary>
public class SortChampionsUtility
{
	#region Protected Fields ////////////////////////////////////////////////////////////////////

	/// <summary>
	/// The current criterion to sort by.
	/// </summary>
	protected SortCriterion currentSort = SortCriterion.ALL;

    /// <summary>
    /// The comparisons to apply when sorting, last pushed is applied first.
    /// </summary>
    private Stack<System.Comparison<ChampionInstance>> sortStack = new Stack<System.Comparison<ChampionInstance>>();

    #endregion Protected Fields ////////////////////////////////////////////////////////////////////

	#region Public Methods ////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Gets the current criterion name.
	/// </summary>
	/// <value>The current criterion name.</value>
	public virtual string currentSortCriterion
	{
		get
		{
			return currentSort.ToString();
		}
	}

	/// <summary>
	/// Sorts the specified champions.
	/// </summary>
	/// <param name="champions">Champions.</param>
	public virtual void Sort(System.Collections.Generic.List<ChampionInstance> champions)
	{
		// Each call sorts by the current criterion and then moves on, so repeated calls cycle
		// through criteria.
		Sort(champions, currentSort);
		GetNextCriterion();
	}

    #endregion Public Methods ////////////////////////////////////////////////////////////////////

    #region Protected Methods

	protected void Sort(List<ChampionInstance> champions, SortCriterion sortCrit)
	{
		// The last comparison pushed is popped and applied first, and the first pushed is applied
		// last, making it the primary key.
		sortStack.Clear();

		switch (sortCrit)
		{
		case SortCriterion.ALL:
			// Primary key is level, then rarity, then force side, with name as the weakest
			// tie-break.
			sortStack.Push(SortByLevel);
			sortStack.Push(SortByRarity);
			sortStack.Push(SortByForceSide);
            sortStack.Push(SortByName);			
            break;
		
		case SortCriterion.RARITY:
			sortStack.Push(SortByRarity);
			sortStack.Push(SortByLevel);
            sortStack.Push(SortByName);
            break;
		
		case SortCriterion.FORCESIDE:
			sortStack.Push(SortByForceSide);
			sortStack.Push(SortByLevel);
            sortStack.Push(SortByRarity);
			sortStack.Push(SortByName);	
			break;
			
		case SortCriterion.CLASS:
			sortStack.Push(SortByClass);
			sortStack.Push(SortByForceSide);
			sortStack.Push(SortByLevel);
			sortStack.Push(SortByRarity);
            sortStack.Push(SortByName);	

            break;
		default:	
            break;
		}

		// This layering only holds if each sort keeps earlier order on ties, so a stable sort is
		// used for each pass.
		while (sortStack.Count > 0)
		{
			StableSort(champions, sortStack.Pop());
		}
	}

	protected static void StableSort(List<ChampionInstance> list, System.Comparison<ChampionInstance> comparison)
	{
		for (int i = 1; i < list.Count; i++)
		{
			var item = list[i];
			int j = i - 1;
			while (j >= 0 && comparison(list[j], item) > 0)
			{
				list[j + 1] = list[j];
				j--;
			}
			list[j + 1] = item;
		}
	}

	/// <summary>
	/// Gets the next criterion. Made protected so TaskSortChampionsUtility can use it.
	/// </summary>
	protected virtual void GetNextCriterion()
	{
		// Wraps to ALL after the last enum value, so new criteria are picked up automatically in
		// declaration order.
		currentSort = (SortCriterion)(((int)currentSort + 1) % System.Enum.GetValues(typeof(SortCriterion)).Length);
	} 

	private int SortByLevel(ChampionInstance a, ChampionInstance b)
	{
		// Descending: higher levels come first.
		return b.level - a.level;
	}

	private int SortByRarity(ChampionInstance a, ChampionInstance b)
	{
		return b.rarityLevel - a.rarityLevel;
	}

	private int SortByForceSide(ChampionInstance a, ChampionInstance b)
	{
		var forceA = a.championDM.forceSide;
		var forceB = b.championDM.forceSide;
		// Light side sorts before dark side; any other pairing counts as equal.
		if (forceA == ForceSide.LIGHT_SIDE && forceB == ForceSide.DARK_SIDE)
		{
			return -1;
		}
		else if (forceA == ForceSide.DARK_SIDE && forceB == ForceSide.LIGHT_SIDE)
		{
			return 1;
		}
		return 0;
	}

    private int SortByName(ChampionInstance a, ChampionInstance b)
    {
		var nameA = a.championDM.name;
		var nameB = b.championDM.name;
		return string.Compare(nameA, nameB);
    }

	private int SortByClass(ChampionInstance a, ChampionInstance b)
	{
		// Ascending by the numeric value of the class enum.
		return (int) a.championDM.championClass - (int) b.championDM.championClass;
	}
    #endregion Another Protected Methods ////////////////////////////////////////////////////////////////////


    #region ENUM_IN_CLASS
    protected enum SortCriterion
	{
		ALL,
		RARITY,
		FORCESIDE,
		CLASS,
	}
	#endregion ENUM_IN_CLASS
}
