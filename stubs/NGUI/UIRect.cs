// Stand-in for NGUI's UIRect (Tasharen NGUI): the base of widgets and panels, whose alpha multiplies down the hierarchy.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	/// <summary>
	/// This rectangle's alpha times the final alpha of the nearest rectangle above it.
	/// </summary>
	public virtual float finalAlpha
	{
		get
		{
			Transform parent = transform.parent;
			UIRect above = parent != null ? parent.GetComponentInParent<UIRect>() : null;
			return above != null ? alpha * above.finalAlpha : alpha;
		}
	}
}
