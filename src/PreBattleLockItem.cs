/*
 * Shows one unlock requirement's text and whether it is completed.
 */
using UnityEngine;

public class PreBattleLockItem: MonoBehaviour
{
	public UILabel requirementLabel;
	public GameObject completedContainer;

	public void Configure(string reqString, bool completed)
	{
		requirementLabel.text = reqString;
		completedContainer.SetActive(completed);
	}
}
