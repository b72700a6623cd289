/*
 * Base for build-menu buttons. It can dim its icon and price, hide its icon, read its price from
 * the label and check that price against the wallet. Subclasses override the OnTap and YesAction
 * hooks.
 */
using UnityEngine;

public class DimmableButton : MonoBehaviour
{
	public GameObject icon;

	public UISprite iconDimmerSprite;

	public UISprite priceDimmerSprite;

	public UISprite foreground;

	public UILabel label;

	private bool _isDimmed;

	private bool _isHide;

	private UIButton _button;

	public bool isDimmed
	{
		get
		{
			return _isDimmed;
		}
		set
		{
			_isDimmed = value;
			iconDimmerSprite.gameObject.SetActive(value);
			// The price dimmer is optional, so buttons without one can still be dimmed.
			if (priceDimmerSprite != null)
			{
				priceDimmerSprite.gameObject.SetActive(value);
			}
		}
	}

	protected virtual bool needConfirmation
	{
		get
		{
			return false;
		}
	}

	public virtual int price
	{
		get
		{
			// The cost is read from the text shown on the label.
			int result = int.MaxValue;
			int.TryParse(label.text, out result);
			return result;
		}
	}

	protected virtual bool canAfford
	{
		get
		{
			// The affordability check uses the same label-derived price.
			return DisposableSingleton<Wallet>.instance.HasEnoughCoins(price);
		}
	}

	public bool isHide
	{
		set
		{
			_isHide = value;
			// The setter is write-only, and it toggles only the icon.
			icon.gameObject.SetActive(!_isHide);
		}
	}

	protected UIButton button
	{
		get
		{
			if (_button == null)
			{
				// The first UIButton found in the children is fetched once and cached.
				_button = GetComponentInChildren<UIButton>();
			}
			return _button;
		}
	}

	public virtual void OnTap()
	{
	}

	public virtual void YesAction()
	{
	}
}
