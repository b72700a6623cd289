/*
 * Lets the player pick up to three tower relics to equip, shown as rows of three in a scrolling
 * list. Initialize stores the side, the equip slots and the callbacks, and defers Configure until
 * the client is online; Configure builds the sorted relic list. ConfigurePanel then seeds the
 * selection from the current slots, OnSelectButton toggles relics in and out of the selection, and
 * SaveRelics writes it back into the shared slot list. The filter button cycles through the stat
 * types, rebuilding the shown list from the sorted one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using BridaFen.Common.Singleton;

public class RelicSelectorController : MonoBehaviour 
{
	public AnimatedSlideWithOffset modal;
	public ScrollableList table;
	public UILabel relicsCounterLabel;
	public GameObject emptyLabel;

	public UILabel sortLabel;

	[HideInInspector]
	public List<RelicInstance> relics;

	/// <summary>
	/// Serves both as the number of relics per row and as the cap on selected relics.
	/// </summary>
	int RELICS_ITEMS_NUM = 3;

	/// <summary>
	/// The relics currently shown; the table reads it by row index.
	/// </summary>
	List<RelicInstance> filteredList;
	List<RelicInstance> selectedRelics;
	List<RelicEquipSlot> relicSlots;
	int currentLevel;

	ForceSide currentSide;

	Action onRelicSelected;
	Action<RelicInstance> onRelicClickedCallback;

	const string SORT_BY_ALL_LOC_ID = "relicselector_nofilterlabel";
	/// <summary>
	/// -1 means no filter; otherwise an index into relicStatModifiers.
	/// </summary>
	int currentFilter = -1;
	RelicModifierType[] relicStatModifiers = new RelicModifierType[] {
		RelicModifierType.DAMAGE,
		RelicModifierType.ASPEED,
		RelicModifierType.CCHANCE
	};

	UserProfile profile
	{
		get { return UserProfileManager.instance.userProfile; }
	}

	/// <summary>
	/// Cycles -1, 0, 1, 2 and back to -1, so four presses return to showing all relics.
	/// </summary>
	int SetNextFilter()
	{
		currentFilter++;
		if(currentFilter >= relicStatModifiers.Length)
		{
			currentFilter = -1; // All
		}
		return currentFilter;
	}

	/// <summary>
	/// Lower numbers rank first when sorting by stat type; any modifier outside the three listed
	/// ranks last.
	/// </summary>
	int GetRelicModifierOrder(RelicModifierType mod)
	{
		switch (mod)
		{
			case RelicModifierType.DAMAGE:
				return 1;
			case RelicModifierType.ASPEED:
				return 2;
			case RelicModifierType.CCHANCE:
				return 3;
			default:
				return 4;
		}
	}

	/// <summary>
	/// Orders nulls before non-null relics; each comparer below checks this first so it never reads
	/// relicDM from a null.
	/// </summary>
	int SortByNull(RelicInstance a, RelicInstance b)
	{
		if(a != null && b == null)
		{
			return 1;
		}
		if(a == null && b != null)
		{
			return -1;
		}
		return 0;
	}

	int SortRelicByPlayerRankRequirement(RelicInstance a, RelicInstance b)
	{
		int nullSort = SortByNull(a,b);
		if(nullSort != 0 || (a == null && b == null))
		{
			return nullSort;
		}

		return a.relicDM.playerRankRequirement - b.relicDM.playerRankRequirement;
	}

	int SortByName(RelicInstance a, RelicInstance b)
	{
		int nullSort = SortByNull(a,b);
		if(nullSort != 0 || (a == null && b == null))
		{
			return nullSort;
		}

		return a.relicDM.name.CompareTo(b.relicDM.name);
	}

	int SortByStatType(RelicInstance a, RelicInstance b)
	{
		int nullSort = SortByNull(a,b);
		if(nullSort != 0 || (a == null && b == null))
		{
			return nullSort;
		}

		return GetBestStatOrderForRelic(a) - GetBestStatOrderForRelic(b);
	}

	/// <summary>
	/// Takes the best, meaning lowest, order among the relic's chunks; a relic with no chunks gets
	/// int.MaxValue and sorts after all others.
	/// </summary>
	int GetBestStatOrderForRelic(RelicInstance relic)
	{
		int min = int.MaxValue;
		foreach(var chunk in relic.relicDM.relicChunks)
		{
			min = Mathf.Min(min, GetRelicModifierOrder(chunk.relicModifierType));
		}
		return min;
	}

	/// <summary>
	/// Unequipped relics come before equipped ones.
	/// </summary>
	int SortEquipped(RelicInstance a, RelicInstance b)
	{
		int nullSort = SortByNull(a,b);
		if(nullSort != 0 || (a == null && b == null))
		{
			return nullSort;
		}

		if(a.equipped && !b.equipped)
		{
			return 1;
		}
		if(!a.equipped && b.equipped)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Relics the current level can equip sort after those it cannot. Among equippable relics the
	/// higher requirement comes first: at level 10, requirements 5 and 8 give 5 - 8 = -3, negated
	/// to 3, so the 8 comes first. Among locked relics the lower requirement comes first.
	/// </summary>
	int SortByCanBeEquipped(RelicInstance a, RelicInstance b)
	{
		int nullSort = SortByNull(a,b);
		if(nullSort != 0 || (a == null && b == null))
		{
			return nullSort;
		}

		bool aCanBeEquipped = currentLevel >= a.relicDM.playerRankRequirement;
		bool bCanBeEquipped = currentLevel >= b.relicDM.playerRankRequirement;

		if(aCanBeEquipped && !bCanBeEquipped)
		{
			return 1;
		}
		if(!aCanBeEquipped && bCanBeEquipped)
		{
			return -1;
		}
		if(aCanBeEquipped && bCanBeEquipped)
		{
			// Reversed order for equippable relics
			return SortRelicByPlayerRankRequirement(a, b) * -1;
		}
		return SortRelicByPlayerRankRequirement(a, b);
	}

	/// <summary>
	/// Chains the comparers, each used only to break ties in the one before: equippability, then
	/// equipped state, then best stat, then name.
	/// </summary>
	int SortType(RelicInstance a, RelicInstance b)
	{
		int s = SortByCanBeEquipped(a, b);
		if(s != 0) return s;

		s = SortEquipped(a, b);
		if(s != 0) return s;

		s = SortByStatType(a, b);
		if(s != 0) return s;

		s = SortByName(a, b);
		if(s != 0) return s;

		return 0;
	}

	public void Initialize(ForceSide currentSide, List<RelicEquipSlot> relicSlots, Action<RelicInstance> _onRelicClicked, Action _onSelectAction)
	{
		this.currentSide = currentSide;
		this.relicSlots = relicSlots;

		++PopupManager.popupIdCounter;

		// Configure runs once the client is online; it may run before or after the rest of this
		// method, so the level it sorts by is set first.
        currentLevel = profile.playerRank;
		InitializationManager.instance.ExecuteOnState(InitializationManager.State.OnlineReady, Configure);

        onRelicClickedCallback = _onRelicClicked;
        onRelicSelected = _onSelectAction;
		
	}

	void Configure()
	{
        // Only tower relics from the profile are listed.
        relics = new List<RelicInstance>(UserProfileManager.instance.userProfile.relics.Values);
        relics = relics.FindAll(item => item.relicDM.relicType == RelicType.TOWER);
        relics.Sort(SortType);

        filteredList = new List<RelicInstance>();
        filteredList.AddRange(relics);

        sortLabel.text = AppLocalization.instance.Get(SORT_BY_ALL_LOC_ID);
        emptyLabel.SetActive(filteredList.Count == 0);

        if (filteredList.Count > 0)
        {
            // The row delegate is only set when there is something to show.
            table.SetConfigureInstanceDelegate(this.ConfigureInstance);
        }
    }

	void ReloadTable()
	{
		int itemsCount = filteredList.Count;
		// Rounds up to whole rows: 7 relics give 7 / 3 = 2 plus 1 for the remainder, so 3 rows.
		int itemsCountToReload = itemsCount / RELICS_ITEMS_NUM + ((itemsCount % RELICS_ITEMS_NUM > 0) ? 1 : 0);
		
		emptyLabel.SetActive(itemsCount == 0);
		table.camera.gameObject.SetActive((itemsCount == 0) == false);
		
		table.ReloadData(itemsCountToReload); 
		table.GotoTop();
	}

	/// <summary>
	/// Needs Configure to have built filteredList. Each relic held by a slot is moved to the slot's
	/// position in the shown list and added to the selection, so equipped relics appear in slot
	/// order. slot.position must not exceed the list's count, or List.Insert throws.
	/// </summary>
	public void ConfigurePanel()
	{
		selectedRelics = new List<RelicInstance>();
		foreach (RelicEquipSlot slot in relicSlots)
		{
            RelicInstance r;
            if (UserProfileManager.instance.userProfile.relics.TryGetValue(slot.relicId, out r))
            {
                RelicInstance instanceToMove = filteredList.Find(relic => relic.id == r.id);
                if (instanceToMove != null && filteredList.Remove(instanceToMove))
                {
                    filteredList.Insert(slot.position, instanceToMove);
                }
                selectedRelics.Add(r);
            }
        }
        ReloadTable();
        UpdateCounter();
    }

	/// <summary>
	/// Row index selects items index*3 to index*3+2; the last row may hold fewer than three.
	/// </summary>
	void ConfigureInstance(Transform t, int index)
	{
		RelicSelectorRowController rowController = t.GetComponent<RelicSelectorRowController>();
		List<RelicInstance> relicsToAdd = new List<RelicInstance>();
		for (int i = 0; i < RELICS_ITEMS_NUM && (i+index*RELICS_ITEMS_NUM < filteredList.Count); i++)
		{
			relicsToAdd.Add(filteredList[i+index*RELICS_ITEMS_NUM]);
		}
		rowController.Configure(currentSide, RELICS_ITEMS_NUM, relicsToAdd, selectedRelics, OnClickButton, OnSelectButton);
	}

	/// <summary>
	/// Returns true only when the relic was newly added. A relic that is already selected is
	/// removed and false is returned, and a full selection also returns false.
	/// </summary>
	public bool OnSelectButton(RelicInstance relicInstanceSelected)
	{
		foreach(RelicInstance r in selectedRelics)
		{
			if(r.id == relicInstanceSelected.id)
			{
				// Returning straight after Remove keeps the foreach from advancing over the
				// changed list.
				selectedRelics.Remove(r);
				UpdateCounter();
				return false;
			}
		}

		if(selectedRelics.Count >= RELICS_ITEMS_NUM)
		{
			// Cap Reached
			return false;
		}

		selectedRelics.Add(relicInstanceSelected);
		UpdateCounter();
		return true;
	}

	public void OnClickButton(RelicInstance relicInstanceSelected)
	{
		if(onRelicClickedCallback != null)
		{
			onRelicClickedCallback(relicInstanceSelected);
		}
	}

	public void OnSortButton()
	{
		SetNextFilter();

		filteredList = new List<RelicInstance>();
		// The filter starts from the sorted list, so filtered results keep the sort order.
		filteredList.AddRange(relics);

		if(currentFilter != -1)
		{
			RelicModifierType nextFilterEnumValue = relicStatModifiers[currentFilter];
			filteredList = filteredList
					.Where(s => s.relicDM.relicChunks != null && s.relicDM.relicChunks.Any(x => x.relicModifierType == nextFilterEnumValue))
					.ToList();

			sortLabel.text = AppLocalization.instance.Get(nextFilterEnumValue.ToString());
		}
		else
		{
			sortLabel.text = AppLocalization.instance.Get(SORT_BY_ALL_LOC_ID);
		}

		ReloadTable();
	}

	void UpdateCounter()
	{
		relicsCounterLabel.SetLocalizationParameters(new object[]
		{
			selectedRelics.Count, RELICS_ITEMS_NUM
		});
	}

	/// <summary>
	/// Relics in the old slots that are no longer selected are unequipped. The slot list is then
	/// cleared and rebuilt in the same list object, so whoever passed it to Initialize sees the
	/// change. Positions are numbered 0, 1, 2 in selection order, and each selected relic is marked
	/// equipped on the current side.
	/// </summary>
	public void SaveRelics()
	{
		foreach(RelicEquipSlot slot in relicSlots)
		{
			RelicInstance old;
			if (profile.relics.TryGetValue(slot.relicId, out old) && !selectedRelics.Contains(old))
			{
				old.equipped = false;
			}
		}
		relicSlots.Clear();
		foreach(RelicInstance r in selectedRelics)
		{
			relicSlots.Add(
				new RelicEquipSlot 
				{
					relicId = r.id,
					relicDM = r.relicDM,
					position = relicSlots.Count
				});
			r.equipped = true;
			r.currentSide = currentSide;
		}

		if(onRelicSelected != null)
		{
			onRelicSelected();
		}
	}
}
