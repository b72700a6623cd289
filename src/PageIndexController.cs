/*
 * A page-indicator dot whose active icon is shown only for the selected page.
 */
using UnityEngine;

public class PageIndexController : MonoBehaviour
{
	public GameObject activeIcon;

	public void SetEnabled(bool enabled)
	{
		activeIcon.SetActive(enabled);
	}
}
