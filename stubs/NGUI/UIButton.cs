// Stand-in for NGUI's UIButton (Tasharen NGUI): a clickable object that tints its target widget for its state and runs its onClick delegates on an OnClick message.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	/// <summary>
	/// The button whose onClick delegates are running.
	/// </summary>
	public static UIButton current;

	/// <summary>
	/// The object whose widget is tinted; the button's own object if not set.
	/// </summary>
	public GameObject tweenTarget;
	public Color hover = new Color( 0.88f, 0.78f, 0.59f, 1f );
	public Color pressed = new Color( 0.72f, 0.64f, 0.48f, 1f );
	public Color disabledColor = Color.grey;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] Color mDefaultColor = Color.white;
	[SerializeField] bool mDefaultColorSet;

	/// <summary>
	/// The colour of the normal state: the target widget's own colour until it is set.
	/// </summary>
	public Color defaultColor
	{
		get
		{
			Init();
			return mDefaultColor;
		}
		set
		{
			Init();
			mDefaultColor = value;
			mDefaultColorSet = true;
		}
	}

	/// <summary>
	/// Enabled with an enabled collider (or enabled, without one). Changing it switches the collider (or the component) and the colour.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			if( !enabled )
				return false;
			Collider col = collider;
			return col == null || col.enabled;
		}
		set
		{
			if( isEnabled == value )
				return;
			Collider col = collider;
			if( col != null )
				col.enabled = value;
			else
				enabled = value;
			UpdateColor( value, false );
		}
	}

	/// <summary>
	/// Clicks are taken while the UI is not blocking input.
	/// </summary>
	protected bool canClick
	{
		get { return !UICamera.IsBlockingInput(); }
	}

	void Init()
	{
		if( tweenTarget == null )
			tweenTarget = gameObject;
		if( mDefaultColorSet )
			return;
		UIWidget widget = tweenTarget.GetComponent<UIWidget>();
		if( widget != null )
			mDefaultColor = widget.color;
		mDefaultColorSet = true;
	}

	protected virtual void Awake()
	{
		Init();
	}

	protected virtual void OnEnable()
	{
		if( isEnabled )
		{
			if( UICamera.currentScheme == UICamera.ControlScheme.Controller )
				OnHover( UICamera.selectedObject == gameObject );
			else if( UICamera.currentScheme == UICamera.ControlScheme.Mouse )
				OnHover( UICamera.hoveredObject == gameObject );
			else
				UpdateColor( true, false );
		}
		else
		{
			UpdateColor( false, true );
		}
	}

	protected virtual void OnDisable()
	{
		if( tweenTarget != null )
			SetColor( defaultColor );
	}

	protected virtual void OnHover( bool isOver )
	{
		if( isEnabled )
			SetColor( isOver ? hover : defaultColor );
	}

	protected virtual void OnPress( bool isPressed )
	{
		if( isEnabled && canClick )
			SetColor( isPressed ? pressed : UICamera.hoveredObject == gameObject ? hover : defaultColor );
	}

	protected virtual void OnDragOver()
	{
		if( isEnabled )
			SetColor( pressed );
	}

	/// <summary>
	/// Runs the onClick delegates, with this button as current, if it is enabled and input is not blocked.
	/// </summary>
	protected virtual void OnClick()
	{
		if( current != null || !isEnabled || !canClick )
			return;
		current = this;
		try
		{
			EventDelegate.Execute( onClick );
		}
		finally
		{
			current = null;
		}
	}

	/// <summary>
	/// Tints the target widget with the normal or the disabled colour (at once: the stand-in does not fade).
	/// </summary>
	public virtual void UpdateColor( bool shouldBeEnabled, bool immediate )
	{
		SetColor( shouldBeEnabled ? defaultColor : disabledColor );
	}

	void SetColor( Color color )
	{
		Init();
		UIWidget widget = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
		if( widget != null )
			widget.color = color;
	}
}
