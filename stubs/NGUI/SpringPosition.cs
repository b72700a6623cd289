// Stand-in for NGUI's SpringPosition (Tasharen NGUI): eases its object's position to a target over the frames, then disables itself and calls onFinished.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;

	/// <summary>
	/// How fast the position closes in: the share of the distance left that is covered in a second grows with it.
	/// </summary>
	public float strength = 10f;

	/// <summary>
	/// Whether target is a world position rather than a local one.
	/// </summary>
	public bool worldSpace;
	public bool ignoreTimeScale;
	public OnFinished onFinished;

	/// <summary>
	/// Springs the object's local position to pos, adding the spring if it has none.
	/// </summary>
	public static SpringPosition Begin( GameObject go, Vector3 pos, float strength )
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if( sp == null )
			sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.worldSpace = false;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		Vector3 position = worldSpace ? transform.position : transform.localPosition;
		position = Vector3.Lerp( position, target, 1f - Mathf.Exp( -strength * delta ) );
		bool arrived = ( position - target ).sqrMagnitude < 0.0001f;
		if( arrived )
			position = target;
		if( worldSpace )
			transform.position = position;
		else
			transform.localPosition = position;
		if( !arrived )
			return;
		enabled = false;
		if( onFinished != null )
			onFinished();
	}
}
