using UnityEngine;

/// <summary>
/// Example for use of the ForceSideUIController abstract class for ForceSide UI configuration
/// </summary>
[ExecuteInEditMode]
public class ForceSideUISpriteReference : ForceSideUIController
{
	[SerializeField]
	public SpriteConfig darkSideConfig;

	[SerializeField]
	public SpriteConfig lightSideConfig;

	[SerializeField]
	public SpriteConfig neutralConfig;

	[SerializeField]
	public UISprite targetReference;

	/// <summary>
	/// Seeds all three side configs from the sprite's current atlas, name and tint. This happens
	/// only when all three are null, so configs already set are kept.
	/// </summary>
	private void Awake()
	{
		targetReference = GetComponent<UISprite>();
		//Ignore error message because it is the only component that can be configured in this class
		if (targetReference == null)
		{
			return;
		}

		//Just a way for avoid empty references for neutralSprites from being references that do not exist
		if (neutralConfig != null || darkSideConfig != null || lightSideConfig != null)
		{
			return;
		}

		neutralConfig = new SpriteConfig()
		{
			atlas = this.targetReference.atlas,
			spriteName = this.targetReference.spriteName,
			colorTint = this.targetReference.color
		};
		lightSideConfig = new SpriteConfig()
		{
			atlas = this.targetReference.atlas,
			spriteName = this.targetReference.spriteName,
			colorTint = this.targetReference.color
		};
		darkSideConfig = new SpriteConfig()
		{
			atlas = this.targetReference.atlas,
			spriteName = this.targetReference.spriteName,
			colorTint = this.targetReference.color
		};
	}

	/// <summary>
	/// The side is stored before the sprite check, so localForceSide holds the requested side even
	/// when there is no UISprite. Any side other than LIGHT_SIDE or DARK_SIDE uses the neutral
	/// config.
	/// </summary>
	public override void UpdateSide(ForceSide forceSide)
	{
		localForceSide = forceSide;

		if (targetReference == null)
		{
			targetReference = GetComponent<UISprite>();
		}

		if (targetReference == null)
		{
			return;
		}

		switch (forceSide)
		{
			case ForceSide.LIGHT_SIDE:
				UpdateSprite(lightSideConfig);
				break;
			case ForceSide.DARK_SIDE:
				UpdateSprite(darkSideConfig);
				break;
			default:
				UpdateSprite(neutralConfig);
				break;
		}
	}

	/// <summary>
	/// The config must not be null. Its atlas, sprite name and tint are copied onto the sprite
	/// unchanged.
	/// </summary>
	private void UpdateSprite(SpriteConfig config)
	{
		targetReference.atlas = config.atlas;
		targetReference.spriteName = config.spriteName;
		targetReference.color = config.colorTint;
	}

	[System.Serializable]
	public class SpriteConfig
	{
		public Color colorTint = Color.white;
		public UIAtlas atlas;
		public string spriteName;
	}
}
