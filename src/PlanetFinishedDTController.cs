/*
 * Sets two labels from optional arguments: the first becomes a localization parameter, the second
 * becomes text. Missing arguments are skipped.
 */
using UnityEngine;

public class PlanetFinishedDTController : MonoBehaviour {
	public UILabel remainingAmount;
	public UILabel unlockAmount;

	public void Configure(params object[] p) {
		if(p.Length > 0) {
			remainingAmount.SetLocalizationParameters(p[0]);
		}
		if(p.Length > 1) {
			unlockAmount.text = p[1].ToString();
		}
	}
}
