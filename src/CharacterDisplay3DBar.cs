/*
 * Draws a two-part bar: a background quad and a foreground quad scaled along x to show a fraction.
 */
using UnityEngine;

public class CharacterDisplay3DBar : CharacterDisplayItem
{
	public Transform background;

	public Transform foreground;

	protected virtual void Start()
	{
		foreground.localScale = background.localScale;
		// The foreground starts as a copy of the background, moved 0.1 toward -z so it draws in
		// front.
		foreground.localPosition = background.localPosition - Vector3.forward * 0.1f;
	}

	public override void UpdateFillRate(float percent)
	{
		foreground.localScale = new Vector3(percent * background.localScale.x, background.localScale.y, background.localScale.y);
		// The bar shrinks from the right while its left edge stays fixed. Example: background
		// width 2 and percent 0.25 give a width of 0.5. The centre moves 0.5*0.75*2 = 0.75 to the
		// left, to -0.75, which puts the left edge at -1, the same as the background's.
		foreground.localPosition = background.localPosition - 0.5f * (1f - percent) * background.localScale.x * Vector3.right - Vector3.forward * 0.1f;
	}
}
