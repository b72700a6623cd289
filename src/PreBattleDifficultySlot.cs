/*
 * Difficulty selector button; the selected property keeps the highlight sprite in step with its
 * flag.
 */
using UnityEngine;

public class PreBattleDifficultySlot : MonoBehaviour {

	public int index;
	public UILabel indexLabel;
	public GameObject lockedContainer;
	public GameObject unlockedContainer;
	public GameObject selectedSprite;
	
	private bool _selected;
	public bool selected {
		get { return _selected; }
		set {
			_selected = value;
			selectedSprite.SetActive(value);
		}
	}
	
	/// <summary>
	/// With difficulty 2, slots 1 and 2 are unlocked and clickable, slot 2 is selected, and slot 3
	/// is locked with its collider disabled.
	/// </summary>
	public void Configure( int difficulty ) {
		lockedContainer.SetActive(index > difficulty);		
		unlockedContainer.SetActive(index <= difficulty);
		collider.enabled = index <= difficulty;
		
		indexLabel.text = index.ToString();
		selected = index == difficulty;
	}
	
}
