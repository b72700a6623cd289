/*
 * Page bullet that shows its "on" object when its index matches the given page, and "off"
 * otherwise.
 */
using UnityEngine;

public class PromoBannerSwitch : MonoBehaviour
{
	public int index {get; set;}

	public GameObject on;
	public GameObject off;
	
	public void SetActive(int i)
	{
		on.SetActive(index == i);
		off.SetActive(!(index == i));
	}
}
