/*
 * Sets the panel's description text and moves it to a world-space y, keeping x and z.
 */
using UnityEngine;

public class HowToPanel : MonoBehaviour
{
	public UILabel descriptionLabel;
	public void Configure(string descriptionText, float verticalPosition)
	{
		descriptionLabel.text = descriptionText;
		Vector3 panelPos = this.transform.position;
		panelPos.y = verticalPosition;
		this.transform.position = panelPos;
	}
}
