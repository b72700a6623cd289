/*
 * A ScriptableObject that holds the sprite and color settings for buttons per force side: neutral,
 * light and dark. Instance loads the shared asset from Resources and falls back to an empty
 * in-memory object if the asset is missing. Lookups go either by position in the configs list or
 * by configName, through a dictionary that is built lazily on the first name lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This Scriptable Object keep the ReferenceButton variables in non-volatile memory
/// </summary>
public class ForceSideUISpriteButtonsConfig : ScriptableObject
{
	private const string configAssetName = "UISpriteButtonsConfig";

	private const string configPath = "LocalDataModel";

	private const string configExtension = ".asset";

	/// <summary>
	/// Shared object returned by Instance, loaded once per domain and reused afterwards.
	/// </summary>
	private static ForceSideUISpriteButtonsConfig instance;

	public List<ForceSideButtonConfig> configs;

	private Dictionary<string, ForceSideButtonConfig> configsDict;

	public static ForceSideUISpriteButtonsConfig Instance
	{
		get
		{
			if (instance == null)
			{
				// Resources paths omit the extension, so this yields
				// "LocalDataModel/UISpriteButtonsConfig".
				var configPath = string.Format("{0}/{1}", ForceSideUISpriteButtonsConfig.configPath, ForceSideUISpriteButtonsConfig.configAssetName);
				ForceSideUISpriteButtonsConfig.instance = Resources.Load(configPath) as ForceSideUISpriteButtonsConfig;
				if (ForceSideUISpriteButtonsConfig.instance == null)
				{
					// With no asset found, a fresh object with an empty list is returned, so
					// callers get null lookups instead of a null Instance.
					ForceSideUISpriteButtonsConfig.instance = ScriptableObject.CreateInstance<ForceSideUISpriteButtonsConfig>();
					ForceSideUISpriteButtonsConfig.instance.configs = new List<ForceSideButtonConfig>();
				}
			}

			return ForceSideUISpriteButtonsConfig.instance;
		}
	}

	public ForceSideButtonConfig TryGetValue(string configId)
	{
		// The dictionary is built once; entries added to configs later are not seen until
		// FillDictionary runs again.
		if (configsDict == null)
		{
			FillDictionary();
		}
		return configsDict.TryGetValue(configId);
	}

	public ForceSideButtonConfig TryGetValue(int configIndex)
	{
		var config = default(ForceSideButtonConfig);
		// Only indexes up to Count - 1 are read; for example, with three entries, index 3 gives
		// null.
		if (configs != null && configs.Count > 0 && configIndex <= configs.Count - 1)
		{
			config = configs[configIndex];
		}
		else
		{
			config = null;
		}
		return config;
	}

	public void FillDictionary()
	{
		configsDict = new Dictionary<string, ForceSideButtonConfig>();
		if (configs == null || instance.configs == null || instance.configs.Count == 0)
		{
			return;
		}

		// Entries are read from the shared instance's list. A repeated configName overwrites the
		// earlier entry, so the last one wins.
		for (int i = 0, count = instance.configs.Count; i < count; i++)
		{
			configsDict[instance.configs[i].configName] = instance.configs[i];
		}
	}

	[Serializable]
	public class ButtonConfig
	{
		public Color normalColor = Color.white;

		public Color disabledColor = Color.grey;

		public UIAtlas atlas;

		public string normalSpriteName;

		public string pressedSpriteName;
	}

	[Serializable]
	public class ForceSideButtonConfig
	{
		public string configName;

		public ButtonConfig neutralConfig;

		public ButtonConfig lightSideConfig;

		public ButtonConfig darkSideConfig;
	}


}
