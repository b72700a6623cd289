/*
 * Shows s lit stars: the first s on-sprites are activated and their off-sprites hidden, and the
 * rest the reverse; s = 2 of 3 lights stars 0 and 1.
 */
using UnityEngine;

public class PreBattleFirstStarsController : MonoBehaviour {

	public GameObject[] OnSprites;
	public GameObject[] OffSprites;

	public void ShowStars(int s) {
		int i = 0;
		for (; i < s && i < OnSprites.Length; i++) {
			OnSprites[i].SetActive(true);
		}
		for (; i < OnSprites.Length; i++) {
			OnSprites[i].SetActive(false);
		}
		i = 0;
		for (; i < s && i < OffSprites.Length; i++) {
			OffSprites[i].SetActive(false);
		}
		for (; i < OffSprites.Length; i++) {
			OffSprites[i].SetActive(true);
		}
	}
}
