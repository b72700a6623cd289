using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A level label and an xp bar with its "xp of xp" label, for anything that levels up with xp. The
/// subclass says how xp and levels relate. SetNewLevel shows an xp total at once or fills the bar up
/// to it; when the fill ends, onLevelUpCb gets the level it started at, the level it ended at and the
/// xp it ended at.
/// </summary>
public abstract class XpBarController : MonoBehaviour
{
	public UISprite xpBar;
	public UILabel levelLabel;
	public UILabel xpLabel;

	public event Action<int, int, int> onLevelUpCb;

	public bool showingAnimation { get; private set; }

	Coroutine animationCoroutine;
	int animationStartLevel;
	int animationTargetXp;

	/// <summary>
	/// The level an xp total reaches.
	/// </summary>
	public abstract int GetLevelFromXp(int xp);

	/// <summary>
	/// The xp total at which a level starts.
	/// </summary>
	public abstract int GetXpFromLevel(int level);

	/// <summary>
	/// The xp from the start of a level to the start of the next.
	/// </summary>
	public abstract int GetDeltaXpFromLevel(int level);

	public abstract int GetMaxLevel();

	/// <summary>
	/// Shows newXp. With animate the bar fills from oldXp to newXp in animationSeconds, stepping the
	/// level label through the levels it passes. A fill still running is finished first.
	/// </summary>
	public void SetNewLevel(int newXp, int oldXp, bool animate, float animationSeconds = 1f)
	{
		CancelCurrentAnimation();

		if (!animate || animationSeconds <= 0f || newXp == oldXp)
		{
			RefreshLevel(LevelFor(newXp), newXp);
			return;
		}

		animationStartLevel = LevelFor(oldXp);
		animationTargetXp = newXp;
		showingAnimation = true;
		animationCoroutine = StartCoroutine(AnimateCoroutine(oldXp, newXp, animationSeconds));
	}

	/// <summary>
	/// Ends a running fill at once, at the xp it was going to.
	/// </summary>
	public void CancelCurrentAnimation()
	{
		if (!showingAnimation)
		{
			return;
		}

		if (animationCoroutine != null)
		{
			StopCoroutine(animationCoroutine);
		}
		FinishAnimation();
	}

	/// <summary>
	/// Writes the level, the xp within it and the bar. At the top level the bar is full and both
	/// numbers are that level's delta.
	/// </summary>
	protected virtual void RefreshLevel(int tempLevel, int currentXp)
	{
		if (levelLabel != null)
		{
			levelLabel.text = tempLevel.ToString();
		}

		int delta = GetDeltaXpFromLevel(tempLevel);
		int xpInLevel = delta;
		float fill = 1f;
		if (tempLevel < GetMaxLevel())
		{
			xpInLevel = Mathf.Clamp(currentXp - GetXpFromLevel(tempLevel), 0, delta);
			fill = delta > 0 ? (float)xpInLevel / delta : 1f;
		}

		if (xpLabel != null)
		{
			xpLabel.SetLocalizationParameters(new object[] { xpInLevel, delta });
		}
		if (xpBar != null)
		{
			xpBar.fillAmount = fill;
		}
	}

	int LevelFor(int xp)
	{
		return Mathf.Min(GetLevelFromXp(xp), GetMaxLevel());
	}

	IEnumerator AnimateCoroutine(int fromXp, int toXp, float seconds)
	{
		float elapsed = 0f;
		while (elapsed < seconds)
		{
			int xp = Mathf.RoundToInt(Mathf.Lerp(fromXp, toXp, elapsed / seconds));
			RefreshLevel(LevelFor(xp), xp);
			yield return null;
			elapsed += Time.deltaTime;
		}

		FinishAnimation();
	}

	void FinishAnimation()
	{
		animationCoroutine = null;
		showingAnimation = false;

		int endLevel = LevelFor(animationTargetXp);
		RefreshLevel(endLevel, animationTargetXp);

		if (onLevelUpCb != null)
		{
			onLevelUpCb(animationStartLevel, endLevel, animationTargetXp);
		}
	}
}
