/*
 * Base class for one overlay item. The factory sets its owning display, and displayPosition picks
 * the container that the factory parents it to.
 */
using UnityEngine;

public class CharacterDisplayItem : MonoBehaviour
{
	public enum ItemType
	{
		HP_BAR,
		TIMER,
		OTHER
	}

	public CharacterDisplay characterDisplay
	{
		get;
		set;
	}

	public virtual CharacterDisplay.DisplayPosition displayPosition
	{
		get
		{
			// Items default to the lower container unless a subclass overrides this.
			return CharacterDisplay.DisplayPosition.LOWER;
		}
	}

	public virtual void UpdateFillRate(float percent)
	{
	}
}
