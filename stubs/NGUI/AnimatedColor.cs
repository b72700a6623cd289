// Stand-in for NGUI's AnimatedColor (Tasharen NGUI): a colour field, animated or set by scripts, that its widget takes every frame.
using UnityEngine;

[RequireComponent( typeof( UIWidget ) )]
public class AnimatedColor : MonoBehaviour
{
	public Color color = Color.white;

	UIWidget mWidget;

	void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}

	void LateUpdate()
	{
		if( mWidget != null )
			mWidget.color = color;
	}
}
