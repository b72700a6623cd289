/*
 * A row of page indicators. Setup instantiates one prefab per page, spaced by separation, and
 * SetIndex lights only the one at the given index.
 */
using UnityEngine;
using System.Collections.Generic;

public class SliderController : MonoBehaviour
{
	public PageIndexController prefab;
	public float separation = 20.0f;

	private List<PageIndexController> pageIndexes = new List<PageIndexController>();

	public void Setup(int length)
	{
		for (int i = 0; i < length; i++)
		{
			PageIndexController pageIndexController = Instantiate(prefab) as PageIndexController;
			pageIndexController.transform.parent = transform;
			// force scale to reset
			pageIndexController.transform.localScale = Vector3.one;
			// Offsets are shifted by half the total width: with length 3 and separation 20 they
			// are -30, -10 and 10.
			pageIndexController.transform.localPosition = new Vector3(separation * i - (length) * separation * 0.5f, 0.0f);


			// Indicators are appended, so calling Setup again adds a further row on top of the
			// existing one.
			pageIndexes.Add(pageIndexController);
		}
	}

	/// <summary>
	/// An index outside the list turns every indicator off.
	/// </summary>
	public void SetIndex(int index)
	{
		for (int i = 0; i < pageIndexes.Count; i++)
		{
			PageIndexController pageIndexController = pageIndexes[i];
			pageIndexController.SetEnabled(i == index);
		}
	}
}
