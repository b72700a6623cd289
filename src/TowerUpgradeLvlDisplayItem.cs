/*
 * Shows a tower's upgrade level as a row of marks. All marks start hidden, and ShowUpgrade reveals
 * the first ones.
 */
using UnityEngine;

public class TowerUpgradeLvlDisplayItem : CharacterDisplayItem
{
	public UISprite[] upgradeMarks;

	public Color normalUpgrade;

	public Color fullUpgrade;

	private void Awake()
	{
		UISprite[] array = upgradeMarks;
		foreach (UISprite uISprite in array)
		{
			uISprite.gameObject.SetActive(false);
		}
	}

	public void ShowUpgrade(int level)
	{
		TowerEntity towerEntity = characterDisplay.target as TowerEntity;
		// When the tower's upgrades list is empty, the marks use the full-upgrade colour;
		// otherwise they use the normal colour.
		Color color = ((towerEntity.upgrades.Count != 0) ? normalUpgrade : fullUpgrade);
		// The count is capped by the number of marks. Marks are only ever switched on here, never
		// off.
		for (int i = 0; i < level && i < upgradeMarks.Length; i++)
		{
			upgradeMarks[i].gameObject.SetActive(true);
			upgradeMarks[i].color = color;
		}
	}
}
