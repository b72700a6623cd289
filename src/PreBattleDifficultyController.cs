/*
 * One difficulty button. Configure(current) marks it selected when its index is the current one.
 * The three-argument form also enables it only up to the highest difficulty reached and shows
 * stars. Lower difficulties show maxStars and the highest shows highestStars; for example, with
 * highest 2 and highestStars 1, index 1 shows full stars, 2 shows one star and 3 is locked. A
 * click sends the index to cb.
 */
using System;
using UnityEngine;

public class PreBattleDifficultyController : MonoBehaviour
{
	public UIButton button;
	public UILabel label;
	public PreBattleStarsController stars;
	
	public GameObject locked;
	public GameObject selected;

	public bool isSelected { get; private set; }

	public int index;

	public Action<int> cb;

	void Start()
	{
		label.text = MissionUtils.LocalizeDifficulty(index);
	}

	public void Configure(int current)
	{
		isSelected = (index == current);
		selected.SetActive(isSelected);
	}

	public void Configure(int current, int highest, int highestStars)
	{
		Configure(current);

		button.isEnabled = index <= highest;
		locked.SetActive(!button.isEnabled);
		stars.gameObject.SetActive(button.isEnabled);

		if(button.isEnabled)
		{
			int count = (index < highest) ? ClientDataModel.maxStars : highestStars;
			stars.ShowStars(count);
		}

	}

	void OnClick()
	{
		if (cb != null)
		{
			cb(index);
		}
	}
}
